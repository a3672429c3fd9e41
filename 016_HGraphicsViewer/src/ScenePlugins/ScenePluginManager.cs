/*
 * Keeps the set of managed scene plugins and a native plugin list, and coordinates which plugins
 * are active. It can snapshot and restore their active flags, switch off all of them or all but
 * one, record which plugins should be enabled once another is disabled, and gather popup menu
 * items from active plugins. It also holds a camera pointer for plugins to read, and frees its
 * native list and last mouse position when disposed.
 */
using Kernel.dotnet;
using std;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ScenePlugins
{
	public partial class ScenePluginManager : IDisposable
	{
		private HN_Scene _scene;
		private unsafe HGM_Camera* _camera;
		private HashSet<ScenePlugin> _managedPlugins;
		private unsafe rs* _nativePlugins;
		private Control _parentControl;
		private Dictionary<ScenePlugin, List<ScenePlugin>> _enableOnDisable;
		private List<Tuple<ScenePlugin, Boolean>> _savedEnabledStates;
		private unsafe HGM_Point3D *_lastMousePosition;
		private Action<String> _actionOnCommandInputTextSet;

		~ScenePluginManager()
		{
			this.Dispose(false);
		}
		
		private void DisposeManagedResources()
		{
			this.ReleaseNativeResources();
		}

		/// <summary>
		/// The native list is cleared before its container is deleted. Both pointers are then
		/// nulled, so a repeated call skips the native list.
		/// </summary>
		private unsafe void ReleaseNativeResources()
		{
			if (this._nativePlugins != null)
			{
				rs.clear(this._nativePlugins);
				rsContainer.delete(this._nativePlugins);
			}
			rsContainer.delete(this._lastMousePosition);
			this._nativePlugins = null;
			this._lastMousePosition = null;
		}

		// Disable plugins
		public void SavePluginsEnabled()
		{
			// Clearing first makes each call replace the previous snapshot instead of appending to
			// it. Plugins added after the snapshot are not touched by RestorePluginsEnabled.
			_savedEnabledStates.Clear();
			foreach (ScenePlugin plugin in _managedPlugins)
			{
				_savedEnabledStates.Add(new Tuple<ScenePlugin, Boolean>(plugin, plugin.IsActive()));
			}
		}
		public void RestorePluginsEnabled()
		{
			// Restores only the plugins captured by the last SavePluginsEnabled call; with no
			// snapshot, nothing changes.
			foreach (Tuple<ScenePlugin, Boolean> tuple in _savedEnabledStates)
			{
				tuple.Item1.SetActive(tuple.Item2);
			}
		}
		public void DisableAllPlugins()
		{
			foreach (ScenePlugin plugin in _managedPlugins)
			{
				plugin.SetActive(false);
			}
		}
		public void DisableAllPluginsExcept(ScenePlugin plugin)
		{
			foreach (ScenePlugin item in _managedPlugins)
			{
				// The given plugin keeps its current state, whether active or not; passing null
				// disables every plugin.
				if (item != plugin)
				{
					item.SetActive(false);
				}
			}
		}

		// Method for other plugins
		public unsafe rs* GetNativeList()
		{
			return this._nativePlugins;
		}

		// Enable plugins after a plugin is disabled
		public void SetPluginEnabledAfterPluginDisabled(ScenePlugin disabledPlugin, ScenePlugin enabledPlugin)
		{
			List<ScenePlugin> enabledPlugins = new List<ScenePlugin>();
			enabledPlugins.Add(enabledPlugin);
			this.SetPluginsEnabledAfterPluginDisabled(disabledPlugin, enabledPlugins);
		}
		public void SetPluginsEnabledAfterPluginDisabled(ScenePlugin disabledPlugin, List<ScenePlugin> enabledPlugins)
		{
			// A null list is ignored and leaves any existing mapping in place. Otherwise an
			// existing entry for the disabled plugin is replaced, so only the latest list is kept.
			// The list is stored by reference, so later changes the caller makes to it show up
			// here.
			if (enabledPlugins != null)
			{
				if (_enableOnDisable.ContainsKey(disabledPlugin))
				{
					_enableOnDisable.Remove(disabledPlugin);
				}
				_enableOnDisable.Add(disabledPlugin, enabledPlugins);
			}
		}
		
		// General plugin functions
		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean PluginsUsesUndoRedo()
		{
			foreach (var plugin in _managedPlugins)
			{
				// Returns on the first plugin that uses undo/redo; an empty set gives false.
				if (plugin.UsesUndoRedo())
				{
					return true;
				}
			}
			return false;
		}
		public Control GetParentControl()
		{
			return _parentControl;
		}
		public List<IMenuItem> GetMenuItems()
		{
			List<IMenuItem> menuItems = new List<IMenuItem>();
			foreach (var plugin in _managedPlugins)
			{
				if (plugin.IsActive())
				{
					List<IMenuItem> listItems = plugin.PopupMenuItems();
					if (listItems != null)
					{
						menuItems.AddRange(listItems);
					}
				}
			}
			// Returns null instead of an empty list when no active plugin contributed items, so
			// callers must check for null.
			return menuItems.Count > 0 ? menuItems : null;
		}

		// Scene and camera
		public unsafe void SetPointerToCamera(HGM_Camera* camera)
		{
			_camera = camera;
		}
		public unsafe IntPtr GetPointerCamera()
		{
			return (IntPtr)_camera;
		}

		#region IDisposable Support
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
		{
			if (disposing)
			{
				this.DisposeManagedResources();
				return;
			}
			this.ReleaseNativeResources();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
