/*
 * Wraps a native scene for managed callers. It keeps pointers to the native scene and its
 * callback, a selection manager and layer list created with it, and the current layer. It also
 * exposes public delegate fields that the host assigns to receive mouse, key, cursor and status
 * notifications. Both explicit disposal and finalization end in ReleaseUnmanaged.
 */
using System;
using Layer;
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
	public partial class HN_Scene : System.IDisposable
	{
		private unsafe H_SceneCallback* _sceneCallback;
		/// <summary>
		/// HGM_SceneWeakPtr* in C++ code.
		/// </summary>
		private unsafe HGM_SceneWeakPtr* _scene;
		private HN_SelectionManager _selectionManager;

		private HN_Layer _currentLayer;
		public unsafe HN_Scene()
		{
			// Both native pointers start null, while the selection manager and layer list are
			// created here, so SelectionManager() returns a live object from the start.
			this._sceneCallback = default;
			this._selectionManager = new HN_SelectionManager();
			this._scene = default;
			this._layerList = new System.ComponentModel.BindingList<HN_Layer>();
		}
		~HN_Scene()
		{
			this.Dispose(false);
		}

		public Action<double, double> OnMouseLeftButtonDown;

		public Action<double, double> OnMouseLeftButtonUp;

		public Action<double, double> OnMouseLeftButtonDblClick;

		public Action<int, bool, bool, bool> OnKeyUp;

		public Action<int, bool, bool, bool> OnKeyDown;
		public Action OnMouseClickAction;
		public Action OnMouseButtonUpAction;
		public Action OnRightClickAction;

		public Action<string> OnCursorChange;

		// Plugin send a status message(s) to the main window.
		public Action<string> OnStatusMessageChange;

		// Sends an extra status message to the main window.
		public Action<string> OnPluginStatusChange;
		/// <summary>
		/// Being a BindingList, it raises ListChanged on adds and removes, so bound UI sees layer
		/// changes.
		/// </summary>
		public System.ComponentModel.BindingList<HN_Layer> _layerList;

		/// <summary>
		/// Dispose(true) goes through DisposeManaged, which itself calls ReleaseUnmanaged;
		/// Dispose(false) from the finalizer calls ReleaseUnmanaged directly.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.DisposeManaged();
				return;
			}
			this.ReleaseUnmanaged();
		}
		public void Dispose()
		{
			this.Dispose(true);
			// Suppressing finalization keeps the finalizer from running ReleaseUnmanaged again
			// after an explicit Dispose.
			GC.SuppressFinalize(this);
		}
		private void DisposeManaged() {
			this.ReleaseUnmanaged();
		}
		public HN_SelectionManager SelectionManager()
		{
			return _selectionManager;
		}
		/// <summary>
		/// Null until _currentLayer is assigned, since the constructor leaves it unset.
		/// </summary>
		public HN_Layer GetLayer()
		{
			return _currentLayer;
		}
	}
}
