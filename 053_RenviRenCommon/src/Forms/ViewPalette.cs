/*
 * Floating tool window that controls the 3D view. It keeps a visibility flag for each view type
 * and mirrors these flags in a checkable menu; whenever a flag changes it raises ViewsChanged with
 * the changed entries, keyed by EnumName. The zoom and fit buttons act on the camera of the
 * application's graphics control and then repaint it. The stored project views appear in a second
 * menu that is built lazily. While the palette is visible, a ListChanged subscription marks that
 * menu for rebuilding. Closing the window only hides it, so the same instance and its dialogs are
 * reused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;
using RenviRen.Common.ProjectViews;
using RenviRen.Common.Properties;

namespace RenviRen.Common.Forms
{
	public partial class ViewPalette : Form
	{
		#region Members

		private ContentApplication                                      _application;
		/// <summary>
		/// The view menu items are created in this dictionary's enumeration order, and the click
		/// handlers map a menu index back to a key with ElementAt. The item order and the key order
		/// must therefore stay in step.
		/// </summary>
		private Dictionary<ContentApplication.ViewTypeNamePair, bool>   _viewTypes;
		private GraphicsControl                                         _xnaControl;
		/// <summary>
		/// True means the project view menu must be rebuilt before it is next shown. It starts true
		/// so that the first show builds it.
		/// </summary>
		private bool													_createPVMenuItems = true;

		private SunSettings											    _sunSettingsDialog;
		private ManageProjectViews									    _manageProjectViewsDialog;

		private InsertTextDialog                                        _insertTextDialog;
		/// <summary>
		/// Created on first use and then reused, so the last title and position settings carry over
		/// between calls.
		/// </summary>
		private InsertTextDialog                                        TextDialog
		{
			get
			{
				if (_insertTextDialog == null)
				{
					_insertTextDialog               = new InsertTextDialog();
					_insertTextDialog.StartPosition = FormStartPosition.CenterParent;
					_insertTextDialog.Text          = FrameworkLocalization.Instance["InsertTextDialogTitle"];
				}
				return _insertTextDialog;
			}
		}

		private ContextMenu                                             _viewMenu;
		private ContextMenu                                             _projectViewMenu;

		#endregion
		#region Public propertiers

		/// <summary>
		/// Builds a new dictionary on each call, keyed by EnumName, so changing the result does not
		/// change the palette's state.
		/// </summary>
		public Dictionary<string, bool> ViewVisibilities
		{
			get
			{
				Dictionary<string, bool> result = new Dictionary<string, bool>();
				foreach (var mem in _viewTypes)
				{
					result.Add(mem.Key.EnumName, mem.Value);
				}
				return result;
			}
		}

		public SunSettings SunSettings
		{
			get { return _sunSettingsDialog; }
		}
		#endregion


		#region Event handlers

		public delegate void ViewsChangedEventHandler(IDictionary<string, bool> viewTypeNames);
		public event ViewsChangedEventHandler ViewsChanged;

		#endregion


		#region Ctor

		/// <summary>
		/// _viewTypes must be assigned before CreateViewMenuItems reads it. SetLocalizationTexts
		/// must run after InitializeComponent, because it writes to the designer controls.
		/// </summary>
		public ViewPalette(ContentApplication application)
		{
			_application                        = application;
			_viewTypes                          = application.ViewTypeDefaults();
			_xnaControl                         = application.GraphicsControl;

			_sunSettingsDialog                  = new SunSettings(application);

			_viewMenu                           = new ContextMenu(CreateViewMenuItems());
			_projectViewMenu                    = new ContextMenu();

			_manageProjectViewsDialog           = new ManageProjectViews(application);

			InitializeComponent();
			SetLocalizationTexts();
		}

		#endregion


		#region Public methods

		public void SetLocalizationTexts()
		{
			this.Text                   = FrameworkLocalization.Instance["ViewPaletteTitle"];
			lblShowHide.Text            = FrameworkLocalization.Instance["ViewPaletteShowHideComponents"];
			btnShowAll.Text             = FrameworkLocalization.Instance["ViewPaletteShowAll"];
			btnViewManager.Text         = FrameworkLocalization.Instance["ViewPaletteViews"];
			btnSunSettings.Text         = FrameworkLocalization.Instance["ViewPaletteSunSettings"];
			btnStoreView.Text           = FrameworkLocalization.Instance["ViewPaletteStoreView"];

			_sunSettingsDialog.SetLocalizationTexts();
		}

		#endregion


		#region Protected methods

		/// <summary>
		/// Cancel is set before the base call, so Closing subscribers already see the close as
		/// cancelled. The form is then hidden instead of disposed.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			e.Cancel = true;
			base.OnClosing(e);
			Hide();
		}

		/// <summary>
		/// Project view list changes are tracked only while the palette is visible. Texts are
		/// refreshed on every show and hide.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (_application.ProjectViews != null)
			{
				if (Visible)
				{
					AttachToProjectViewCollectionChange();
					CreateProjectViewMenuItemsOnNeed();
				}
				else
				{
					DetachFromProjectViewCollectionChange();
				}
			}
			SetLocalizationTexts();
		}

		#endregion


		#region Event Handlers

		void ViewPalette_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Hide();
			}
		}

		private void btnSunSettings_Click(object sender, EventArgs e)
		{
			if (_sunSettingsDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				_application.SaveSunSettingsValuesToPreferences();
			}
		}

		private void btnShowHideComponents_Click(object sender, EventArgs e)
		{
			_viewMenu.Show(btnShowHideComponents, new System.Drawing.Point(btnShowHideComponents.Width, 0));
		}

		/// <summary>
		/// Only unchecked items are switched on, and only those go into the event. For example,
		/// with three types where only the second is unchecked, the event receives just {second:
		/// true}. No event is raised if everything was already checked.
		/// </summary>
		private void btnShowAll_Click(object sender, EventArgs e)
		{
			Dictionary<string, bool> toogledTypes   = new Dictionary<string, bool>();
			for (int i = 0; i < _viewMenu.MenuItems.Count; i++)
			{
				if (!_viewMenu.MenuItems[i].Checked)
				{
					_viewMenu.MenuItems[i].Checked          = true;
					ContentApplication.ViewTypeNamePair k   = _viewTypes.Keys.ElementAt(i);
					_viewTypes[k]                           = true;
					toogledTypes.Add(k.EnumName, true);
				}
			}
			if (toogledTypes.Count > 0 && ViewsChanged != null)
			{
				ViewsChanged.Invoke(toogledTypes);
			}
		}

		/// <summary>
		/// Passes +3 to Zoom, where the zoom out button passes -3. Invalidate makes the control
		/// repaint with the changed camera.
		/// </summary>
		private void btnZoomIn_Click(object sender, EventArgs e)
		{
			(_xnaControl.Camera as PerspectiveCamera).Zoom(3);
			_xnaControl.Invalidate();
		}

		private void bntZoomOut_Click(object sender, EventArgs e)
		{
			(_xnaControl.Camera as PerspectiveCamera).Zoom(-3);
			_xnaControl.Invalidate();
		}

		private void btnFitInWindow_Click(object sender, EventArgs e)
		{
			(_xnaControl.Camera as PerspectiveCamera).Fit();
			_xnaControl.Invalidate();
		}

		private void btnViewManager_Click(object sender, EventArgs e)
		{
			_manageProjectViewsDialog.ShowDialog(_application.MainForm);
		}

		/// <summary>
		/// Rebuilds the menu if it is marked stale, then opens it at the button's right edge.
		/// </summary>
		private void btnViews_Click(object sender, EventArgs e)
		{
			if (_application.ProjectViews != null)
			{
				CreateProjectViewMenuItemsOnNeed();
			}
			_projectViewMenu.Show(btnViews, new System.Drawing.Point(btnViews.Width, 0));
		}

		private void btnStoreView_Click(object sender, EventArgs e)
		{
			StoreView();
		}

		#endregion


		#region Menus

		/// <summary>
		/// Each item starts checked according to its current flag and shares MenuItem_Click as its
		/// handler.
		/// </summary>
		private MenuItem[] CreateViewMenuItems()
		{
			List<MenuItem> items = new List<MenuItem>();
			foreach (KeyValuePair<ContentApplication.ViewTypeNamePair, bool> data in _viewTypes)
			{
				MenuItem item       = new MenuItem(data.Key.DisplayName, MenuItem_Click);
				item.Checked        = data.Value;
				items.Add(item);
			}
			return items.ToArray();
		}

		/// <summary>
		/// Toggles the clicked item and writes the new state to the key at the same index. The
		/// event then carries a single entry, for example {EnumName: false} after unchecking.
		/// </summary>
		private void MenuItem_Click(object sender, EventArgs e)
		{
			MenuItem item       = sender as MenuItem;
			item.Checked        = !item.Checked;
			ContentApplication.ViewTypeNamePair key = _viewTypes.Keys.ElementAt(_viewMenu.MenuItems.IndexOf(item));
			_viewTypes[key]     = item.Checked;
			if (ViewsChanged != null)
			{
				ViewsChanged.Invoke(new Dictionary<string, bool>() { { key.EnumName, item.Checked } });
			}
		}

		/// <summary>
		/// The menu text is the view's name, so it serves as the lookup key. The control gets a
		/// clone of the stored camera, not the stored camera itself.
		/// </summary>
		private void ApplyProjectView(object sender, EventArgs e)
		{
			MenuItem item               = sender as MenuItem;
			ProjectView pv              = _application.ProjectViews[item.Text];
			_xnaControl.Camera          = ((PerspectiveCamera)pv.Camera).Clone();
			_xnaControl.Invalidate();
		}

		/// <summary>
		/// The flag is cleared before the rebuild. If IsPhotoView is null, every view is listed;
		/// otherwise views it reports as photo views are left out.
		/// </summary>
		private void CreateProjectViewMenuItemsOnNeed()
		{
			if (!_createPVMenuItems) { return; }
			_createPVMenuItems = false;
			List<MenuItem> items = new List<MenuItem>();
			foreach (ProjectView pv in _application.ProjectViews.BindingList)
			{
				if (_application.ProjectViews.IsPhotoView == null || !_application.ProjectViews.IsPhotoView(pv))
				{
					items.Add(new MenuItem(pv.Name, ApplyProjectView));
				}
			}
			_projectViewMenu.MenuItems.Clear();
			_projectViewMenu.MenuItems.AddRange(items.ToArray());
		}

		#endregion


		#region Store current view

		/// <summary>
		/// Returns null when the dialog is cancelled.
		/// </summary>
		private string GetProjectViewName()
		{
			if (TextDialog.ShowDialog(_application.MainForm) == DialogResult.OK)
			{
				return TextDialog.EnteredText;
			}
			return null;
		}

		/// <summary>
		/// used to update the project view context menu on demand
		/// </summary>
		void ProjectViews_ListChanged(object sender, ListChangedEventArgs e)
		{
			_createPVMenuItems = true;
		}

		/// <summary>
		/// Keeps prompting while the name is already taken. An empty or cancelled entry ends the
		/// loop without storing anything. A unique name stores a clone of the current camera.
		/// </summary>
		private void StoreView()
		{
			string                                              name = GetProjectViewName();
			if (!String.IsNullOrEmpty(name))
			{
				while (_application.ProjectViews.ContainsView(name))
				{
					MessageBox.Show(FrameworkLocalization.Instance["ViewPaletteNameExists"],
						FrameworkLocalization.Instance["ViewPaletteStoreMovelView"],
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
					name = GetProjectViewName();
					if (String.IsNullOrEmpty(name))
					{
						return;
					}
				}
				_application.ProjectViews.CreateProjectView(name, ((PerspectiveCamera)_application.GraphicsControl.Camera).Clone());
			}
		}

		#endregion


		#region project view collection change handling during palette visibility

		/// <summary>
		/// Guarded because ProjectViews can be null.
		/// </summary>
		private void AttachToProjectViewCollectionChange()
		{
			if (_application.ProjectViews != null)
			{
				_application.ProjectViews.BindingList.ListChanged += ProjectViews_ListChanged;
			}
		}

		private void DetachFromProjectViewCollectionChange()
		{
			if (_application.ProjectViews != null)
			{
				_application.ProjectViews.BindingList.ListChanged -= ProjectViews_ListChanged;
			}
		}

		#endregion


		/// <summary>
		/// Reloads the defaults, which carry the current display names. Each menu item is traced
		/// from its old display name to its EnumName and then to the new display name. The
		/// visibility flags are copied across by EnumName before the old dictionary is replaced.
		/// For example, an item showing an old label is matched to its EnumName and takes that
		/// EnumName's new DisplayName, keeping its flag.
		/// </summary>
		public void LocalizeViewsMenu()
		{
			var viewTypes = _application.ViewTypeDefaults();
			foreach (MenuItem item in _viewMenu.MenuItems)
			{
				var key   = _viewTypes.Keys.First(x => x.DisplayName == item.Text);
				item.Text = viewTypes.Keys.First(x => x.EnumName == key.EnumName).DisplayName;
			}
			foreach (var mem in _viewTypes.Keys)
			{
				viewTypes[viewTypes.Keys.First(x => x.EnumName == mem.EnumName)] = _viewTypes[mem];
			}
			_viewTypes = viewTypes;
		}

		/// <summary>
		/// Marks the menu for rebuilding and subscribes to the current project view list.
		/// </summary>
		public void ResetProjectViews()
		{
			_createPVMenuItems = true;
			AttachToProjectViewCollectionChange();
		}

	}
}
