/*
 * Holds a native scene pointer, null after construction, and an OnSelectionChanged delegate field
 * for listeners. Explicit disposal reaches ReleaseUnmanaged through DisposeManaged, and the
 * finalizer reaches it directly.
 */
using System;
using System.Runtime.InteropServices;
using GlmSharp;
using Kernel.dotnet.color;
using Layer;

namespace Kernel.dotnet
{
	public partial class HN_SelectionManager : System.IDisposable
	{
		private unsafe HGM_SceneWeakPtr* _scene;
		public unsafe HN_SelectionManager()
		{
			this._scene = default;
		}
		~HN_SelectionManager()
		{
			this.Dispose(false);
		}
		public Action OnSelectionChanged;
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.DisposeManaged();
				return;
			}
			this.ReleaseUnmanaged();
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}
	}
}
