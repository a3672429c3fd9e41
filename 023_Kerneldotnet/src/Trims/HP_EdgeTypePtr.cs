using System;
using System.Runtime.InteropServices;
using GlmSharp;
using Kernel.dotnet.color;
using System.Windows;
namespace Kernel.dotnet.Trims
{
	public class HP_EdgeTypePtr : EdgeTypeHandle , System.IDisposable
	{
		~HP_EdgeTypePtr()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Dispose() runs only DisposeManaged; ReleaseUnmanaged runs on the finalizer path.
		/// </summary>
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
		}
		private void ReleaseUnmanaged()
		{
		}
	}
}
