/*
 * Frees the native load at most once: the pointer is nulled after the free, so repeat calls do
 * nothing.
 */
namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    public partial class StaticBeamLoad
    {
        private unsafe void FreeNativeLoad()
        {
            if (_nativeLoad != null)
            {
                NativeHeap.Free(_nativeLoad);
                _nativeLoad = null;
            }
        }
    }
}
