/*
 * Wraps two native scene plugins as managed ScenePlugin objects: each keeps a raw pointer to its
 * native counterpart, hands it out as an IntPtr and releases it through FinalizePlugin on both
 * disposal paths. The polyline plugin also reports that it uses undo/redo, and it adds a
 * properties-editing plugin to its manager.
 */
namespace ScenePlugins
{
    using System;

    public partial class DrawPolylinePlugin : ScenePlugin, IDisposable
    {
        private unsafe DrawPolylinePluginNative* _nativePlugin;

        private void DestroyPlugin()
        {
            FinalizePlugin();
        }

        public override unsafe IntPtr GetNativePlugin()
        {
            // A null native pointer comes back as IntPtr.Zero here rather than causing an error.
            var result = new IntPtr(_nativePlugin);
            return result;
        }

        public override bool UsesUndoRedo()
        {
            return true;
        }

        public override void OnManagerSet()
        {
            // Passes this plugin to the companion so that both work against the same polyline
            // plugin; a new companion is added each time this runs.
            var plugin = new DrawingPropertiesEditPlugin(this);
            _manager.Add(plugin);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Both branches end in FinalizePlugin, because DestroyPlugin only forwards to it.
            if (disposing)
                DestroyPlugin();
            else
                FinalizePlugin();
        }

        public sealed override void Dispose()
        {
            Dispose(true);
            // Suppression comes after cleanup, so the runtime skips finalizing this object only
            // once the native side has been released.
            GC.SuppressFinalize(this);
        }
    }

    public partial class SelectionLayerPlugin : ScenePlugin, IDisposable
    {
        private unsafe SelectionLayerPluginNative* _nativePlugin;
        public String layerName;

        public event EventHandler OnSelected;

        private void DestroyPlugin()
        {
            FinalizePlugin();
        }

        public override unsafe IntPtr GetNativePlugin()
        {
            var result = new IntPtr(_nativePlugin);
            return result;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                DestroyPlugin();
            else
                FinalizePlugin();
        }

        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
