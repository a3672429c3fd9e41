using System;

namespace ScenePlugins
{
    public unsafe partial class EditSketchPlugin
    {
        public EditSketchPlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<EditSketchPluginNative>();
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
