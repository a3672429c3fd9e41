using System;

namespace ScenePlugins
{
    public unsafe partial class ModificatorPlugin
    {
        public ModificatorPlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<ModificatorPluginNative>();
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
