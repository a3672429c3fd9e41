using System;

namespace ScenePlugins
{
    public unsafe partial class FilletPlugin
    {
        public FilletPlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<FilletPluginNative>();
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
