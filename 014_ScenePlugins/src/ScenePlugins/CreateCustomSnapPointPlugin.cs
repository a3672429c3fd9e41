/*
 * Wraps a native custom-snap-point plugin that can take the place of a MoveWithSnapPointsPlugin in
 * the manager. The native pointer is exposed as an IntPtr and is released through
 * ReleaseNativePlugin on disposal.
 */
using HCadModulePlugins;
using HGraphregneDotNet;
using HGM_Point3DWrapper;
using System;

namespace ScenePlugins
{
    public partial class CreateCustomSnapPointPlugin : ScenePlugin, IDisposable
    {
        private unsafe CreateCustomSnapPointPluginNative* _nativePlugin;

        private void Dispose2()
        {
            ReleaseNativePlugin();
        }

        public unsafe void InsertCustomSnapPoint(MoveWithSnapPointsPlugin moveWithSnapPointsPlugin)
        {
            // _manager is read once into a local. Without a manager nothing is swapped, so the
            // call does nothing before this plugin is attached.
            var scenePluginManager = _manager;
            if (scenePluginManager == null) return;
            // Order matters: the move plugin is removed first, then this plugin is added, and then
            // the manager is told to enable this one after the move plugin is disabled.
            scenePluginManager.Remove(moveWithSnapPointsPlugin);
            scenePluginManager.Add(this);
            scenePluginManager.SetPluginEnabledAfterPluginDisabled(this, moveWithSnapPointsPlugin);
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
