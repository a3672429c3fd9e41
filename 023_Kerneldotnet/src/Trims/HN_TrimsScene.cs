/*
 * Pairs a managed HN_Scene with a 16-byte native block and a native event pointer. Refresh passes
 * a trims group's raw pointer to regenerateOrUpdateDrawing with null as the second argument. Both
 * disposal and finalization destroy and free the native block.
 */
using System;
using System.Runtime.InteropServices;

namespace Kernel.dotnet.Trims
{
	public partial class HN_TrimsScene : System.IDisposable
	{
		private HN_Scene _scene;
		private unsafe NativeLayouts.NativeBlock16B* _nativeScene;
		private unsafe H_K_BackgroundWorkerEvent* _event;

		~HN_TrimsScene()
		{
			this.Dispose(false);
		}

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
		private unsafe void ReleaseUnmanaged()
		{
			NativeLayouts.NativeBlock16B* nativeScene = this._nativeScene;
			if (nativeScene != null)
			{
				// The block is destroyed before delete frees its 16 bytes, and the field is then
				// nulled so a second release does nothing.
				NativeModule.DestroyNativeBlock(nativeScene);
				NativeModule.delete((void*)nativeScene, (ulong)16);
				this._nativeScene = null;
			}
		}
		public HN_Scene GetScene(){
			return _scene;
		}
		public unsafe void Refresh(HGM_TrimsGroupPtr group)
		{
			regenerateOrUpdateDrawing(group.ToPointer(), null);
		}
	}
}
