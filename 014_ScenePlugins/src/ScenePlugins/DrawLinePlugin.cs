/*
 * Wraps a native line-drawing plugin as a ScenePlugin that takes part in undo/redo, and once a
 * manager is assigned it registers a DrawingPropertiesEditPlugin beside itself so line values can
 * be typed in. Native cleanup goes through ReleaseNativePlugin from either Dispose or the
 * finalizer.
 */
using System;

namespace ScenePlugins
{
    public unsafe partial class DrawLinePlugin : ScenePlugin, IDisposable
    {
        #region Fields
        
        DrawLinePluginNative* _nativePlugin;
        #endregion Fields

        #region Methods
        ~DrawLinePlugin() => Dispose(false);

        public override IntPtr GetNativePlugin()
        {
            IntPtr nativePlugin = new IntPtr(_nativePlugin);
            return nativePlugin;
        }

        public override bool UsesUndoRedo()
        {
            return true;
        }

        /// <summary>
        /// Relies on _manager already being assigned when this runs; the editor gets this plugin as
        /// its parent, and each call adds one more editor to the manager.
        /// </summary>
        public override void OnManagerSet()
        {
            DrawingPropertiesEditPlugin properties = new DrawingPropertiesEditPlugin(this);
            _manager.Add(properties);
        }

        #endregion Methods

        #region Plugin dispose functions

        void DisposeNativePlugin()
        {
            ReleaseNativePlugin();
        }

        // MANAGED WRAPPER
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeNativePlugin();
            }
            else
            {
                ReleaseNativePlugin();
            }
        }

        /// <summary>
        /// SuppressFinalize keeps Dispose(false) from releasing the native plugin again after an
        /// explicit Dispose.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion Plugin dispose functions
    }
}
