/*
 * Extends the DXF pointer wrapper with a scale value and with access to the drawing, the block and
 * per-layer polygon points, all reached through the wrapped native pointer. It owns a managed
 * scene and a native block, and disposal tears them down. The managed path releases both, while
 * the unmanaged path releases only the native block.
 */
using System;
using System.Collections.Generic;
using GlmSharp;

namespace Kernel.dotnet
{
    public partial class DxfInformationPtr : DxfInformationPointerWrapper, IDisposable
    {
        public void SetScaleFromSoftware(int scale)
        {
            _scale = scale;
        }

        private unsafe void CloseDxfNImport()
        {
            if (_scene != null)
            { 
                _scene.Dispose();
            }
            _scene = null;

            CloseTempDxf();
        }

        private unsafe void CloseTempDxf()
        {
            // Setting the pointer to null after release turns a second call into a no-op. This
            // matters because both CloseDxfNImport and Dispose(false) reach this method.
            if (_nativeScene != null)
            {
                Module1.fmt(_nativeScene);
                Module1.delete(_nativeScene, 16ul);
                _nativeScene = null;
            }
        }

        /// <summary>
        /// Returns true whenever the layer yields at least one point list, not only when it yields
        /// exactly one.
        /// </summary>
        public bool IsOnlyOnePolygon(HN_LayerPtr layer)
        {
            return GetPolygonPoints(layer).Count > 0 ? true : false;
        }
        
        /// <summary>
        /// Calls Module1.fmn on the value from Module1.fmp, then fetches that block again. It
        /// passes the block's Module1.fmm result, together with the layer's pointer, to
        /// GetObjectFromList.
        /// </summary>
        public unsafe List<List<vec3>> GetPolygonPoints(HN_LayerPtr layer)
        {
            Module1.fmn(Module1.fmp(ToPointer()));

            HG_Block* tempBlock = Module1.fmp(ToPointer());

            return GetObjectFromList(Module1.fmm(tempBlock), layer.ToPointer());
        }
        
        public unsafe H_Drawing* GetDrawing()
        {
            return (H_Drawing*)Module1.fmo(ToPointer());
        }
        
        public unsafe HG_Block* GetBlock()
        {
            return Module1.fmp(ToPointer());
        }
        
        public int GetScale()
        {
            return _scale;
        }

        protected virtual unsafe void Dispose(bool managed)
        {

            if (managed)
            {
                CloseDxfNImport();
            }
            else
            {
                CloseTempDxf();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private int _scale;
        private HN_Scene _scene;

        private unsafe NativeLayouts.NativeBlock16B* _nativeScene;
    }
}
