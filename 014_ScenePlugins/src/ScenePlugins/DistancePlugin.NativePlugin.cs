using System;

namespace ScenePlugins
{
    public unsafe partial class DistancePlugin
    {
        public DistancePlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<DistancePluginNative>();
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
