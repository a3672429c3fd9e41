/*
 * Wraps four native interaction plugins (3D selection, selection, line-and-point snapping and
 * snapping) as managed ScenePlugin objects, each keeping a raw pointer to its native counterpart
 * and exposing it as an IntPtr. Managed calls go straight through that pointer into native
 * methods, and the internal methods raise the managed events. Disposal has the same shape in every
 * class: Dispose() runs Dispose(true), which reaches FinalizePlugin through DestroyPlugin, then
 * suppresses finalization.
 */
namespace ScenePlugins
{
    using System;
    using System.Collections.Generic;

    public partial class SelectionIn3DPlugin : ScenePlugin, IDisposable
    {
        private unsafe SelectionIn3DPluginNative* _nativePlugin;

        public event Action CubeSelectionUpdate;

        private void DestroyPlugin()
        {
            FinalizePlugin();
        }

        public override unsafe IntPtr GetNativePlugin()
        {
            var result = new IntPtr(_nativePlugin);
            return result;
        }

        internal void OnMouseLeftButtonDown()
        {
            // With no subscribers, the null-conditional call does nothing instead of throwing.
            CubeSelectionUpdate?.Invoke();
        }

#pragma warning disable 169
        private void EventMock()
        {
        }
#pragma warning restore 169

        protected virtual void Dispose(bool disposing)
        {
            // Either branch releases through FinalizePlugin, since DestroyPlugin only forwards to
            // it.
            if (disposing)
                DestroyPlugin();
            else
                FinalizePlugin();
        }

        public sealed override void Dispose()
        {
            Dispose(true);
            // Cleanup runs first, then finalization is suppressed so it is not repeated.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Interaction logic for SelectionPlugin
    /// </summary>
    public partial class SelectionPlugin : ScenePlugin, IDisposable
    {
        private unsafe SelectionPluginNative* _nativePlugin;

        public event EventHandler OnSelected;

        internal void evSelectionChanged()
        {
            // Listeners get this plugin as sender and null event args, so handlers must not read
            // the args.
            OnSelected?.Invoke(this, null);
        }

        private void DestroyPlugin()
        {
            FinalizePlugin();
        }

        /// <summary>
        /// Builds a fresh list each call from three native flags, each adding at most one item
        /// bound to a method of this class. For example, if only the dissolve flag is true, the
        /// list holds just "Dissolve group", and with no flags set it is empty.
        /// </summary>
        public override List<IMenuItem> PopupMenuItems()
        {
            List<IMenuItem> result = new List<IMenuItem>();

            unsafe
            {
                // The flags are queried on every call, so the menu follows the native selection
                // state at the moment it opens.
                if(_nativePlugin->GetCreateMenuItem())
                    result.Add(new HN_MenuItem("Create group", "CADMODULE", 44, "CreateGroup", CreateGroup));

                if(_nativePlugin->GetDissolveMenuItem())
                    result.Add(new HN_MenuItem("Dissolve group", "CADMODULE", 49, "DissolveGroup", DissolveGroup));

                if(_nativePlugin->GetDisconnectMenuItem())
                    result.Add(new HN_MenuItem("Disconnect drawing", "CADMODULE", 126, "DisconnectGroup", DisconnectGroup));
            }
            return result;
        }

        public override unsafe IntPtr GetNativePlugin()
        {
            var result = new IntPtr(_nativePlugin);
            return result;
        }

        /// <summary>
        /// This method and the three after it only forward to the native plugin through the stored
        /// pointer.
        /// </summary>
        public void CreateGroup()
        {
            unsafe
            {
                _nativePlugin->CreateGroup();
            }
        }

        public void DissolveGroup()
        {
            unsafe
            {
                _nativePlugin->DissolveGroup();
            }
        }

        public void DisconnectGroup()
        {
            unsafe
            {
                _nativePlugin->DisconnectDrawing();
            }
        }
        public void DeselectAll()
        {
            unsafe
            {
                _nativePlugin->DeselectAll();
            }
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

    public partial class SnapLineAndPointPlugin : ScenePlugin, IDisposable
    {
        private unsafe SnapLineAndPointPluginNative* _nativePlugin;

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
            // When disposing, FinalizePlugin is reached through DestroyPlugin; otherwise it is
            // called directly.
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

    public partial class SnapPlugin : ScenePlugin, IDisposable
    {
        private unsafe SnapPluginNative* _nativePlugin;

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
            // Same pattern as the other plugins: both branches end in FinalizePlugin.
            if (disposing)
                DestroyPlugin();
            else
                FinalizePlugin();
        }

        public sealed override void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed only after Dispose(true) has run.
            GC.SuppressFinalize(this);
        }
    }
}
