using System;

namespace ScenePlugins
{
    public unsafe partial class DrawLinePlugin
    {
        public DrawLinePlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<DrawLinePluginNative>();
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
