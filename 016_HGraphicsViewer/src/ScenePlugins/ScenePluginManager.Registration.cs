using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using std;

namespace ScenePlugins
{
    /// <summary>
    /// The tools of one viewer: each plugin added is handed this manager, its native plugin joins
    /// the scene's native list, and when a plugin is disabled or removed the plugins registered
    /// for it are enabled.
    /// </summary>
    public partial class ScenePluginManager
    {
        public unsafe ScenePluginManager(Control parentControl)
        {
            _parentControl = parentControl;
            _managedPlugins = new HashSet<ScenePlugin>();
            _enableOnDisable = new Dictionary<ScenePlugin, List<ScenePlugin>>();
            _savedEnabledStates = new List<Tuple<ScenePlugin, Boolean>>();
            _nativePlugins = rsContainer.@new();
            _lastMousePosition = (HGM_Point3D*)Module1.@new((ulong)sizeof(HGM_Point3D));
        }

        /// <summary>
        /// Adds the plugin once; a plugin already managed is left as it is.
        /// </summary>
        public unsafe void Add(ScenePlugin plugin)
        {
            if (plugin == null || !_managedPlugins.Add(plugin))
                return;
            plugin.OnActiveStateChanged += OnPluginActiveStateChanged;
            if (plugin.GetNativePlugin() != IntPtr.Zero)
            {
                var native = (HGM_ScenePlugin*)plugin.GetNativePlugin();
                plugin_.SetCamera(native, _camera);
                plugin_.SetActive(native, plugin.IsActive());
                rs.push_back(_nativePlugins, native);
            }
            plugin.SetScenePluginManager(this);
        }

        public unsafe void Remove(ScenePlugin plugin)
        {
            if (plugin == null || !_managedPlugins.Remove(plugin))
                return;
            plugin.OnActiveStateChanged -= OnPluginActiveStateChanged;
            if (plugin.GetNativePlugin() != IntPtr.Zero)
                rs.remove(_nativePlugins, (HGM_ScenePlugin*)plugin.GetNativePlugin());
            _savedEnabledStates.RemoveAll(t => t.Item1 == plugin);
            EnablePluginsAfter(plugin, true);
            _enableOnDisable.Remove(plugin);
        }

        /// <summary>
        /// Removes every plugin with the rules between them, so no plugin is enabled on the way;
        /// the plugins themselves stay usable.
        /// </summary>
        public void Clear()
        {
            _enableOnDisable.Clear();
            foreach (ScenePlugin plugin in _managedPlugins.ToList())
            {
                Remove(plugin);
            }
        }

        /// <summary>Tells the active native plugins that the scene's scale changed.</summary>
        public unsafe void OnScaleChanged()
        {
            foreach (ScenePlugin plugin in _managedPlugins)
            {
                if (plugin.IsActive() && plugin.GetNativePlugin() != IntPtr.Zero)
                    plugin_.OnScaleChanged((HGM_ScenePlugin*)plugin.GetNativePlugin());
            }
        }

        /// <summary>Whether an active plugin takes the typed keys as text.</summary>
        public bool ActivePluginsUseTextInput
        {
            get
            {
                foreach (ScenePlugin plugin in _managedPlugins)
                {
                    if (plugin.IsActive() && plugin.UsesTextInput())
                        return true;
                }
                return false;
            }
        }

        private void OnPluginActiveStateChanged(bool active, ScenePlugin plugin)
        {
            if (!active)
                EnablePluginsAfter(plugin, false);
        }

        /// <summary>
        /// Enables the plugins registered for the disabled one; when it left the manager, those
        /// that had left it too come back (a tool that stands in for another hands it back).
        /// </summary>
        private void EnablePluginsAfter(ScenePlugin disabledPlugin, bool removed)
        {
            List<ScenePlugin> enabledPlugins;
            if (_enableOnDisable.TryGetValue(disabledPlugin, out enabledPlugins))
            {
                foreach (ScenePlugin plugin in enabledPlugins)
                {
                    if (removed && !_managedPlugins.Contains(plugin))
                        Add(plugin);
                    plugin.SetActive(true);
                }
            }
        }
    }
}
