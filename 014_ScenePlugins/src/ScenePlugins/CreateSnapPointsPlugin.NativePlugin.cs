using System;

namespace ScenePlugins
{
    public unsafe partial class CreateSnapPointsPlugin
    {
        public CreateSnapPointsPlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<CreateSnapPointsPluginNative>();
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
