using System;

namespace ScenePlugins
{
    public unsafe partial class MoveWithSnapPointsPlugin
    {
        public MoveWithSnapPointsPlugin(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<MoveWithSnapPointsPluginNative>();
        }

        void ReleaseNativePlugin()
        {
            if (_nativePlugin != null)
            {
                Module1.DeletePlugin(_nativePlugin);
                _nativePlugin = null;
            }
        }

        public void RemoveSelectedSnapPoint()
        {
            Module1.MoveWithSnapPointsPlugin_RemoveSelectedSnapPoint(_nativePlugin);
        }

        public bool CanRemoveSnapPoint()
        {
            return Module1.MoveWithSnapPointsPlugin_CanRemoveSnapPoint(_nativePlugin);
        }
    }
}
