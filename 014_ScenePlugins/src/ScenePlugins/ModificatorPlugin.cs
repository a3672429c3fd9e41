/*
 * Wraps a native modifier plugin pointer as a ScenePlugin and releases it through
 * ReleaseNativePlugin on either Dispose or finalization.
 */
using System;

namespace ScenePlugins
{
    public unsafe partial class ModificatorPlugin : ScenePlugin, IDisposable
    {
        #region Fields
        
        ModificatorPluginNative* _nativePlugin;
        #endregion Fields

        #region Methods
        
        ~ModificatorPlugin() => Dispose(false);

        /// <summary>
        /// Exposes the native pointer as an IntPtr, which is zero while the field is null.
        /// </summary>
        public override IntPtr GetNativePlugin()
        {
            IntPtr nativePlugin = new IntPtr(_nativePlugin);
            return nativePlugin;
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
