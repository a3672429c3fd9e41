using System;

namespace ScenePlugins
{
    public unsafe partial class CreateCustomSnapPointPlugin
    {
        public CreateCustomSnapPointPlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<CreateCustomSnapPointPluginNative>();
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
