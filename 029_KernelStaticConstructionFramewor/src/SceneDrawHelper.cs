/*
 * Builds geometry from a shape model, draws it, and owns a native scene pointer that disposal
 * frees at most once.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;

namespace Kernel.StaticConstruction.FrameworkHelper
{
	public partial class SceneDrawHelper : IDisposable
	{
		private unsafe void ReleaseNativeScene()
		{
			// The null check, plus clearing the field afterwards, makes repeated calls do nothing
			// instead of deleting the same memory twice.
			NativeScene* nativeScene = this._nativeScene;
			if (nativeScene != null)
			{
				Module1.obz((NativeSceneBase*)nativeScene);
				Module1.delete((void*)nativeScene, 16UL);
				this._nativeScene = null;
			}
		}

		public unsafe void UpdateScene(ShapeModel shapeModel)
		{
			ShapeGeometryHelper shapeGeometryHelper = null;
			H_StaticsObject* ptr;
			// The helper is disposed only after DrawGeometry returns, so the generated geometry is
			// drawn while its generator is still alive.
			using (ShapeGeometryHelper shapeGeometryHelper2 = new ShapeGeometryHelper())
			{
				shapeGeometryHelper = shapeGeometryHelper2;
				ptr = shapeGeometryHelper.GenerateGeometry(shapeModel);
				this.DrawGeometry(ptr);
			}
		}

		private void FinalizeScene()
		{
			((IDisposable)this).Dispose();
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ReleaseNativeScene();
				return;
			}
			// Re-enters through the public Dispose, so this path also reaches ReleaseNativeScene
			// and SuppressFinalize.
			this.FinalizeScene();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private Kernel.dotnet.HN_Scene _scene;

		private unsafe NativeScene* _nativeScene;
	}
}
