using System;

namespace ScenePlugins
{
    public unsafe partial class DrawCirclePlugin
    {
        public DrawCirclePlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<DrawCirclePluginNative>();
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
