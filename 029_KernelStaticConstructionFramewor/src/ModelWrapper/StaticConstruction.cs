/*
 * Wraps a native construction handle held as a raw pointer and builds its resource and 3D
 * framework objects once, at construction. Both dispose paths, explicit and finalizer-driven, end
 * in OnFinalize.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
	public partial class StaticConstruction : IDisposable
	{
		internal unsafe H_StaticConstruction* hStaticConstruction;

		internal StaticResources _staticResources;

		internal Static3DFramework _static3DFramework;

		/// <summary>
		/// The pointer is cast without a null check and passed straight to Module1.oks to create
		/// the resources.
		/// </summary>
		public unsafe StaticConstruction(void* hStaticConstruction)
		{
			this.hStaticConstruction = (H_StaticConstruction*)hStaticConstruction;
			this._staticResources = new StaticResources(Module1.oks(this.hStaticConstruction));
			this._static3DFramework = new Static3DFramework();
		}

		private void OnDispose()
		{
			this.OnFinalize();
		}

		public unsafe void* GetNative()
		{
			return this.hStaticConstruction;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.OnDispose();
				return;
			}
			this.OnFinalize();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The setter replaces the framework without disposing the previous one.
		/// </summary>
		public Static3DFramework Framework
		{
			get
			{
				return this._static3DFramework;
			}
			set
			{
				this._static3DFramework = value;
			}
		}

		public StaticResources GetStaticResource()
		{
			return this._staticResources;
		}
	}
}
