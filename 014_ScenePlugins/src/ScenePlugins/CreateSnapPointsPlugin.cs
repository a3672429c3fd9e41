/*
 * Wraps a native snap-point-creation plugin, handing out its pointer as an IntPtr and releasing it
 * through ReleaseNativePlugin on either dispose path.
 */
using HCadModulePlugins;
using HGraphregneDotNet;
using HGM_Point3DWrapper;
using System;

namespace ScenePlugins
{
    public partial class CreateSnapPointsPlugin : ScenePlugin, IDisposable
    {
        private unsafe CreateSnapPointsPluginNative* _nativePlugin;

        private void Dispose2()
        {
            ReleaseNativePlugin();
        }

        public unsafe override IntPtr GetNativePlugin()
        {
            return (IntPtr)_nativePlugin;
        }

        /// <summary>
        /// Returns true unconditionally, so a caller that asks whether adding a snap point has
        /// finished always gets yes.
        /// </summary>
        public bool AddingSnapPointFinish()
        {
            return true;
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
