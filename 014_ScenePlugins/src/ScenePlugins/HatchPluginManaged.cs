/*
 * Wraps a native HatchPlugin pointer as a ScenePlugin that takes part in undo/redo, and releases
 * the native side through ReleaseNativePlugin on either Dispose or finalization.
 */
using System;

namespace ScenePlugins
{
    public unsafe partial class HatchPluginManaged : ScenePlugin, IDisposable
    {

        #region Fields
        
        HatchPlugin* _nativePlugin;
        #endregion Fields

        #region Methods
        
        ~HatchPluginManaged() => Dispose(false);

        /// <summary>
        /// Exposes the native pointer as an IntPtr, which is zero while the field is null.
        /// </summary>
        public override IntPtr GetNativePlugin()
        {
            IntPtr nativePlugin = new IntPtr(_nativePlugin);
            return nativePlugin;
        }

        public override bool UsesUndoRedo()
        {
            return true;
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
        /// Both Dispose paths call ReleaseNativePlugin; SuppressFinalize keeps the finalizer from
        /// doing it a second time.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion Plugin dispose functions
    }
}
