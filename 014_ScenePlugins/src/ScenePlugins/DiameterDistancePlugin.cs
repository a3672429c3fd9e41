/*
 * Wraps a native diameter-distance plugin. GetNativePlugin exposes its raw pointer as an IntPtr,
 * and the sealed Dispose runs Dispose(true) and then suppresses finalization, with both dispose
 * branches ending in ReleaseNativePlugin.
 */
using HCadModulePlugins;
using System;

namespace ScenePlugins
{
    public partial class DiameterDistancePlugin : ScenePlugin, IDisposable
    {
        private unsafe DiameterDistancePluginNative* _nativePlugin;

        private void Dispose2()
        {
            ReleaseNativePlugin();
        }

        public unsafe override IntPtr GetNativePlugin()
        {
            return (IntPtr)_nativePlugin;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dispose2();
            }
            else
            {
                ReleaseNativePlugin();
            }
        }

        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
