/*
 * Wraps a native move-with-snap-points plugin. It exposes the plugin's pointer as an IntPtr, asks
 * the user through a dialog whether to connect to a snap point, and releases the native plugin
 * through ReleaseNativePlugin on disposal.
 */
using HCadModulePlugins;
using HGraphregneDotNet;
using HGM_Point3DWrapper;
using System;
using System.Windows.Forms;

namespace ScenePlugins
{
    public partial class MoveWithSnapPointsPlugin : ScenePlugin, IDisposable
    {
        private unsafe MoveWithSnapPointsPluginNative* _nativePlugin;

        private void Dispose2()
        {
            ReleaseNativePlugin();
        }

        public unsafe override IntPtr GetNativePlugin()
        {
            return (IntPtr)_nativePlugin;
        }

        /// <summary>
        /// Shows Dlg_InfoSelectSnapPoint modally. Only DialogResult.Yes gives true, so closing the
        /// dialog or any other answer counts as no.
        /// </summary>
        public bool AskForConnectToSnapPoint()
        {
            return new Dlg_InfoSelectSnapPoint().ShowDialog() == DialogResult.Yes;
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
