using System;

namespace ScenePlugins
{
    public unsafe partial class DiameterDistancePlugin
    {
        public DiameterDistancePlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<DiameterDistancePluginNative>();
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
