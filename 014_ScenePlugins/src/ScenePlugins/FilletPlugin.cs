/*
 * Wraps a native fillet plugin pointer as a ScenePlugin, forwards the fillet radius to the native
 * side, and releases it through ReleaseNativePlugin on either Dispose or finalization.
 */
using System;

namespace ScenePlugins
{
    public unsafe partial class FilletPlugin : ScenePlugin, IDisposable
    {
        #region Fields
        
        FilletPluginNative* _nativePlugin;
        #endregion Fields

        #region Methods
        
        ~FilletPlugin() => Dispose(false);

        public override IntPtr GetNativePlugin()
        {
            IntPtr nativePlugin = new IntPtr(_nativePlugin);
            return nativePlugin;
        }

        /// <summary>
        /// Passes the radius straight to native code with no range check here, so zero or negative
        /// values reach native unchanged.
        /// </summary>
        public void SetRadius(double radius)
        {
            _FilletPluginNative_SetRadius(_nativePlugin, radius);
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
        /// SuppressFinalize keeps the finalizer from calling ReleaseNativePlugin again after an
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
