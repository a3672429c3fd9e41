using System;

namespace ScenePlugins
{
    public unsafe partial class AngleDistancePlugin
    {
        public AngleDistancePlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<AngleDistancePluginNative>();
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
