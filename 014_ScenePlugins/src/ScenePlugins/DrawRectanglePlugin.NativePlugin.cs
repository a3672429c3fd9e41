using System;

namespace ScenePlugins
{
    public unsafe partial class DrawRectanglePlugin
    {
        public DrawRectanglePlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<DrawRectanglePluginNative>();
        }

        void ReleaseNativePlugin()
        {
            if (_nativePlugin != null)
            {
                Module1.DeletePlugin(_nativePlugin);
                _nativePlugin = null;
            }
        }
    }
}
