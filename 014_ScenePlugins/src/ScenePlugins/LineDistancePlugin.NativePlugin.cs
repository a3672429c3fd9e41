using System;

namespace ScenePlugins
{
    public unsafe partial class LineDistancePlugin
    {
        public LineDistancePlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<LineDistancePluginNative>();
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
