using System;

namespace ScenePlugins
{
    public unsafe partial class HatchPluginManaged
    {
        public HatchPluginManaged(bool active) : base(active)
        {
            _nativePlugin = Module1.NewPlugin<HatchPlugin>();
        }

        void ReleaseNativePlugin()
        {
            if (_nativePlugin != null)
            {
                Module1.DeletePlugin(_nativePlugin);
                _nativePlugin = null;
            }
        }

        /// <summary>Hatches with the pattern of the item from now on.</summary>
        public void Activate(HDialogsDataModels.HN_HatchItem hatchItem)
        {
            Module1.HatchPlugin_SetPattern(_nativePlugin, hatchItem.GetPattern());
        }
    }
}
