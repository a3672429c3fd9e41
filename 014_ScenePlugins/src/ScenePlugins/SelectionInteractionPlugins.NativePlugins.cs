using System;

namespace ScenePlugins
{
    public unsafe partial class SelectionIn3DPlugin
    {
        /// <summary>The glass table's 3-D view selects with it from the start.</summary>
        public SelectionIn3DPlugin() : this(true)
        {
        }

        public SelectionIn3DPlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<SelectionIn3DPluginNative>();
        }

        void FinalizePlugin()
        {
            if (_nativePlugin != null)
            {
                Module1.DeletePlugin(_nativePlugin);
                _nativePlugin = null;
            }
        }

        /// <summary>Takes the selection over from the objects selected in the scene.</summary>
        public void UpdateSelectionFromScene()
        {
            Module1.SelectionIn3DPlugin_UpdateSelectionFromScene(_nativePlugin);
        }
    }

    public unsafe partial class SelectionPlugin
    {
        public SelectionPlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<SelectionPluginNative>();
        }

        void FinalizePlugin()
        {
            if (_nativePlugin != null)
            {
                Module1.DeletePlugin(_nativePlugin);
                _nativePlugin = null;
            }
        }

        /// <summary>
        /// Deletes the selected objects from the scene; the dialog's drawing-type picker is handed
        /// on with them.
        /// </summary>
        public void DeleteSelected(object drawingPickerController)
        {
            Module1.SelectionPlugin_DeleteSelected(_nativePlugin);
        }
    }

    public unsafe partial class SnapLineAndPointPlugin
    {
        public SnapLineAndPointPlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<SnapLineAndPointPluginNative>();
        }

        void FinalizePlugin()
        {
            if (_nativePlugin != null)
            {
                Module1.DeletePlugin(_nativePlugin);
                _nativePlugin = null;
            }
        }

        public void SetDeleteMode(bool deleteMode)
        {
            Module1.SnapLineAndPointPlugin_SetDeleteMode(_nativePlugin, deleteMode);
        }

        public bool IsInDeleteMode()
        {
            return Module1.SnapLineAndPointPlugin_IsInDeleteMode(_nativePlugin);
        }

        /// <summary>Snap to a line (true) or to a point (false).</summary>
        public void SetIsLine(bool isLine)
        {
            Module1.SnapLineAndPointPlugin_SetIsLine(_nativePlugin, isLine);
        }

        public void SetVertical(bool vertical)
        {
            Module1.SnapLineAndPointPlugin_SetVertical(_nativePlugin, vertical);
        }

        public bool IsInVerticalMode()
        {
            return Module1.SnapLineAndPointPlugin_IsInVerticalMode(_nativePlugin);
        }
    }

    public unsafe partial class SnapPlugin
    {
        public SnapPlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<SnapPluginNative>();
        }

        void FinalizePlugin()
        {
            if (_nativePlugin != null)
            {
                Module1.DeletePlugin(_nativePlugin);
                _nativePlugin = null;
            }
        }
    }
}
