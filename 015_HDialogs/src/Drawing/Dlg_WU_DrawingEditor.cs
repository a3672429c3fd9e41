/*
 * Hosts an interactive drawing editor made of a graphics viewer, a ribbon of tools, a property
 * grid filtered by a type combo, a data-type picker and a coordinate status bar. Callers must call
 * SetPresenter before BindToModel, because BindToModel registers the edit-object plugin created in
 * SetPresenter and reads the controller's snap display flags. BindToModel clears the viewer's
 * PluginManager, registers every plugin, saves that enabled set as the baseline that
 * RestorePluginsEnabled returns to, and subscribes to scene events. Plugins report activation
 * through OnActiveStateChanged; handlers then disable the other plugins and mirror the state onto
 * a ribbon button. Popups and the context menu are watched by 200 ms timers that close them when
 * the pointer leaves or another process owns the foreground window.
 */
using DevComponents.DotNetBar;
using HDialogs.CommonControls;
using HDialogs.Hatch;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using HDialogs.Utils;
using ScenePlugins;
using HDialogsDataModels;
using HDialogsControllers;
using System.Threading.Tasks;
using Kernel.dotnet;
using HDrawingGeneratorContainer;
using HDialogs.Properties;
using System.Runtime.InteropServices;
using HDialogs.AluminiumSheet;
using Presentation.Winforms.CadModule;

namespace HDialogs.Drawing
{
    public partial class Dlg_WU_DrawingEditor : UserControl, IRibbonTab, IMessageFilter
    {
        /// <summary>
        /// Set by SetPresenter; nearly every handler calls through it, so none of them may run
        /// before a controller is supplied.
        /// </summary>
        private IHN_DrawingController _controller;
        /// <summary>
        /// Set only through SetModel from BindToModel; LoadTextures and the layer handlers read the
        /// scene from it.
        /// </summary>
        private IHN_DrawingModel _model;
        /// <summary>
        /// Previous key seen by ProcessCmdKey, which lets M followed by V or H act as a two-key
        /// mirror command; a scene click resets it to Keys.None.
        /// </summary>
        private Keys lastKey;
        /// <summary>
        /// Capabilities of the current selection, written by SelectionWasChanged and read each time
        /// the context menu opens to show or hide the matching items.
        /// </summary>
        private bool _canRemove, _canGroup, _canDisolveGroup, _canRotate, _canMirror, _canMirrorVertically, _canMirrorHorizontally;
        /// <summary>
        /// Set by the context-menu and shortcut insert paths so the ribbon insert handlers keep the
        /// current mouse position instead of resetting it to the origin; each insert handler clears
        /// it again.
        /// </summary>
        private bool _mnuInsertItem = false;
        /// <summary>
        /// Context menu items are created once in InitializeContextMenu, translated in Translate,
        /// and placed into a new popup menu on every BindToModel call.
        /// </summary>
        private ToolStripMenuItem mnuZoomWindow;
        private ToolStripMenuItem mnuZoomAll;
        private ToolStripMenuItem mnuInsertDXF;
        private ToolStripMenuItem mnuInsertText;
        private ToolStripMenuItem mnuInsertImage;
        private ToolStripMenuItem mnuRotateObject;
        private ToolStripMenuItem mnuMirrorObject;
        private ToolStripMenuItem mnuMirrorVerticallyObject;
        private ToolStripMenuItem mnuMirrorHorizontallyObject;
        private ToolStripMenuItem mnuInsertSnapPnt;
        private ToolStripMenuItem mnuInsertVerticalSnapLines;
        private ToolStripMenuItem mnuInsertHorizontalSnapLines;
        private ToolStripMenuItem mnuDeleteSnapObjects;
        private ToolStripMenuItem mnuDeleteObject;
        private ToolStripMenuItem mnuAddSnapToObject;
        private ToolStripMenuItem mnuRemoveSnap;
        private ToolStripMenuItem mnuCreateSnapPointsFromGroup;
        private ToolStripMenuItem mnuCreateDrawingFromGroup;
        /// <summary>
        /// Shared by the context-menu watcher and the snap-tools popup watcher; each opening
        /// creates a new timer and stores it here, so Stop acts on the latest one.
        /// </summary>
        private static System.Timers.Timer _timer;
        /// <summary>
        /// Saves and restores the splitter position between the side panel and the viewer; it
        /// receives ZoomAll as a callback.
        /// </summary>
        private SpliterDistanceManager _spliterDistanceManager;
        /// <summary>
        /// The toggle-style tool last started by a ribbon click (snap lines and points, fillet,
        /// aluminium sheet, distance); starting another tool or clicking the same one again
        /// deactivates it.
        /// </summary>
        private ScenePlugin _pluginToDeactivate = null;
        /// <summary>
        /// Plugin instances are created once in InitializePlugins and re-registered with the viewer
        /// on every BindToModel call.
        /// </summary>
        private HatchPluginManaged _hatchPlugin;
        private EditSketchPlugin _sketchPlugin;
        private DistancePlugin _distancePlugin;
        private CreateCustomSnapPointPlugin _createCustomSnapPointPlugin;
        private MoveWithSnapPointsPlugin _moveWithSnapPointsPlugin;
        private EditObjectPlugin _editObjectPlugin;
        private DrawLinePlugin _drawLinePlugin;
        private DrawRectanglePlugin _drawRectanglePlugin;
        private DrawCirclePlugin _drawCirclePlugin;
        private DrawPolylinePlugin _drawPolylinePlugin;
        private CreateSnapPointsPlugin _createSnapPointsPlugin;
        private ModificatorPlugin _modificatorPlugin;
        private SelectionPlugin _selectionPlugin;
        private SnapPlugin _snapPlugin;
        private SnapLineAndPointPlugin _snapLineAndPointPlugin;
        /// <summary>
        /// Button that shows the state of the snap line and point plugin; set by the click handler
        /// that last chose its mode, and null until one has.
        /// </summary>
        private ButtonItem _snapLineAndPointButton;
        private FilletPlugin _filletPlugin;
        private DrawAluminiumSheetPlugin _aluminiumSheetPlugin;
        /// <summary>
        /// True while this control changes plugin enablement itself; ButtonCheckChange then returns
        /// false, so state-change handlers fired during that work do not repeat it.
        /// </summary>
        private bool _pluginsDuringUpdate;
        /// <summary>
        /// Last pointer position in scene coordinates, updated on every mouse move; Ctrl+V pastes
        /// there and GetCurrentMouseOnScene reports it.
        /// </summary>
        private PointF _currentMouseScenePosition = new PointF(0, 0);
        /// <summary>
        /// Full property list from the last SetProperty call; RefreshPropertyGrid shows only the
        /// entries whose name matches the combo selection.
        /// </summary>
        private List<HN_Property> _allProperties = new List<HN_Property>();
        /// <summary>
        /// Last paste task started; while it is running, further copy and paste work is queued with
        /// SetActionOnFinish instead of starting in parallel.
        /// </summary>
        private Utils.CopyPasteTask _copyPasteTask = null;
        /// <summary>
        /// Raised by SelectionWasChanged and cleared when a copy runs, so repeated copy commands on
        /// an unchanged selection do nothing.
        /// </summary>
        private bool _taskSelectionChanged = false;

        /// <summary>
        /// Win32 call used by ApplicationIsActivated to find which window currently has the
        /// foreground.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        static extern IntPtr GetForegroundWindow();
        /// <summary>
        /// Win32 call that returns the id of the process owning a window; ApplicationIsActivated
        /// compares that id with the current process.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);
        /// <summary>
        /// Tracks whether Ctrl is held, from the raw key messages seen by PreFilterMessage.
        /// </summary>
        private bool ctrlDown = false;

        /// <summary>
        /// Subscribed to the controller's event in SetPresenter; stores the flags for
        /// TabMenu_Opened and re-arms copying for the new selection.
        /// </summary>
        public void SelectionWasChanged(bool canRemove, bool canGroup, bool canDisolveGroup, bool canRotate, bool canMirror, bool canMirrorVertically, bool canMirrorHorizontally)
        {
            _canRemove = canRemove;
            _canGroup = canGroup;
            _canDisolveGroup = canDisolveGroup;
            _canRotate = canRotate;
            _canMirror = canMirror;
            _canMirrorVertically = canMirrorVertically;
            _canMirrorHorizontally = canMirrorHorizontally;
            _taskSelectionChanged = true;
        }

        /// <summary>
        /// Pushes the model scene's textures to the viewer; called after undo, redo, image insert
        /// and drop, and it needs SetModel to have run.
        /// </summary>
        public void LoadTextures()
        {
            gvGraphics.LoadTextures(_model.GetScene());
        }

        /// <summary>
        /// Wires this view to a controller and builds the controller-dependent parts, the type
        /// picker binding and the edit-object plugin.
        /// </summary>
        public void SetPresenter(IHN_DrawingController controller)
        {
            // Handlers are removed from a previous controller first, so a second call does not
            // leave the old controller driving this view.
            if (_controller != null)
            {
                _controller.SetPropertyView -= new Dlg_WU_DrawingEditor_SetProperty(SetProperty);
                _controller.SelectionWasChanged -= new Dlg_WU_DrawingEditor_SelectionWasChanged(SelectionWasChanged);
            }
            _controller = controller;
            _controller.SetPropertyView += new Dlg_WU_DrawingEditor_SetProperty(SetProperty);
            _controller.SelectionWasChanged += new Dlg_WU_DrawingEditor_SelectionWasChanged(SelectionWasChanged);
            // The designer's picker control is wrapped in an implementation object, given the
            // picker controller and bound to its drawing-types model before the controller is told
            // to set up the picker view.
            Dlg_WU_DrawingTypePicker_Impl typePicker = new Dlg_WU_DrawingTypePicker_Impl(drawingTypePicker);
            typePicker.SetController(_controller.GetDrawingPickerController());
            typePicker.BindToModel(_controller.GetDrawingPickerController().GetDrawingTypesModel());
            _controller.SetDrawingTypePickerView();
            // Created here rather than in InitializePlugins because it needs the controller;
            // BindToModel registers it, so this call has to come first.
            _editObjectPlugin = new EditObjectPlugin(_controller, true);
            _editObjectPlugin.OnActiveStateChanged += _editObjectPlugin_OnActiveStateChanged;
        }

        public void SetModel(IHN_DrawingModel model)
        {
            _model = model;
        }

        /// <summary>
        /// Order matters: controls must exist before events attach, the context menu items must
        /// exist before Translate sets their text, and the capability flags start false so no
        /// object actions show until the controller reports a selection.
        /// </summary>
        public Dlg_WU_DrawingEditor()
        {
            InitializeComponent();


            // Mouse moves in the viewer update the status bar and the stored scene position used
            // for pasting.
            gvGraphics.onMouseMoveChanged += new HGraphicsViewer.MouseMoveHandler(hGraphicsViewerControl_onMouseMoveChanged);
            // Registers the control as an application-wide message filter, so PreFilterMessage
            // sees every message of this thread's loop.
            Application.AddMessageFilter(this);
            InitializeContextMenu();

            _canRemove = false;
            _canGroup = false;
            _canDisolveGroup = false;
            _canRotate = false;
            _canMirror = false;
            _canMirrorHorizontally = false;
            _canMirrorVertically = false;

            // The string is the settings key under which splitter positions are stored; ZoomAll is
            // passed so the viewer can refit after a layout change.
            _spliterDistanceManager = new SpliterDistanceManager(splitContainer1, "Dlg_WU_DrawingEditor", ZoomAll);
            _spliterDistanceManager.RestoreSettingsOnLayoutShow = true;

            InitializePlugins();
            Translate();
        }

        /// <summary>
        /// Creates every plugin except the edit-object one; the constructor flag is true only for
        /// the selection, snap and sketch plugins.
        /// </summary>
        private void InitializePlugins()
        {
            _modificatorPlugin = new ModificatorPlugin(false);
            _selectionPlugin = new SelectionPlugin(true);
            _snapPlugin = new SnapPlugin(true);
            _hatchPlugin = new HatchPluginManaged(false);
            _sketchPlugin = new EditSketchPlugin(true);
            _distancePlugin = new DistancePlugin(false);
            _createCustomSnapPointPlugin = new CreateCustomSnapPointPlugin(false);
            _drawLinePlugin = new DrawLinePlugin(false);
            _drawRectanglePlugin = new DrawRectanglePlugin(false);
            _drawCirclePlugin = new DrawCirclePlugin(false);
            _drawPolylinePlugin = new DrawPolylinePlugin(false);
            _createSnapPointsPlugin = new CreateSnapPointsPlugin(false);
            _moveWithSnapPointsPlugin = new MoveWithSnapPointsPlugin(false);
            _snapLineAndPointPlugin = new SnapLineAndPointPlugin(false);
            _filletPlugin = new FilletPlugin(false);
            _aluminiumSheetPlugin = new DrawAluminiumSheetPlugin(false);

            // Each tool plugin's state change goes to OnPluginActiveStateChanged together with the
            // ribbon button that should mirror it.
            _drawCirclePlugin.OnActiveStateChanged += (state, sender) =>
            {
                OnPluginActiveStateChanged(state, sender, biDrawCircle);
            };
            _drawRectanglePlugin.OnActiveStateChanged += (state, sender) =>
            {
                OnPluginActiveStateChanged(state, sender, biDrawRectangle);
            };
            _drawLinePlugin.OnActiveStateChanged += (state, sender) =>
            {
                OnPluginActiveStateChanged(state, sender, biDrawLine);
            };
            _distancePlugin.OnActiveStateChanged += (state, sender) =>
            {
                OnPluginActiveStateChanged(state, sender, normalToolStripMenuItem);
            };
            // The snap line and point plugin is bound to the button of the mode last chosen, which
            // the click handlers that set its mode record.
            _snapLineAndPointPlugin.OnActiveStateChanged += (state, sender) =>
            {
                // While no mode button has been chosen this passes null, and
                // OnPluginActiveStateChanged then only handles plugin enablement.
                OnPluginActiveStateChanged(state, sender, _snapLineAndPointButton);
            };
            _drawPolylinePlugin.OnActiveStateChanged += (state, sender) =>
            {
                OnPluginActiveStateChanged(state, sender, biDrawPolyline);
            };
            _hatchPlugin.OnActiveStateChanged += (state, sender) =>
            {
                OnPluginActiveStateChanged(state, sender, biHatchMode);
            };
            _filletPlugin.OnActiveStateChanged += (state, sender) =>
            {
                OnPluginActiveStateChanged(state, sender, biFillet);
            };
            _aluminiumSheetPlugin.OnActiveStateChanged += (state, sender) =>
            {
                OnPluginActiveStateChanged(state, sender, biAluminiumSheet);
            };
            _moveWithSnapPointsPlugin.OnActiveStateChanged += (state, sender) =>
            {
                OnPluginActiveStateChanged(state, sender, biSnapMode);
            };
            // The selection plugin has its own handlers: activating it restores the baseline
            // plugin set, and a new selection refreshes the menu and property grid.
            _selectionPlugin.OnActiveStateChanged += _selectionPlugin_OnActiveStateChanged;
            _selectionPlugin.OnSelected += _selectionPlugin_OnSelected;
            // The hatch gallery is filled once from the global hatch list; later additions arrive
            // through InsertHatchToGallery or the load-hatch button.
            AddHatchesToGallery(HN_GlobalTool.GetInstance().CreateListOfHatches());
        }

        /// <summary>
        /// When selection becomes active, the enabled set saved in BindToModel is restored, which
        /// ends any tool that had disabled the others; the Selection Mode button follows the state
        /// either way.
        /// </summary>
        private void _selectionPlugin_OnActiveStateChanged(bool active, ScenePlugin sender)
        {
           if (active)
            {
                gvGraphics.PluginManager.RestorePluginsEnabled();
            }
            biSelectionMode.Checked = active;
        }

        /// <summary>
        /// A new selection can change which menu entries apply and which properties exist, so both
        /// are reloaded from the controller.
        /// </summary>
        private void _selectionPlugin_OnSelected(object sender, EventArgs e)
        {
            _controller.UpdatePopupMenuItemsVisibility();
            SetProperty(_controller.GetProperty());
        }

        /// <summary>
        /// Shared state-change handler for tool plugins: activation disables every other plugin and
        /// then reasserts the sender as active; deactivation changes no enablement here.
        /// </summary>
        private void OnPluginActiveStateChanged(bool active, ScenePlugin sender, ButtonItem button)
        {
            if (active)
            {
                gvGraphics.PluginManager.DisableAllPluginsExcept(sender);
                sender.SetActive(true);
            }
            // A null button occurs for the snap line and point plugin before any of its modes was
            // chosen.
            if (button == null) return;
            // Plugin events may arrive off the UI thread, so the check state is written through
            // Invoke when needed; the write is skipped when the button already matches.
            if (button.InvokeRequired)
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    if (button.Checked != active)
                        button.Checked = active;
                }));
            }
            else
            {
                if (button.Checked != active)
                    button.Checked = active;
            }
        }

        /// <summary>
        /// Public entry for adding one hatch to the ribbon gallery from outside this control.
        /// </summary>
        public void InsertHatchToGallery(HN_HatchItem hatchItem)
        {
            biHatchMode.AddHatchToGallery(hatchItem);
        }

        private void AddHatchesToGallery(List<HN_HatchItem> hatches)
        {
            biHatchMode.AddHatchesToGallery(hatches);
        }

        /// <summary>
        /// Shows the description of the hatch stored in the clicked button's Tag; the Tag must hold
        /// an HN_HatchItem or the cast throws.
        /// </summary>
        void ButtonItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(((HN_HatchItem)(sender as ButtonItem).Tag).GetDescription().ToString());
        }

        /// <summary>
        /// Raised by the scene; the text goes to the bold status label at the end of the status
        /// strip.
        /// </summary>
        private void OnStatusMessageChange(string message)
        {
            tsslMessage.Text = message;
        }

        /// <summary>
        /// The message text is ignored; any plugin status change makes the controller deactivate
        /// its tools.
        /// </summary>
        private void OnPluginStatusChange(string message)
        {
            _controller.DeactivateTools();
        }

        /// <summary>
        /// Binds a model's scene to the viewer, registers the plugins and builds the context menu;
        /// a null model instead clears the property grid, detaches the scene and saves splitter
        /// settings.
        /// </summary>
        public void BindToModel(IHN_DrawingModel model)
        {
            if (model == null)
            {
                SetProperty(null);
                gvGraphics.SetScene(null);
                _spliterDistanceManager.SaveWindowSettings();
                return;
            }
            gvGraphics.SetScene(model.GetScene());
            // Clearing first removes plugins registered by an earlier binding before the set is
            // registered again.
            gvGraphics.PluginManager.Clear();
            gvGraphics.PluginManager.Add(_sketchPlugin);
            gvGraphics.PluginManager.Add(_selectionPlugin);
            gvGraphics.PluginManager.Add(_hatchPlugin);
            gvGraphics.PluginManager.Add(_distancePlugin);
            gvGraphics.PluginManager.Add(_createCustomSnapPointPlugin);
            gvGraphics.PluginManager.Add(_moveWithSnapPointsPlugin);
            gvGraphics.PluginManager.Add(_editObjectPlugin);
            gvGraphics.PluginManager.Add(_drawLinePlugin);
            gvGraphics.PluginManager.Add(_drawRectanglePlugin);
            gvGraphics.PluginManager.Add(_drawCirclePlugin);
            gvGraphics.PluginManager.Add(_drawPolylinePlugin);
            gvGraphics.PluginManager.Add(_modificatorPlugin);
            gvGraphics.PluginManager.Add(_createSnapPointsPlugin);
            gvGraphics.PluginManager.Add(_snapPlugin);
            gvGraphics.PluginManager.Add(_snapLineAndPointPlugin);
            gvGraphics.PluginManager.Add(_hatchPlugin);
            gvGraphics.PluginManager.Add(_filletPlugin);
            gvGraphics.PluginManager.Add(_aluminiumSheetPlugin);
            // Records the enabled state right after registration; every RestorePluginsEnabled call
            // in this class returns to this baseline.
            gvGraphics.PluginManager.SavePluginsEnabled();
            biLayer.BindData(model.GetScene());
            SetModel(model);
            // Scene callbacks route clicks, mouse-up, right clicks and status messages back into
            // this control.
            model.GetScene().OnMouseClickAction += new Action(OnMouseSceneClick);
            model.GetScene().OnMouseButtonUpAction += new Action(OnMouseButtonUp);
            model.GetScene().OnRightClickAction += new Action(OnRightSceneClick);
            model.GetScene().OnStatusMessageChange += new Action<string> (OnStatusMessageChange);
            model.GetScene().OnPluginStatusChange += new Action<string>(OnPluginStatusChange);
            
            // A new popup menu is built on every binding from the same item instances created in
            // InitializeContextMenu.
            ContextMenuStrip popupMenu = new ContextMenuStrip();
            popupMenu.DropShadowEnabled = false;
            popupMenu.Items.AddRange(new ToolStripItem[] { mnuZoomWindow, mnuZoomAll ,mnuInsertDXF, 
                mnuInsertText, mnuInsertImage,
                mnuRotateObject, mnuMirrorObject, mnuMirrorVerticallyObject, mnuMirrorHorizontallyObject, mnuInsertSnapPnt, mnuInsertVerticalSnapLines, 
                mnuInsertHorizontalSnapLines, mnuDeleteSnapObjects, mnuDeleteObject, mnuAddSnapToObject, mnuRemoveSnap,
                mnuCreateSnapPointsFromGroup, mnuCreateDrawingFromGroup});

            // The snap display toggles are initialised from the controller; if a value changes,
            // their CheckedChanged handlers run and pass it back to the controller.
            biShowLines.Checked = _controller.GetSnappingObjectShowLine();
            biShowPoints.Checked = _controller.GetSnappingObjectShowPoints();
            popupMenu.AutoClose = true;
            gvGraphics.ContextMenuStrip = popupMenu;
            // Opened starts the pointer watcher and Closed stops it.
            popupMenu.Opened += new EventHandler(TabMenu_Opened);
            popupMenu.Closed += new ToolStripDropDownClosedEventHandler(TabMenu_Closed);
        }

        /// <summary>
        /// Rebuilds the dynamic part of the context menu each time it opens and sets visibility and
        /// check marks of the fixed items from current state.
        /// </summary>
        private void TabMenu_Opened(object sender, EventArgs e)
        {
            _controller.UpdatePopupMenuItemsVisibility();
            ContextMenuStrip menu = (ContextMenuStrip)sender;
            List<IMenuItem> items = gvGraphics.PluginManager.GetMenuItems();

            // Items added by plugins carry a non-null Tag, while the fixed items have none, so
            // only the previous opening's dynamic items are removed; walking backwards keeps
            // indices valid, e.g. removing index 19 before 18.
            for (int i = menu.Items.Count - 1; i >= 0; --i)
            {
                if (menu.Items[i].Tag != null)
                {
                    menu.Items.RemoveAt(i);
                }
            }
            if (items != null)
            {
                foreach (IMenuItem menuItem in items)
                {
                    // Each plugin item is translated from its own dictionary and code, with its
                    // message as fallback, and tagged so the next opening removes it.
                    ToolStripMenuItem item = new ToolStripMenuItem
                    {
                        Text = Presentation.Winforms.Translation.Translation.amadeusTranslationInterface.TranslateMessage(menuItem.TranslationDictionary, menuItem.TranslationCode, menuItem.Message),
                        ImageScaling = ToolStripItemImageScaling.None,
                        Tag = "Ext"
                    };
                    // Only the CreateGroup and DissolveGroup icon names map to images; any other
                    // name leaves the item without one.
                    switch (menuItem.Icon)
                    {
                        case "CreateGroup":
                            item.Image = Resources.GroupObjects;
                            break;
                        case "DissolveGroup":
                            item.Image = Resources.Ungroup;
                            break;
                    }
                    // The lambda captures the plugin's menu item, so clicking runs that plugin's
                    // action directly.
                    item.Click += (object s, EventArgs ev) =>
                    {
                        menuItem.Action();
                    };
                    menu.Items.Add(item);
                }
            }
            // Visibility comes from the flags last reported through SelectionWasChanged.
            mnuDeleteObject.Visible = _canRemove;
            mnuRotateObject.Visible = _canRotate;
            mnuMirrorObject.Visible = _canMirror;
            mnuMirrorVerticallyObject.Visible = _canMirrorVertically;
            mnuMirrorHorizontallyObject.Visible = _canMirrorHorizontally;
            if (_moveWithSnapPointsPlugin != null)
            {
                mnuRemoveSnap.Visible = _moveWithSnapPointsPlugin.CanRemoveSnapPoint();
            }
            else
            {
                mnuRemoveSnap.Visible = false;
            }
            
            // Creating a custom snap point is offered only while the controller is in snap mode.
            mnuAddSnapToObject.Visible = _controller.SnapModeActive();
            // Menu check marks copy the ribbon snap-tool buttons, so the menu shows which snap
            // tool is running.
            mnuInsertSnapPnt.Checked = biInsertPoint.Checked;
            mnuInsertVerticalSnapLines.Checked = biInsertSnapVertical.Checked;
            mnuInsertHorizontalSnapLines.Checked = biInsertSnapHorizontal.Checked;
            mnuDeleteSnapObjects.Checked = biRemoveSnap.Checked;

            // A new 200 ms timer is made per opening; its Elapsed event runs on a pool thread, so
            // CStripMenuUpdate must marshal to the UI thread.
            _timer = new System.Timers.Timer(200);
            _timer.Elapsed += new ElapsedEventHandler(CStripMenuUpdate);
            _timer.Start();
        }

        private void TabMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            _timer.Stop();
        }
 
        /// <summary>
        /// Replaces each caption with its translation from the CADMODULE section, passing the
        /// current text as fallback; menu items and ribbon buttons with the same meaning share a
        /// code, such as 23 for Zoom all.
        /// </summary>
        private void Translate()
        {
            string section = "CADMODULE";
            Presentation.Winforms.Translation.Translation amadeusTI = Presentation.Winforms.Translation.Translation.amadeusTranslationInterface;
            amadeusTI.Begin(section);
            mnuZoomWindow.Text = amadeusTI.TranslateMessage(section, 25, mnuZoomWindow.Text);
            mnuZoomAll.Text = amadeusTI.TranslateMessage(section, 23, mnuZoomAll.Text);
            mnuInsertDXF.Text = amadeusTI.TranslateMessage(section, 10, mnuInsertDXF.Text);
            mnuInsertText.Text = amadeusTI.TranslateMessage(section, 11, mnuInsertText.Text);
            mnuInsertImage.Text = amadeusTI.TranslateMessage(section, 9, mnuInsertImage.Text);
            mnuRotateObject.Text = amadeusTI.TranslateMessage(section, 45, mnuRotateObject.Text);
            mnuMirrorObject.Text = amadeusTI.TranslateMessage(section, 46, mnuMirrorObject.Text);
            mnuMirrorVerticallyObject.Text = amadeusTI.TranslateMessage(section, 117, mnuMirrorVerticallyObject.Text);
            mnuMirrorHorizontallyObject.Text = amadeusTI.TranslateMessage(section, 118, mnuMirrorHorizontallyObject.Text);
            mnuInsertSnapPnt.Text = amadeusTI.TranslateMessage(section, 18, mnuInsertSnapPnt.Text);
            mnuInsertVerticalSnapLines.Text = amadeusTI.TranslateMessage(section, 17, mnuInsertVerticalSnapLines.Text);
            mnuInsertHorizontalSnapLines.Text = amadeusTI.TranslateMessage(section, 16, mnuInsertHorizontalSnapLines.Text);
            mnuDeleteSnapObjects.Text = amadeusTI.TranslateMessage(section, 19, mnuDeleteSnapObjects.Text);
            mnuDeleteObject.Text = amadeusTI.TranslateMessage(section, 2, mnuDeleteObject.Text);
            biUndo.Text = amadeusTI.TranslateMessage(section, 0, biUndo.Text);
            biRedo.Text = amadeusTI.TranslateMessage(section, 1, biRedo.Text);
            biCopy.Text = amadeusTI.TranslateMessage(section, 3, biCopy.Text);
            biCut.Text = amadeusTI.TranslateMessage(section, 5, biCut.Text);
            biPaste.Text = amadeusTI.TranslateMessage(section, 4, biPaste.Text);
            biInsertImage.Text = amadeusTI.TranslateMessage(section, 9, biInsertImage.Text);
            biInsertDxf.Text = amadeusTI.TranslateMessage(section, 10, biInsertDxf.Text);
            biInsertText.Text = amadeusTI.TranslateMessage(section, 11, biInsertText.Text);
            biRemove.Text = amadeusTI.TranslateMessage(section, 2, biRemove.Text);
            biInsertPoint.Text = amadeusTI.TranslateMessage(section, 18, biInsertPoint.Text);
            biExportDxf.Text = amadeusTI.TranslateMessage(section, 15, biExportDxf.Text);
            biInsertSnapVertical.Text = amadeusTI.TranslateMessage(section, 17, biInsertSnapVertical.Text);
            biInsertSnapHorizontal.Text = amadeusTI.TranslateMessage(section, 16, biInsertSnapHorizontal.Text);
            biContructionLines.Text = amadeusTI.TranslateMessage(section, 20, biContructionLines.Text);
            biZoomAll.Text = amadeusTI.TranslateMessage(section, 23, biZoomAll.Text);
            biZoomIn.Text = amadeusTI.TranslateMessage(section, 47, biZoomIn.Text);
            biZoomOut.Text = amadeusTI.TranslateMessage(section, 48, biZoomOut.Text);
            rbActions.Text = amadeusTI.TranslateMessage(section, 36, rbActions.Text);
            rbInsert.Text = amadeusTI.TranslateMessage(section, 37, rbInsert.Text);
            rbOutput.Text = amadeusTI.TranslateMessage(section, 38, rbOutput.Text);
            rbZoom.Text = amadeusTI.TranslateMessage(section, 40, rbZoom.Text);
            rbModes.Text = amadeusTI.TranslateMessage(section, 41, rbModes.Text);
            rbDraw.Text = amadeusTI.TranslateMessage(section, 42, rbDraw.Text);
            biPrint.Text = amadeusTI.TranslateMessage(section, 12, biPrint.Text);
            biDwgParamters.Text = amadeusTI.TranslateMessage(section, 13, biDwgParamters.Text);
            biExportDwg.Text = amadeusTI.TranslateMessage(section, 14, biExportDwg.Text);
            biRemoveSnap.Text = amadeusTI.TranslateMessage(section, 19, biRemoveSnap.Text);
            biSnapMode.Text = amadeusTI.TranslateMessage(section, 26, biSnapMode.Text);
            normalToolStripMenuItem.Text = amadeusTI.TranslateMessage(section, 28, normalToolStripMenuItem.Text);
            biDrawLine.Text = amadeusTI.TranslateMessage(section, 33, biDrawLine.Text);
            biDrawRectangle.Text = amadeusTI.TranslateMessage(section, 34, biDrawRectangle.Text);
            biDrawCircle.Text = amadeusTI.TranslateMessage(section, 35, biDrawCircle.Text);
            biDrawPolyline.Text = amadeusTI.TranslateMessage(section, 128, biDrawPolyline.Text);
            biSelectionMode.Text = amadeusTI.TranslateMessage(section, 32, biSelectionMode.Text);
            biZoomWindow.Text = amadeusTI.TranslateMessage(section, 25, biZoomWindow.Text);
            biShowLines.Text = amadeusTI.TranslateMessage(section, 21, biShowLines.Text);
            biShowPoints.Text = amadeusTI.TranslateMessage(section, 22, biShowPoints.Text);
            biLayer.Text = amadeusTI.TranslateMessage(section, 129, biLayer.Text);
            biHatchMode.Text = amadeusTI.TranslateMessage(section, 130, biHatchMode.Text);
            biFillet.Text = amadeusTI.TranslateMessage(section, 131, biFillet.Text);
            tpDataTypes.Text = amadeusTI.TranslateMessage(section, 79, tpDataTypes.Text);
            tpProperties.Text = amadeusTI.TranslateMessage(section, 80, tpProperties.Text);
            mnuAddSnapToObject.Text = amadeusTI.TranslateMessage(section, 114, mnuAddSnapToObject.Text);
            mnuRemoveSnap.Text = amadeusTI.TranslateMessage(section, 115, mnuRemoveSnap.Text);
            biCoordinateSystem.Text = amadeusTI.TranslateMessage(section, 116, biCoordinateSystem.Text);
            rtiDrawing.Text = amadeusTI.TranslateMessage(section, 119, rtiDrawing.Text);
            biSnapTools.Text = amadeusTI.TranslateMessage(section, 122, biSnapTools.Text);
            biAluminiumSheet.Text = amadeusTI.TranslateMessage(section, 135, biAluminiumSheet.Text);

            amadeusTI.End();
        }

        private void GraphicsForm_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Timer callback that closes the context menu once the pointer has moved away. It first
        /// tests the pointer in menu coordinates against a 10 px margin and the viewer's size; e.g.
        /// with a viewer 1136 px wide, a pointer at menu x = 1130 gives 1140 &gt; 1136 and counts
        /// as outside. It then hides the menu if another process has the foreground, or if the
        /// pointer is outside the viewer itself.
        /// </summary>
        private void CStripMenuUpdate(object sender, ElapsedEventArgs e)
        {
            // Without a handle Invoke cannot run, so the check is skipped for that tick.
            if (gvGraphics.IsHandleCreated)
            { 
                gvGraphics.Invoke(new MethodInvoker(() =>
                {
                    Point point = gvGraphics.ContextMenuStrip.PointToClient(Cursor.Position);
                    if (point.X < -10 || point.Y < -10 || point.X + 10 > gvGraphics.Width || point.Y + 10 > gvGraphics.Height)
                    {
                        //other applications has mouse input focus
                        if (!ApplicationIsActivated())
                        {
                            gvGraphics.ContextMenuStrip.Hide();
                            return;
                        }

                        point = gvGraphics.PointToClient(Cursor.Position);
                        if ((point.X < 0) || (point.Y < 0) || (point.X > gvGraphics.Width) || (point.Y > gvGraphics.Height))
                        {
                            gvGraphics.ContextMenuStrip.Hide();
                        }
                    }
                }));

            }
        }

        /// <summary>
        /// Returns true only when the foreground window belongs to the current process; with no
        /// foreground window at all it returns false.
        /// </summary>
        public static bool ApplicationIsActivated()
        {
            var activatedHandle = GetForegroundWindow();
            if (activatedHandle == IntPtr.Zero)
            {
                return false;       // No window is currently activated
            }

            var procId = Process.GetCurrentProcess().Id;
            GetWindowThreadProcessId(activatedHandle, out int activeProcId);

            return activeProcId == procId;
        }

        /// <summary>
        /// Copies the selection once per selection change; if a paste task is still running, the
        /// copy is queued to run when it finishes.
        /// </summary>
        private void CopySelectedObject()
        {
            if (!_taskSelectionChanged) return;
            if (_copyPasteTask != null && _copyPasteTask.Status == TaskStatus.Running)
            {
                _copyPasteTask.SetActionOnFinish(() =>
                {
                    CopySelectedObjectAction();
                },this);
            }
            else
            {
                CopySelectedObjectAction();
            }
        }

        
        /// <summary>
        /// Clears the clipboard, clears the selection-changed flag and runs the controller's copy
        /// inside a modal progress dialog, handing it the clipboard insert action from
        /// CopyPasteTask.
        /// </summary>
        private void CopySelectedObjectAction()
        {
            System.Windows.Forms.Clipboard.Clear();
            _taskSelectionChanged = false;
            var copyingProgress = new Dlg_WF_CopyingProgress(() =>
            {
                _controller.CopySelectedObjects(this, CopyPasteTask.GetClipboardInsertAction());
            });
            copyingProgress.ShowDialog();
        }
        
        /// <summary>
        /// Deletes the distance plugin's dimensions, then lets the selection plugin delete its
        /// selection with the picker controller, then asks the controller to remove items, and
        /// finally reloads the property grid for what remains.
        /// </summary>
        private void RemoveSelectedObject()
        {
            _distancePlugin.DeleteDimensions();
            if (_selectionPlugin != null)
                _selectionPlugin.DeleteSelected(_controller.GetDrawingPickerController());
            _controller.CallRemoveItem();
            SetProperty(_controller.GetProperty());
        }
        
        /// <summary>
        /// Pastes at the given scene position, or with null when invoked from the ribbon. Clipboard
        /// data in the editor's own format is preferred; otherwise a DWG file name taken from the
        /// clipboard is pasted from file, and an empty name pastes nothing. A running paste task
        /// gets the work queued after it; otherwise a new task is started.
        /// </summary>
        private void PasteObjects(PointF? position)
        {
            if (_copyPasteTask != null && _copyPasteTask.Status == TaskStatus.Running)
            {
                _copyPasteTask.SetActionOnFinish(() =>
                {
                    if (System.Windows.Forms.Clipboard.ContainsData(HClipboard.HN_ClipboardDrawingItems.GetKey()))
                        _controller.PasteObjects(System.Windows.Forms.Clipboard.GetData(HClipboard.HN_ClipboardDrawingItems.GetKey()) as HClipboard.HN_ClipboardDrawingItems, position);
                    else
                    {
                        string dwgFileName = CadClipboardUtils.GetDwgFileNameFromCLipboard();
                        if (!string.IsNullOrEmpty(dwgFileName))
                        {
                            _controller.PasteFromFile(dwgFileName, position);
                        }
                    }
                    gvGraphics.RefreshScene();
                },this);
            }
            else
            {
                _copyPasteTask = new CopyPasteTask(() =>
                {
                    if (System.Windows.Forms.Clipboard.ContainsData(HClipboard.HN_ClipboardDrawingItems.GetKey()))
                        _controller.PasteObjects(System.Windows.Forms.Clipboard.GetData(HClipboard.HN_ClipboardDrawingItems.GetKey()) as HClipboard.HN_ClipboardDrawingItems, position);
                    else
                    {
                        string dwgFileName = CadClipboardUtils.GetDwgFileNameFromCLipboard();
                        if (!string.IsNullOrEmpty(dwgFileName))
                        {
                            _controller.PasteFromFile(dwgFileName, position);
                        }
                    }
                    gvGraphics.RefreshScene();
                },this);
                _copyPasteTask.Start();
            }
        }

        /// <summary>
        /// Keyboard shortcuts apply only while the viewer has focus and no active plugin is taking
        /// text input; in all other cases the key goes to base processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (gvGraphics.Focused)
            {
                if (gvGraphics.PluginManager == null || !gvGraphics.PluginManager.ActivePluginsUseTextInput)
                {
                    switch (keyData)
                    {
                        // These keys are claimed with no action: they skip base processing and
                        // just update lastKey.
                        case Keys.A:
                        case Keys.C:
                        case Keys.N:
                        case Keys.O:
                        case Keys.P:
                        case Keys.K | Keys.Shift:
                        case Keys.X | Keys.Control:
                            break;
                        // Delete goes through the same path as the ribbon Remove button.
                        case Keys.Delete:
                            biRemove_Click(null, null);
                            break;
                        // Ctrl+C is subject to the same once-per-selection rule as the Copy
                        // button.
                        case Keys.C | Keys.Control:
                            CopySelectedObject();
                            break;
                        // Ctrl+V pastes at the last pointer position, while the ribbon Paste
                        // passes null.
                        case Keys.V | Keys.Control:
                            PasteObjects(_currentMouseScenePosition);
                            break;
                        // Two-key sequence: M first mirrors the object, and a V pressed right
                        // after it also mirrors vertically; V after any other key does nothing.
                        case Keys.V:
                            if (lastKey == Keys.M)
                                _controller.MirrorVertically();
                            break;
                        case Keys.H:
                            if (lastKey == Keys.M)
                                _controller.MirrorHorizontally();
                            break;
                        // D, B and T go through the context-menu insert handlers, which set
                        // _mnuInsertItem so the stored pointer position is kept.
                        case Keys.D:
                            mnuInsertDxF_Click(null, null);
                            break;
                        case Keys.B:
                            mnuInsertBmp_Click(null, null);
                            break;
                        case Keys.T:
                            mnuInsertText_Click(null, null);
                            break;
                        // Bare X exports DWG, while Ctrl+X is among the keys claimed without
                        // action above.
                        case Keys.X:
                            _controller.ExportDWG();
                            break;
                        case Keys.P | Keys.Control:
                            _controller.Print();
                            break;
                        case Keys.R:
                            _controller.RotateObject();
                            break;
                        case Keys.M:
                            _controller.MirrorObject();
                            break;
                        case Keys.PageUp:
                        case Keys.F5:
                        case Keys.I | Keys.Control:
                            gvGraphics.ZoomIn();
                            break;
                        case Keys.PageDown:
                        case Keys.F6:
                        case Keys.O | Keys.Control:
                            gvGraphics.ZoomOut();
                            break;
                        case Keys.Home:
                        case Keys.F6 | Keys.Alt:
                            gvGraphics.ZoomAll();
                            break;
                        // Undo and redo are followed by a texture reload and a redraw, as with the
                        // ribbon buttons.
                        case Keys.Z | Keys.Control:
                            gvGraphics.Undo();
                            LoadTextures();
                            gvGraphics.RefreshScene();
                            break;
                        case Keys.Y | Keys.Control:
                            gvGraphics.Redo();
                            LoadTextures();
                            gvGraphics.RefreshScene();
                            break;
                        // Ctrl with an arrow pans the scene by 10 units per press; Ctrl+Left
                        // passes +10 on x and Ctrl+Right −10.
                        case Keys.Left | Keys.Control:
                            gvGraphics.MoveScene(10, 0);
                            gvGraphics.RefreshScene();
                            break;
                        case Keys.Right | Keys.Control:
                            gvGraphics.MoveScene(-10, 0);
                            gvGraphics.RefreshScene();
                            break;
                        case Keys.Up | Keys.Control:
                            gvGraphics.MoveScene(0, 10);
                            gvGraphics.RefreshScene();
                            break;
                        case Keys.Down | Keys.Control:
                            gvGraphics.MoveScene(0, -10);
                            gvGraphics.RefreshScene();
                            break;
                        // Unhandled keys are still recorded so a following V or H can check for M.
                        default:
                            lastKey = keyData;
                            return base.ProcessCmdKey(ref msg, keyData);

                    }
                    // Handled keys return false, so the message still continues through normal
                    // processing after the action.
                    lastKey = keyData;
                    return false;
                }
            }
            lastKey = keyData;
            return base.ProcessCmdKey(ref msg, keyData);
        }
        public bool PreFilterMessage(ref Message m)
        {
            // The key-down branch is skipped once ctrlDown is set, so auto-repeat while Ctrl is
            // held changes nothing.
            if (m.Msg == 0x0100 && !ctrlDown)
            {                                               //detect a contorl down
                if (m.WParam.ToInt32() == (int)Keys.ControlKey)
                {
                    ctrlDown = true;
                }
            }
            else if (m.Msg == 0x0101)
            {                                               //detect a contorl up
                if (m.WParam.ToInt32() == (int)Keys.ControlKey)
                {
                    ctrlDown = false;
                }            
            }
            // Returning false never consumes a message; the filter only observes.
            return false;// true to filter all further messages
        }

        /// <summary>
        /// Stores the scene position as floats and formats both coordinates with "#.00", e.g.
        /// 1234.567 shows as x=1234.57 and 0 shows as x=.00.
        /// </summary>
        private void hGraphicsViewerControl_onMouseMoveChanged(int x, int y, double xscene, double yscene)
        {
            _currentMouseScenePosition.X = (float)xscene;
            _currentMouseScenePosition.Y = (float)yscene;
            tssXCoord.Text = "x=" + xscene.ToString("#.00");
            tssYCoord.Text = "y=" + yscene.ToString("#.00");
        }

        /// <summary>
        /// Resets the key sequence so M then V cannot span a click, lets the controller react,
        /// focuses the viewer so ProcessCmdKey shortcuts work, and hides an open context menu.
        /// </summary>
        private void OnMouseSceneClick()
        {
            lastKey = Keys.None;
            _controller.MouseSceneClicked();
            gvGraphics.Focus();
            gvGraphics.ContextMenuStrip.Hide();
        }
        /// <summary>
        /// Opens the viewer's context menu, which raises Opened and rebuilds its items.
        /// </summary>
        private void OnRightSceneClick()
        {
            gvGraphics.ContextMenuStrip.Show();
        }

        /// <summary>
        /// Visibility is updated before the controller handles the button release.
        /// </summary>
        private void OnMouseButtonUp()
        {
            _controller.UpdatePopupMenuItemsVisibility();
            _controller.MouseButtonUp();   
        }

        /// <summary>
        /// Shows the control and returns true unconditionally.
        /// </summary>
        public bool OpenForm()
        {
            this.Show();
            return true;
        }

        /// <summary>
        /// Disposes the viewer whenever any child control is removed from this control.
        /// </summary>
        private void Dlg_WU_DrawingEditor_ControlRemoved(object sender, ControlEventArgs e)
        {
            gvGraphics.Dispose();
        }

        private void Dlg_WU_DrawingEditor_ClickedObject()
        {
        }
        /// <summary>
        /// Returns the pointer position in scene coordinates stored by the last mouse move or reset
        /// by a ribbon insert.
        /// </summary>
        public PointF GetCurrentMouseOnScene()
        {
            return _currentMouseScenePosition;
        }
        public void ZoomWindow()
        {
            gvGraphics.ZoomWindowMode();
        }
        public void ZoomAll()
        {
            gvGraphics.ZoomAll();
        }

        /// <summary>
        /// Same steps as biUndo_Click: undo, reload textures, redraw.
        /// </summary>
        private void btnUndo_Click(object sender, EventArgs e)
        {
            gvGraphics.Undo();
            LoadTextures();
            gvGraphics.RefreshScene();
        }

        /// <summary>
        /// Marks the insert as coming from the menu or a shortcut so the stored pointer position
        /// survives into biInsertDxf_Click.
        /// </summary>
        private void mnuInsertDxF_Click(object sender, EventArgs e)
        {
            _mnuInsertItem = true;
            biInsertDxf_Click(sender, e);
        }

        private void mnuInsertText_Click(object sender, EventArgs e)
        {
            _mnuInsertItem = true;
            biInsertText_Click(sender, e);
        }

        /// <summary>
        /// Shows, as one multi-object selection, every property whose name equals the selected
        /// combo entry; e.g. properties [Line, Line, Circle] with Line selected put both Line
        /// objects in the grid. Callers ensure SelectedIndex is not negative.
        /// </summary>
        private void RefreshPropertyGrid()
        {
            string txt = (string)selectedTypes.Items[selectedTypes.SelectedIndex];
            List<HN_Property> dss = new List<HN_Property>();
            foreach (HN_Property HNProp in _allProperties)
            {
                if (HNProp.GetPropertyName() == txt) dss.Add(HNProp);
            }
            propertyGrid.SelectedObjects = dss.ToArray();
            HDialogs.Utils.PropertyGridHelper.AutoSizeSplitter(propertyGrid);
        }

        /// <summary>
        /// A cleared combo selection empties the grid instead of indexing with −1.
        /// </summary>
        private void selectedTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (selectedTypes.SelectedIndex < 0) propertyGrid.SelectedObject = null;
            else RefreshPropertyGrid();
        }

        /// <summary>
        /// Loads a new property list. It unsubscribes from the objects currently in the grid, adds
        /// names not yet in the combo, subscribes to every property, removes names no longer
        /// present and then selects the last name. E.g. combo [Line, Text] with new properties
        /// [Line, Circle] becomes [Line, Circle] with Circle selected. A null list clears
        /// everything.
        /// </summary>
        public void SetProperty(List<HN_Property> properties)
        {
            foreach (HN_Property p in propertyGrid.SelectedObjects)
            {
               p.PropertyChanged -= new PropertyChangedEventHandler(Property_PropertyChanged);
            }
                
            if (properties == null)
            {
                _allProperties.Clear();
                propertyGrid.SelectedObject = null;
                selectedTypes.Items.Clear();
                return;
            }

            _allProperties = properties;
            foreach (HN_Property HNProp in properties)
            {
                if (!selectedTypes.Items.Contains(HNProp.GetPropertyName()))
                {
                    selectedTypes.Items.Add(HNProp.GetPropertyName());
                }

                HNProp.PropertyChanged += new PropertyChangedEventHandler(Property_PropertyChanged);
            }
            List<string> comboBoxItemsToRemove = new List<string>();
            foreach (string item in selectedTypes.Items)
            {
                if (!_allProperties.Exists(x => x.GetPropertyName() == item))
                {
                    comboBoxItemsToRemove.Add(item);
                }
            }
            foreach (string cb in comboBoxItemsToRemove)
            {
                selectedTypes.Items.Remove(cb);
            }
            // If the last entry is already selected, changing SelectedIndex would not raise
            // SelectedIndexChanged, so the grid is refreshed directly.
            if (selectedTypes.Items.Count == 0)
                propertyGrid.SelectedObject = null;
            else if (selectedTypes.SelectedIndex == selectedTypes.Items.Count - 1) 
                    RefreshPropertyGrid();
            else selectedTypes.SelectedIndex = selectedTypes.Items.Count - 1;
        }

        /// <summary>
        /// A property changed on the model side redraws the grid so it shows the new value.
        /// </summary>
        private void Property_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            propertyGrid.Refresh();
        }

        /// <summary>
        /// Menu and shortcut path for inserting an image; it keeps the stored pointer position.
        /// </summary>
        private void mnuInsertBmp_Click(object sender, EventArgs e)
        {
            _mnuInsertItem = true;
            biInsertImage_Click(sender, e);
        }

        /// <summary>
        /// The undo and redo button pair is turned off or back on together.
        /// </summary>
        void DisableUndoRedo()
        {
            biUndo.Enabled = false;
            biRedo.Enabled = false;
        }
        void EnableUndoRedo()
        {
            biUndo.Enabled = true;
            biRedo.Enabled = true;
        }

        /// <summary>
        /// Edits in the grid change scene objects, so the viewer is redrawn.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            gvGraphics.RefreshScene();
        }

        /// <summary>
        /// Creates the fixed context menu items with English default captions, which Translate
        /// later replaces, and attaches their click actions; most delegate to the matching ribbon
        /// handler or controller call.
        /// </summary>
        private void InitializeContextMenu()
        {
            mnuZoomWindow = new ToolStripMenuItem { Text = "Zoom window", Image = HDialogs.Properties.Resources.Zoom, ImageScaling = ToolStripItemImageScaling.None };
            mnuZoomAll = new ToolStripMenuItem { Text = "Zoom all", Image = HDialogs.Properties.Resources.Zoom_all, ImageScaling = ToolStripItemImageScaling.None };
            mnuInsertDXF = new ToolStripMenuItem { Text = "Insert DXF", Image = HDialogs.Properties.Resources.Insert_DXF, ImageScaling = ToolStripItemImageScaling.None };
            mnuInsertText = new ToolStripMenuItem { Text = "Insert text", Image = HDialogs.Properties.Resources.Insert_text, ImageScaling = ToolStripItemImageScaling.None };
            mnuInsertImage = new ToolStripMenuItem { Text = "Insert image", Image = HDialogs.Properties.Resources.Insert_image, ImageScaling = ToolStripItemImageScaling.None };
            mnuRotateObject = new ToolStripMenuItem { Text = "Rotate 90", Image = HDialogs.Properties.Resources.Rotate_16, ImageScaling = ToolStripItemImageScaling.None };
            mnuMirrorObject = new ToolStripMenuItem { Text = "Mirror", Image = HDialogs.Properties.Resources.mirror_16, ImageScaling = ToolStripItemImageScaling.None };
            mnuMirrorVerticallyObject = new ToolStripMenuItem { Text = "Mirror Vertically", Image = HDialogs.Properties.Resources.flip_vertical_16, ImageScaling = ToolStripItemImageScaling.None };
            mnuMirrorHorizontallyObject = new ToolStripMenuItem { Text = "Mirror Horizontally", Image = HDialogs.Properties.Resources.flip_horizontal_16, ImageScaling = ToolStripItemImageScaling.None };
            mnuInsertSnapPnt = new ToolStripMenuItem { Text = "Insert Snap Points", Image = HDialogs.Properties.Resources.AddPoints, ImageScaling = ToolStripItemImageScaling.None };
            mnuInsertVerticalSnapLines = new ToolStripMenuItem { Text = "Insert Vertical Snap Lines", Image = HDialogs.Properties.Resources.AddVLines, ImageScaling = ToolStripItemImageScaling.None };
            mnuInsertHorizontalSnapLines = new ToolStripMenuItem { Text = "Insert Horizontal Snap Lines", Image = HDialogs.Properties.Resources.AddHLines, ImageScaling = ToolStripItemImageScaling.None };
            // Adds a custom snap point through the custom-snap plugin, which is given the
            // move-with-snap-points plugin.
            mnuAddSnapToObject = new ToolStripMenuItem { Text = "_Create custom snap point", Image = HDialogs.Properties.Resources.AddPoints, ImageScaling = ToolStripItemImageScaling.None };
            mnuAddSnapToObject.Click += (object s, EventArgs e) =>
            {
                _createCustomSnapPointPlugin.InsertCustomSnapPoint(_moveWithSnapPointsPlugin);
            };
            // Starts hidden; when clicked it activates the create-snap-points plugin alone and
            // subscribes a handler that restores the baseline plugin set when that plugin changes
            // state.
            mnuCreateSnapPointsFromGroup = new ToolStripMenuItem { Text = "_Create snap points"};
            mnuCreateSnapPointsFromGroup.Click += (object s, EventArgs e) =>
            {
                _createSnapPointsPlugin.SetActive(true);
                _createSnapPointsPlugin.GetScenePluginManager().DisableAllPluginsExcept(_createSnapPointsPlugin);
                _createSnapPointsPlugin.OnActiveStateChanged += (bool active, ScenePlugin sender) =>
                {
                    sender.GetScenePluginManager().RestorePluginsEnabled();
                };
            };
            mnuCreateSnapPointsFromGroup.Visible = false;
            // Starts hidden; a blank or whitespace name from the input dialog cancels creating a
            // drawing from the selected group.
            mnuCreateDrawingFromGroup = new ToolStripMenuItem { Text = "_Save as a new drawing" };
            mnuCreateDrawingFromGroup.Click += (object s, EventArgs e) =>
            {
                string txt = InputDialog.OpenInputDialog("New drawing", "Type drawing name", "", null);
                if (!String.IsNullOrWhiteSpace(txt))
                {
                    _controller.CreateDrawingFromSelectedGroup(txt);
                }
            };
            mnuCreateDrawingFromGroup.Visible = false;
            // Removes the snap point currently selected by the move-with-snap-points plugin.
            mnuRemoveSnap = new ToolStripMenuItem { Text = "_Remove custom snap point", Image = HDialogs.Properties.Resources.RemoveSnap, ImageScaling = ToolStripItemImageScaling.None };
            mnuRemoveSnap.Click += (object s, EventArgs e) =>
            {
                _moveWithSnapPointsPlugin.RemoveSelectedSnapPoint();
            };
            mnuDeleteSnapObjects = new ToolStripMenuItem { Text = "Delete Snap Points and Lines", Image = HDialogs.Properties.Resources.RemoveSnap, ImageScaling = ToolStripItemImageScaling.None };
            mnuDeleteObject = new ToolStripMenuItem { Text = "Delete", Image = HDialogs.Properties.Resources.Delete, ImageScaling = ToolStripItemImageScaling.None };
            mnuZoomWindow.Click += (object s, EventArgs e) =>
            {
                ZoomWindow();
            };
            mnuZoomAll.Click += (object s, EventArgs e) =>
            {
                ZoomAll();
            };
            mnuInsertDXF.Click += (object s, EventArgs e) =>
            {
                mnuInsertDxF_Click(s, e);
            };
            mnuInsertText.Click += (object s, EventArgs e) =>
            {
                mnuInsertText_Click(s, e);
            };
            mnuInsertImage.Click += (object s, EventArgs e) =>
            {
                mnuInsertBmp_Click(s, e);
            };
            mnuRotateObject.Click += (object s, EventArgs e) =>
            {
                _controller.RotateObject();
            };

            mnuMirrorObject.Click += (object s, EventArgs e) =>
            {
                _controller.MirrorObject();
            };

            mnuMirrorVerticallyObject.Click += (object s, EventArgs e) =>
            {
                _controller.MirrorVertically();
            };
            mnuMirrorHorizontallyObject.Click += (object s, EventArgs e) =>
            {
                _controller.MirrorHorizontally();
            };
            mnuInsertSnapPnt.Click += (object s, EventArgs e) =>
            {
                biInsertPoint_Click(s, e);
            };
            mnuInsertHorizontalSnapLines.Click += (object s, EventArgs e) =>
            {
                biInsertSnapHorizontal_Click(s, e);
            };
            mnuInsertVerticalSnapLines.Click += (object s, EventArgs e) =>
            {
                biInsertSnapVertical_Click(s, e);
            };
            mnuDeleteSnapObjects.Click += (object s, EventArgs e) =>
            {
                biRemoveSnap_Click(s, e);
            };
            mnuDeleteObject.Click += (object s, EventArgs e) =>
            {
                biRemove_Click(s, e);
            };
        }

        /// <summary>
        /// Starts a 200 ms timer whose callback, DimensionStripMenuUpdate, has no body.
        /// </summary>
        private void biDistanceModeStrip_PopupOpen(object sender, PopupOpenEventArgs e)
        {


            _timer = new System.Timers.Timer(200);
            _timer.Elapsed += new ElapsedEventHandler(DimensionStripMenuUpdate);
            _timer.Start();
        }
        private void DimensionStripMenuUpdate(object sender, ElapsedEventArgs e)
        {
        }

        /// <summary>
        /// Replaces the shared timer with one that watches the snap-tools popup.
        /// </summary>
        private void biSnapTools_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            _timer = new System.Timers.Timer(200);
            _timer.Elapsed += new ElapsedEventHandler(SnapToolsPopupUpdate);
            _timer.Start();
        }
        /// <summary>
        /// Timer callback that closes the snap-tools popup. With the popup missing it closes and
        /// stops at once; otherwise it measures the pointer relative to the popup. Above the popup,
        /// the pointer may be up to one button height away, so moving back onto the button is
        /// allowed: with a 22 px button, y = −15 keeps it open and y = −30 closes it. Left, right
        /// or below the popup closes it.
        /// </summary>
        private void SnapToolsPopupUpdate(object sender, ElapsedEventArgs e)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                if (!this.IsHandleCreated)
                {
                    _timer.Stop();
                    return;
                }
                // No return here, so the popup checks below still run after closing for an
                // inactive application.
                if (!ApplicationIsActivated())
                {
                    biSnapTools.ClosePopup();
                    _timer.Stop();
                }
                if (biSnapTools.PopupControl == null)
                {
                    biSnapTools.ClosePopup();
                    _timer.Stop();
                    return;
                }
                Point point = biSnapTools.PopupControl.PointToClient(Cursor.Position);
                if (point.Y < 0)
                {
                    if (-point.Y > biSnapTools.Size.Height)
                    {
                        biSnapTools.ClosePopup();
                        _timer.Stop();
                    }
                }
                else if (point.X < 0 || point.X > biSnapTools.PopupControl.Width || point.Y > biSnapTools.PopupControl.Height)
                {
                    biSnapTools.ClosePopup();
                    _timer.Stop();
                }
            }));
        }

        /// <summary>
        /// Stops whichever timer the shared field currently holds.
        /// </summary>
        private void biDistanceModeStrip_PopupClose(object sender, EventArgs e)
        {
            _timer.Stop();
        }

        private void Menu_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Drop of a picker item: the screen point is converted to viewer client coordinates, then
        /// to scene coordinates, and the controller inserts the data type there. E.g. a drop at
        /// screen (500, 300) over a viewer whose client origin is at (210, 118) becomes client
        /// (290, 182) before scene conversion. Textures, redraw and the baseline plugin set are
        /// refreshed even when the dropped data was not a picker item.
        /// </summary>
        private void gvGraphics_DragDrop(object sender, DragEventArgs e)
        {
            HGraphicsViewer.HGraphicsViewerControl graphics = (HGraphicsViewer.HGraphicsViewerControl)sender;
            HN_DrawingPickerItem drawingItem = (HN_DrawingPickerItem)e.Data.GetData(typeof(HN_DrawingPickerItem));
            if (drawingItem != null)
            {
                Point target_point = new Point(e.X, e.Y);
                target_point = graphics.PointToClient(target_point);

                var pos = gvGraphics.ConvertMouseToPosOnScene(target_point);
                _controller.InsertDataType(drawingItem, new PointF(pos.X, pos.Y));
            }
            LoadTextures();
            graphics.RefreshScene();
            graphics.PluginManager.RestorePluginsEnabled();
        }

        /// <summary>
        /// Every drag over the viewer is accepted as a copy; the type of the data is checked only
        /// on drop.
        /// </summary>
        private void gvGraphics_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// IRibbonTab: returns this control and its single ribbon tab, whose panel holds every
        /// ribbon bar; the ribbon control itself is invisible by design setting.
        /// </summary>
        public IRibbonTab GetRibbonTab()
        {
            return this;
        }
        public RibbonTabItem GetRibbonTabItem()
        {
            return rtiDrawing;
        }

        private void biRedo_Click(object sender, EventArgs e)
        {
            gvGraphics.Redo();
            LoadTextures();
            gvGraphics.RefreshScene();
        }

        private void biUndo_Click(object sender, EventArgs e)
        {
            gvGraphics.Undo();
            LoadTextures();
            gvGraphics.RefreshScene();
        }
        
        /// <summary>
        /// Removal and redraw, shared with the Delete key and the context menu.
        /// </summary>
        private void biRemove_Click(object sender, EventArgs e)
        {
            RemoveSelectedObject();
            gvGraphics.RefreshScene();
        }

        /// <summary>
        /// From the ribbon the stored position is reset to the origin before the controller
        /// inserts; from the menu or shortcut it is kept. Textures are reloaded and the view
        /// refits.
        /// </summary>
        private void biInsertImage_Click(object sender, EventArgs e)
        {
            if (!_mnuInsertItem) _currentMouseScenePosition = new PointF(0, 0);
            _controller.InsertBitmap();
            LoadTextures();
            gvGraphics.ZoomAll();
            _mnuInsertItem = false;
        }

        /// <summary>
        /// Same position rule as the image insert, without a texture reload.
        /// </summary>
        private void biInsertDxf_Click(object sender, EventArgs e)
        {
            if (!_mnuInsertItem) _currentMouseScenePosition = new PointF(0, 0);
            _controller.InsertDxf();

            gvGraphics.ZoomAll();
            _mnuInsertItem = false;
        }
        private void biInsertText_Click(object sender, EventArgs e)
        {
            if (!_mnuInsertItem) _currentMouseScenePosition = new PointF(0, 0);
            _controller.InsertText();
            gvGraphics.ZoomAll();
            _mnuInsertItem = false;
        }

        /// <summary>
        /// The output buttons delegate directly to the controller.
        /// </summary>
        private void biPrint_Click(object sender, EventArgs e)
        {
            _controller.Print();
        }

        private void biExportDwg_Click(object sender, EventArgs e)
        {
            _controller.ExportDWG();
        }

        private void biDwgParamters_Click(object sender, EventArgs e)
        {
            _controller.DWGparameters();
        }


        private void biExportDxf_Click(object sender, EventArgs e)
        {
            _controller.ExportDXF();
        }

        private void biZoomAll_Click(object sender, EventArgs e)
        {
            gvGraphics.ZoomAll();
        }
        
        private void biZoomIn_Click(object sender, EventArgs e)
        {
            gvGraphics.ZoomIn();
        }

        /// <summary>
        /// Toggles the check mark itself and copies it to the viewer's coordinate system display.
        /// </summary>
        private void biCoordinateSystem_Click(object sender, EventArgs e)
        {
            biCoordinateSystem.Checked = !biCoordinateSystem.Checked;
            gvGraphics.ShowCoordinateSystem = biCoordinateSystem.Checked;
            gvGraphics.RefreshScene();
        }

        private void biZoomWindow_Click(object sender, EventArgs e)
        {
            gvGraphics.ZoomWindowMode();
        }
        
        private void biZoomOut_Click(object sender, EventArgs e)
        {
            gvGraphics.ZoomOut();
        }

        /// <summary>
        /// Keeps the grid's label column sized to the new width.
        /// </summary>
        private void propertyGrid_Resize(object sender, EventArgs e)
        {
            HDialogs.Utils.PropertyGridHelper.AutoSizeSplitter(propertyGrid);
        }

        /// <summary>
        /// Returns to the baseline plugin set saved in BindToModel and redraws.
        /// </summary>
        private void SetDefaultPluginStates()
        {
            gvGraphics.PluginManager.RestorePluginsEnabled();
            gvGraphics.RefreshScene();
        }

        /// <summary>
        /// Sets a button's check state on the UI thread and reports whether the caller should act.
        /// It returns false when the state already matched or when _pluginsDuringUpdate is set.
        /// E.g. unchecked with isChecked true gives true; calling again gives false.
        /// </summary>
        private bool ButtonCheckChange(ButtonItem button, bool isChecked)
        {
            if (button.Checked == isChecked) return false;
            if (button.InvokeRequired)
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Checked = isChecked;
                }));
            }
            else
            {
                button.Checked = isChecked;
            }
            return _pluginsDuringUpdate ? false : true;
        }

        /// <summary>
        /// Only the normal distance mode has a button, so other modes leave success false and
        /// return. Activation disables the other plugins; deactivation turns off snap mode and
        /// restores the baseline, all under the update guard.
        /// </summary>
        private void _distancePlugin_OnActiveStateChanged(bool active, ScenePlugin sender)
        {
            DISTANCE_MODE mode = (DISTANCE_MODE)_distancePlugin.GetDistanceMode();
            bool success = false;
            if (mode == DISTANCE_MODE.DM_NORMAL)
            {
                success = ButtonCheckChange(normalToolStripMenuItem, active);
            }
            if (!success) return;
            _pluginsDuringUpdate = true;
            if (active)
            {
                gvGraphics.PluginManager.DisableAllPluginsExcept(_distancePlugin);
            }
            else
            {
                _controller.SetSnapMode(false);
                SetDefaultPluginStates();
            }

            _pluginsDuringUpdate = false;

        }

        /// <summary>
        /// The edit-object plugin serves two modes, chosen by the controller's snap flag.
        /// </summary>
        private void _editObjectPlugin_OnActiveStateChanged(bool active, ScenePlugin sender)
        {
            if (_controller.SnapModeActive())
            {
                _editObjectPluginSnapMode(active);
            }
            else
            {
                _editObjectPluginSelectionMode(active);
            }

        }

        /// <summary>
        /// Snap mode: Selection Mode is unchecked, and when the Snap mode button is unchecked by
        /// this change the controller leaves snap mode.
        /// </summary>
        private void _editObjectPluginSnapMode(bool active)
        {

            ButtonCheckChange(biSelectionMode, false);
            if(!ButtonCheckChange(biSnapMode, active)) return;
            if (!active)
            {
                _controller.SetSnapMode(false);
            }
        }

        /// <summary>
        /// Selection mode: Snap mode is unchecked, and turning Selection Mode on restores the
        /// baseline plugin set under the update guard.
        /// </summary>
        private void _editObjectPluginSelectionMode(bool active)
        {
            ButtonCheckChange(biSnapMode, false);
            if (!ButtonCheckChange(biSelectionMode, active)) return;
            if (active)
            {
                _pluginsDuringUpdate = true;
                SetDefaultPluginStates();
                _pluginsDuringUpdate = false;
            }
        }

        /// <summary>
        /// Activation leaves only the given plugin enabled; deactivation restores the baseline; the
        /// guard flag is held throughout.
        /// </summary>
        private void PluginActiveChange(ScenePlugin plugin, bool active)
        {
            _pluginsDuringUpdate = true;
            if (active)
            {
                gvGraphics.PluginManager.DisableAllPluginsExcept(plugin);
            }
            else
            {
                SetDefaultPluginStates();
            }
            _pluginsDuringUpdate = false;
        }

        /// <summary>
        /// The plugin set is changed only if the Fillet button's state actually changed.
        /// </summary>
        private void _filletPlugin_OnActiveStateChanged(bool active, ScenePlugin sender)
        {
            if (!ButtonCheckChange(biFillet, active)) return;
            PluginActiveChange(_filletPlugin, active);
        }

        /// <summary>
        /// The button to update is picked from the plugin's mode, checking delete mode first, then
        /// vertical, and otherwise the horizontal button.
        /// </summary>
        private void _snapLineAndPointPlugin_OnActiveStateChanged(bool active, ScenePlugin sender)
        {
            if (_snapLineAndPointPlugin.IsInDeleteMode())
            {
                _snapLineAndPointPluginDeleteMode(active);
                return;
            }
            if (_snapLineAndPointPlugin.IsInVerticalMode())
            {
                _snapLineAndPointPluginVertical(active);
                return;
            }
            _snapLineAndPointPluginHorizontal(active);
           
        }

        private void _snapLineAndPointPluginVertical(bool active)
        {
            if (!ButtonCheckChange(biInsertSnapVertical, active)) return;
            PluginActiveChange(_snapLineAndPointPlugin, active);
        }
        private void _snapLineAndPointPluginHorizontal(bool active)
        {
            if (!ButtonCheckChange(biInsertSnapHorizontal, active)) return;
            PluginActiveChange(_snapLineAndPointPlugin, active);
        }

        private void _snapLineAndPointPluginDeleteMode(bool active)
        {
            if (!ButtonCheckChange(biRemoveSnap, active)) return;
            PluginActiveChange(_snapLineAndPointPlugin, active);
        }


        private void _snapPointPlugin_OnActiveStateChanged(bool active, ScenePlugin sender)
        {

        }

        /// <summary>
        /// Activation runs through OnPluginActiveStateChanged, which disables the other plugins and
        /// checks the button.
        /// </summary>
        private void biDrawPolyline_Click(object sender, EventArgs e)
        {
            _drawPolylinePlugin.SetActive(true);
        }

        /// <summary>
        /// The clicked pattern button carries its hatch item in Tag; the plugin is given the
        /// pattern before it is activated.
        /// </summary>
        private void biHatchMode_OnPatternButtonClick(object sender, EventArgs e)
        {
            ButtonItem btn = (ButtonItem)sender;
            HN_HatchItem hatchItem = (HN_HatchItem)btn.Tag;
            _hatchPlugin.Activate(hatchItem);

            _hatchPlugin.SetActive(true);
        }

        /// <summary>
        /// Deactivates tools, then opens a hatch editor in a modal form with its own model and
        /// controller; only on OK is the hatch appended to the database, and only a non-null result
        /// is added to the gallery.
        /// </summary>
        private void biHatchMode_OnLoadHatchButtonClick(object sender, EventArgs e)
        {
            _controller.DeactivateTools();
            Dlg_WU_HatchEditor editor = new Dlg_WU_HatchEditor();
            editor.SetEditableDbId(true);
            Dlg_WF_EmptyForm editorForm = new Dlg_WF_EmptyForm(editor,"Hatch editor");

            HN_HatchModel model = new HN_HatchModel();
            HN_HatchController hatchController = new HN_HatchController(model, editor);
            if (editorForm.ShowDialog() == DialogResult.OK)
            {
                HN_HatchItem hatchItem = _controller.AppendHatchToDatabase(model);
                if (hatchItem != null)
                {
                    biHatchMode.AddHatchToGallery(hatchItem);
                }
            }
        }

        /// <summary>
        /// Toggles a click-started tool: clicking the recorded tool again stops it and clears the
        /// record; clicking another one stops the recorded tool first. E.g. Fillet, then Aluminium
        /// Sheet leaves only the sheet tool active.
        /// </summary>
        private void ActivateOrDeactivatePlugin(ScenePlugin plugin)
        {
            if (_pluginToDeactivate == plugin)
            {
                _pluginToDeactivate = null;
                plugin.SetActive(false);
                return;
            }
            if(_pluginToDeactivate != null) _pluginToDeactivate.SetActive(false);
            _pluginToDeactivate = plugin;
            plugin.SetActive(true);
        }


        /// <summary>
        /// A second click while the button is checked just deactivates the plugin. Otherwise the
        /// previous toggle tool is stopped and the plugin and button are recorded and configured
        /// before SetActive, since the state-change lambda reads _snapLineAndPointButton.
        /// </summary>
        private void biInsertSnapVertical_Click(object sender, EventArgs e)
        {
            if (biInsertSnapVertical.Checked)
            {
                _snapLineAndPointPlugin.SetActive(false);
                return;
            }
            if (_pluginToDeactivate != null) _pluginToDeactivate.SetActive(false);
            _pluginToDeactivate = _snapLineAndPointPlugin;
            _snapLineAndPointButton = biInsertSnapVertical;
            _snapLineAndPointPlugin.SetIsLine(true);
            _snapLineAndPointPlugin.SetVertical(true);
            _snapLineAndPointPlugin.SetDeleteMode(false);
            _snapLineAndPointPlugin.SetActive(true);
        }

        /// <summary>
        /// Same sequence as the vertical handler with the vertical flag false.
        /// </summary>
        private void biInsertSnapHorizontal_Click(object sender, EventArgs e)
        {
            if (biInsertSnapHorizontal.Checked)
            {
                _snapLineAndPointPlugin.SetActive(false);
                return;
            }
            if (_pluginToDeactivate != null) _pluginToDeactivate.SetActive(false);
            _pluginToDeactivate = _snapLineAndPointPlugin;
            _snapLineAndPointButton = biInsertSnapHorizontal;
            _snapLineAndPointPlugin.SetIsLine(true);
            _snapLineAndPointPlugin.SetVertical(false);
            _snapLineAndPointPlugin.SetDeleteMode(false);
            _snapLineAndPointPlugin.SetActive(true);
        }

        /// <summary>
        /// Point mode sets the line flag false and leaves the vertical flag as the last line mode
        /// set it.
        /// </summary>
        private void biInsertPoint_Click(object sender, EventArgs e)
        {
            if (biInsertPoint.Checked)
            {
                _snapLineAndPointPlugin.SetActive(false);
                return;
            }
            if (_pluginToDeactivate != null) _pluginToDeactivate.SetActive(false);
            _pluginToDeactivate = _snapLineAndPointPlugin;
            _snapLineAndPointButton = biInsertPoint;
            _snapLineAndPointPlugin.SetIsLine(false);
            _snapLineAndPointPlugin.SetDeleteMode(false);
            _snapLineAndPointPlugin.SetActive(true);
        }

        /// <summary>
        /// The layer popup is closed before the modal colour dialog opens; the layer's colour
        /// changes only when the dialog returns OK.
        /// </summary>
        private void BiLayer_ChangLayerColor(Layer.HN_Layer layer)
        {
            biLayer.ClosePopup();
            using (ColorDialog colorDialog = new ColorDialog())
            {

                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    layer.Color = colorDialog.Color;
                }
            }

        }

        /// <summary>
        /// Makes the chosen layer current on the scene and redraws.
        /// </summary>
        private void biLayer_LayerChange(Layer.HN_Layer obj)
        {
            _model.GetScene().SetLayer(obj);
            gvGraphics.RefreshScene();
        }

        /// <summary>
        /// The controller removes the layer from the scene, and the grid is refreshed because shown
        /// properties may reference it.
        /// </summary>
        private void biLayer_LayerRemove(object sender, EventArgs e)
        {
            var scene = _model.GetScene();
            _controller.RemoveLayerFromNative(scene);
            propertyGrid.Refresh();
        }

        /// <summary>
        /// Delete mode is switched on without touching the line and vertical flags; the recording
        /// and ordering follow the vertical handler.
        /// </summary>
        private void biRemoveSnap_Click(object sender, EventArgs e)
        {
            if (biRemoveSnap.Checked)
            {
                _snapLineAndPointPlugin.SetActive(false);
                return;
            }
            if (_pluginToDeactivate != null) _pluginToDeactivate.SetActive(false);
            _pluginToDeactivate = _snapLineAndPointPlugin;
            _snapLineAndPointButton = biRemoveSnap;
            _snapLineAndPointPlugin.SetDeleteMode(true);
            _snapLineAndPointPlugin.SetActive(true);
        }

        private void biContructionLines_Click(object sender, EventArgs e)
        {
            _controller.CallInsertSnappingGrid();
        }

        /// <summary>
        /// Thickness and radius are read from the button on every click before the tool is toggled.
        /// </summary>
        private void biAluminiumSheet_Click(object sender, EventArgs e)
        {
            _aluminiumSheetPlugin.SetThickness(biAluminiumSheet.GetThickness());
            _aluminiumSheetPlugin.setRadius(biAluminiumSheet.GetRadius());
            ActivateOrDeactivatePlugin(_aluminiumSheetPlugin);
        }

        private void biFillet_Click(object sender, EventArgs e)
        {
            ActivateOrDeactivatePlugin(_filletPlugin);
        }
        /// <summary>
        /// The draw tools are started directly and not recorded in _pluginToDeactivate; their
        /// buttons follow through OnPluginActiveStateChanged.
        /// </summary>
        private void biDrawLine_Click(object sender, EventArgs e)
        {
            _drawLinePlugin.SetActive(true);
        }

        private void biDrawRectangle_Click(object sender, EventArgs e)
        {
            _drawRectanglePlugin.SetActive(true);
        }

        private void biDrawCircle_Click(object sender, EventArgs e)
        {
            _drawCirclePlugin.SetActive(true);
        }

        /// <summary>
        /// Starts the distance tool in the given mode from a button click; a non-button sender is
        /// ignored. A checked button stops the recorded tool instead. Any other recorded tool is
        /// stopped first, snap mode falls back to the baseline plugin set, and the mode is set
        /// before activation.
        /// </summary>
        private void DistancePluginClick(object sender, DISTANCE_MODE mode)
        {
            ButtonItem btn = sender as ButtonItem;
            if (btn == null) return;
            if (btn.Checked)
            {
                _pluginToDeactivate.SetActive(false);
                _pluginToDeactivate = null;
                return;
            }
            if (_pluginToDeactivate != _distancePlugin)
            {
                if (_pluginToDeactivate != null) _pluginToDeactivate.SetActive(false);
                _pluginToDeactivate = _distancePlugin;
            }
            if (CurrentlyInSnapMode())
            {
                gvGraphics.PluginManager.RestorePluginsEnabled();
            }
            _distancePlugin.SetDistanceMode((int)mode);
            _distancePlugin.SetActive(true);
        }

        /// <summary>
        /// Each distance handler passes its own mode to DistancePluginClick.
        /// </summary>
        private void normalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DistancePluginClick(sender, DISTANCE_MODE.DM_NORMAL);
        }

        private void angleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DistancePluginClick(sender, DISTANCE_MODE.DM_ANGLE);
        }

        private void radiusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DistancePluginClick(sender, DISTANCE_MODE.DM_RADIUS);
        }

        private void diameterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DistancePluginClick(sender, DISTANCE_MODE.DM_DIAMETER);
        }

        /// <summary>
        /// Any running toggle tool is stopped before the controller shows or hides snap lines and
        /// the scene is redrawn.
        /// </summary>
        private void biShowLines_CheckedChanged(object sender, EventArgs e)
        {
            if (_pluginToDeactivate != null)
            { 
                _pluginToDeactivate.SetActive(false);
                _pluginToDeactivate = null;
            }
            _controller.CallShowHideSnapLines(biShowLines.Checked);
            gvGraphics.RefreshScene();
        }

        /// <summary>
        /// Selecting fires before the switch, so SelectedTab is the tab being left. Leaving
        /// Properties with a title block or frame and nothing selected disables title-block
        /// properties; leaving the other tab enables them again.
        /// </summary>
        private void tabControl2_Selecting(object sender, TabControlCancelEventArgs e)
        {
            TabPage current = (sender as System.Windows.Forms.TabControl).SelectedTab;
            if (current == tpProperties)
            {
                if (_controller.GetIsTitleBlockOrFrame() && !_controller.CheckIfSomethingSelected())
                {
                    _controller.DisableTitleBlocksProperties(true);
                }
            }
            else
            { 
                _controller.DisableTitleBlocksProperties(false);
            }
        }

       
        /// <summary>
        /// Same as the lines toggle, for snap points.
        /// </summary>
        private void biShowPoints_CheckedChanged(object sender, EventArgs e)
        {
            if (_pluginToDeactivate != null)
            {
                _pluginToDeactivate.SetActive(false);
                _pluginToDeactivate = null;
            }
            _controller.CallShowHideSnapPoints(biShowPoints.Checked);
            gvGraphics.RefreshScene() ;
        }

        /// <summary>
        /// Subject to the once-per-selection rule in CopySelectedObject.
        /// </summary>
        private void biCopy_Click(object sender, EventArgs e)
        {
            CopySelectedObject();
        }

        /// <summary>
        /// A null position is passed, unlike Ctrl+V, which uses the pointer.
        /// </summary>
        private void biPaste_Click(object sender, EventArgs e)
        {
            PasteObjects(null);
            gvGraphics.RefreshScene();
        }

        /// <summary>
        /// Cut is a copy followed by removal and a redraw.
        /// </summary>
        private void biCut_Click(object sender, EventArgs e)
        {
            CopySelectedObject();
            RemoveSelectedObject();
            gvGraphics.RefreshScene();
        }

        /// <summary>
        /// Snap mode and selection mode both require the edit-object plugin to be active and differ
        /// only in the controller's snap flag.
        /// </summary>
        private bool CurrentlyInSnapMode()
        {
            return _editObjectPlugin.IsActive() && _controller.SnapModeActive();
        }
        private bool CurrentlyInSelectionMode()
        {
            return _editObjectPlugin.IsActive() && !_controller.SnapModeActive();
        }
        /// <summary>
        /// Activation runs through OnPluginActiveStateChanged, which checks the Snap mode button.
        /// </summary>
        private void biSnapMode_Click(object sender, EventArgs e)
        {
            _moveWithSnapPointsPlugin.SetActive(true);
            gvGraphics.RefreshScene();
        }

        /// <summary>
        /// Selecting this mode restores the baseline plugin set.
        /// </summary>
        private void biSelectionMode_Click(object sender, EventArgs e)
        {
            gvGraphics.PluginManager.RestorePluginsEnabled();
        }

        private void biLayer_TextChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Timer that watches the layer popup; replaced on every opening.
        /// </summary>
        private static System.Timers.Timer _layerButtonTimer;
        /// <summary>
        /// Closes the layer popup when another process has the foreground or the pointer leaves a
        /// region measured in the Modes bar. The region starts to the right of the Snap and
        /// Selection buttons and extends by the popup width plus 30 px; its height is the layer
        /// button plus its first two sub items plus 30 px. E.g. widths 60 and 70 with a 200 px
        /// popup allow x from 130 to 360. At least two sub items are required.
        /// </summary>
        private void LayerStripMenuUpdate(object sender, ElapsedEventArgs e)
        {
            if (!ApplicationIsActivated())
            {
                biLayer.Invoke(new MethodInvoker(() => biLayer.ClosePopup()));
            }
            biLayer.Invoke(new MethodInvoker(() =>
            {
                Point point = rbModes.PointToClient(Cursor.Position);
                int yeps = 30;
                int width = biSnapMode.Size.Width + biSelectionMode.Size.Width;
                int height =  biLayer.Size.Height + biLayer.SubItems[0].Size.Height + biLayer.SubItems[1].Size.Height + yeps;
                int maxWidht = width + biLayer.PopupWidth + yeps;
                if (point.X < width || point.X > maxWidht || point.Y > height|| point.Y < 0)
                {
                    biLayer.ClosePopup();
                }
            }));
        }

        /// <summary>
        /// Starts the 200 ms watcher for the layer popup.
        /// </summary>
        private void biLayer_PopupOpen(object sender, PopupOpenEventArgs e)
        {


            _layerButtonTimer= new System.Timers.Timer(200);
            _layerButtonTimer.Elapsed += new ElapsedEventHandler(LayerStripMenuUpdate);
            _layerButtonTimer.Start();
        }

        /// <summary>
        /// Stops the layer popup watcher.
        /// </summary>
        private void biLayer_PopupClose(object sender, EventArgs e)
        {
            _layerButtonTimer.Stop();
        }
        /// <summary>
        /// Timer that watches the hatch popup; replaced on every opening.
        /// </summary>
        private static System.Timers.Timer _hatchButtonTimer;
        private void biHatchMode_PopupOpen(object sender, PopupOpenEventArgs e)
        {


            _hatchButtonTimer = new System.Timers.Timer(200);
            _hatchButtonTimer.Elapsed += new ElapsedEventHandler(HatchStripMenuUpdate);
            _hatchButtonTimer.Start();
        }
        /// <summary>
        /// Closes the hatch popup when another process has the foreground or the pointer leaves a
        /// region in the Draw bar. X runs from the Draw line button width to that width plus the
        /// popup width; y runs from the polyline button height to the hatch button height plus
        /// popup height plus 70 px.
        /// </summary>
        private void HatchStripMenuUpdate(object sender, ElapsedEventArgs e)
        {
            if (!ApplicationIsActivated())
            {
                biHatchMode.Invoke(new MethodInvoker(() => biHatchMode.ClosePopup()));
            }

            biHatchMode.Invoke(new MethodInvoker(() =>
            {
                Point point = rbDraw.PointToClient(Cursor.Position);
                int width = biDrawLine.Size.Width;
                int height = biDrawPolyline.Size.Height;
                int yeps = 70;
                int heightMax = biHatchMode.Size.Height +  biHatchMode.PopupHeight() + yeps;
                int maxWidht = width + biHatchMode.PopupWidth;
                if (point.X < width || point.X > maxWidht || point.Y > heightMax || point.Y < height)
                {
                    biHatchMode.ClosePopup();
                }
            }));
        }

        private void biHatchMode_PopupClose(object sender, EventArgs e)
        {
            _hatchButtonTimer.Stop();
        }

        /// <summary>
        /// Timer that watches the fillet popup; replaced on every opening.
        /// </summary>
        private static System.Timers.Timer _filletButtonTimer;
        private void biFillet_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            _filletButtonTimer = new System.Timers.Timer(200);
            _filletButtonTimer.Elapsed += new ElapsedEventHandler(FilletStripMenuUpdate);
            _filletButtonTimer.Start();
        }
        /// <summary>
        /// Same test as the hatch popup, except the lower y bound also adds the hatch button's
        /// height and the right bound uses the Fillet button width instead of a popup width.
        /// </summary>
        private void FilletStripMenuUpdate(object sender, ElapsedEventArgs e)
        {
            if (!ApplicationIsActivated())
            {
                biFillet.Invoke(new MethodInvoker(() => biFillet.ClosePopup()));
            }

            biFillet.Invoke(new MethodInvoker(() =>
            {
                Point point = rbDraw.PointToClient(Cursor.Position);
                int width = biDrawLine.Size.Width;
                int height = biDrawPolyline.Size.Height + biHatchMode.Size.Height;
                int yeps = 70;
                int heightMax = biFillet.Size.Height + biFillet.PopupHeight() + yeps;
                int maxWidht = width + biFillet.Size.Width;
                if (point.X < width || point.X > maxWidht || point.Y > heightMax || point.Y < height)
                {
                    biFillet.ClosePopup();
                }
            }));
        }

        private void biFillet_PopupClose(object sender, EventArgs e)
        {
            _filletButtonTimer.Stop();
        }

        /// <summary>
        /// The aluminium sheet popup events have no body, so that popup has no pointer watcher.
        /// </summary>
        private void biAluminiumSheet_PopupClose(object sender, EventArgs e)
        {
        }

        private void biAluminiumSheet_PopupOpen(object sender, PopupOpenEventArgs e)
        {
        }
    }
}
