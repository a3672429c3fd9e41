using System;

namespace ScenePlugins
{
    public unsafe partial class EditObjectPlugin
    {
        /// <summary>The dialog (controller or presenter) whose objects the tool edits.</summary>
        private readonly object _owner;

        public EditObjectPlugin(object owner, bool active) : base(active)
        {
            _owner = owner;
            _nativePlugin = Module1.NewPlugin<EditObjectPluginNative>();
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
