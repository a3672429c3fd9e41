using System;

namespace ScenePlugins
{
    public unsafe partial class DrawAluminiumSheetPlugin
    {
        public DrawAluminiumSheetPlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<DrawAluminiumSheetPluginNative>();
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
