using System;

namespace ScenePlugins
{
    public unsafe partial class DrawPolylinePlugin
    {
        public DrawPolylinePlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<DrawPolylinePluginNative>();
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

    public unsafe partial class SelectionLayerPlugin
    {
        public SelectionLayerPlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<SelectionLayerPluginNative>();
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
