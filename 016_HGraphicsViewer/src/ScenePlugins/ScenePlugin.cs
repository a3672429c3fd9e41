/*
 * Base for scene tools held by a ScenePluginManager. It keeps an active flag and reports changes
 * through an event. For subclasses that expose a native pointer, it copies the flag and the
 * manager's camera to that native object. A plugin starts active, and its manager is attached
 * later through SetScenePluginManager, which then calls OnManagerSet.
 */
using System;
using System.Collections.Generic;
namespace ScenePlugins
{
    public class ScenePlugin
    {
        private bool _isActive;
        protected ScenePluginManager _manager;
        protected Kernel.dotnet.HN_Scene _scene;
        public event ActiveStateChanged OnActiveStateChanged;
        /// <summary>
        /// Initalize has already set the flag to true, so false takes the change path and raises
        /// the event, while true changes nothing.
        /// </summary>
        public ScenePlugin(bool active)
        {
            Initalize();
            SetActive(active);
        }
        public ScenePlugin()
        {
            Initalize();
        }
        public void SetScenePluginManager(ScenePluginManager manager)
        {
            this._manager = manager;
            this.OnManagerSet();
        }
        public ScenePluginManager GetScenePluginManager() => this._manager;
        public void DisableItself()
        {
            if (_manager != null)
            {
                _manager.Remove(this);
            }
        }
        /// <summary>
        /// It acts only on a real change. The native branch reads the camera from _manager, so a
        /// manager must be set first.
        /// </summary>
        public unsafe void SetActive(bool active)
        {
            if (_isActive != active)
            {
                _isActive = active;

                if (GetNativePlugin() != IntPtr.Zero)
                {
                    var ptr = (HGM_ScenePlugin*)GetNativePlugin();
                    var cam = (HGM_Camera*)_manager.GetPointerCamera();
                    plugin_.SetCamera(ptr, cam ) ;
                    plugin_.SetActive(ptr,active);
                }

                OnActiveStateChanged?.Invoke(active,this);

            }
        }
        public bool IsActive() => _isActive;

        public  virtual IntPtr GetNativePlugin() => IntPtr.Zero ;
        public virtual bool UsesUndoRedo() => false;

        /// <summary>Whether the tool now takes the keys typed in the viewer as text.</summary>
        public virtual bool UsesTextInput() => false;

        /// <summary>Tools that own a native plugin release it here.</summary>
        public virtual void Dispose()
        {
        }


        public virtual List<IMenuItem> PopupMenuItems()
        {
            return null;
        }
        private void Initalize()
        {
            _isActive = true;
            _manager = null;
            _scene = null;
            // This empty handler keeps the event from ever having no subscribers.
            OnActiveStateChanged += NoEventMock;
        }
        private void NoEventMock(bool b,ScenePlugin plugin)
        {
            
        }

        public virtual void OnManagerSet()
        {

        }

    }
}
