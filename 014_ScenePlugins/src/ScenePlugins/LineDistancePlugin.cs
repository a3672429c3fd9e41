/*
 * Wraps a native line-distance plugin pointer as a ScenePlugin and releases it through
 * ReleaseNativePlugin whether it is disposed explicitly or finalized.
 */
namespace ScenePlugins
{
    public unsafe partial class LineDistancePlugin : ScenePlugin, System.IDisposable
    {
        #region Fields
        
        LineDistancePluginNative* _nativePlugin;
        #endregion Fields

        #region Methods
        
        ~LineDistancePlugin() => Dispose(false);

        /// <summary>
        /// Exposes the native pointer as an IntPtr, which is zero while the field is null.
        /// </summary>
        public override System.IntPtr GetNativePlugin()
        {
            System.IntPtr nativePlugin = new System.IntPtr(_nativePlugin);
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
        /// SuppressFinalize keeps Dispose(false) from releasing the native plugin again once
        /// Dispose has run.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion Plugin dispose functions
    }
}
