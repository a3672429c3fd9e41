/*
 * Defines a ScenePlugin with no native counterpart: GetNativePlugin always returns IntPtr.Zero and
 * its own ReleaseNativePlugin does nothing, so both dispose paths are no-ops.
 */
namespace ScenePlugins
{
    unsafe public class MovePlugin : ScenePlugin, System.IDisposable
    {
        #region Fields
        
        MovePluginNative* _nativePlugin;
        #endregion Fields

        #region Methods

        public MovePlugin() { }

        /// <summary>
        /// Passes the starting active state on to the ScenePlugin constructor.
        /// </summary>
        public MovePlugin(bool active) : base(active)
        {
        }
        
        ~MovePlugin() => Dispose(false);

        /// <summary>
        /// Always zero, since this class never creates a native plugin.
        /// </summary>
        public override System.IntPtr GetNativePlugin()
        {
            System.IntPtr nativePlugin = System.IntPtr.Zero;
            return nativePlugin;
        }

        #endregion Methods

        #region Plugin dispose functions

        void DisposeNativePlugin()
        {
            ReleaseNativePlugin();
        }

        /// <summary>
        /// Intentionally left empty, so the dispose pattern below has nothing to free.
        /// </summary>
        void ReleaseNativePlugin()
        {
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

        public sealed override void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion Plugin dispose functions
    }
}
