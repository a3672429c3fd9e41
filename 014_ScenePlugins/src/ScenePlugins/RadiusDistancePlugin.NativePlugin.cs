using System;

namespace ScenePlugins
{
    public unsafe partial class RadiusDistancePlugin
    {
        public RadiusDistancePlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<RadiusDistancePluginNative>();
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
