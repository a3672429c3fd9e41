/*
 * Acts as the view for a drawing-generator presenter. It keeps one tab per drawing scene in
 * mainTabStrip (the tab's Tag holds the scene) and a matching node in the atPages tree (the node's
 * Tag holds the tab), at the same index. The presenter pushes selection capabilities in through
 * SelectionWasChanged, and the form holds them until the viewer's context menu opens. On opening,
 * the menu drops items added by plugins on an earlier opening, adds the current ones, applies the
 * stored flags and starts a short timer that runs until the menu closes. SetPresenter has to run
 * before any drawing is added or any menu is opened, because those paths call into _presenter.
 */
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using HDialogs;
using HDialogs.AluminiumSheet;
using HDialogs.CommonControls;
using HDialogs.Hatch;
using Layer;
using HDialogs.Properties;
using HDialogs.Utils;
using HDrawingGeneratorContainer;
using HGraphicsViewer;
using Presentation.Winforms.Translation;
using ScenePlugins;
using Image = System.Drawing.Image;
using Keys = System.Windows.Forms.Keys;
using Panel = System.Windows.Forms.Panel;
using Point = System.Drawing.Point;
using StatusStrip = System.Windows.Forms.StatusStrip;
using Timer = System.Windows.Forms.Timer;
using ToolTip = System.Windows.Forms.ToolTip;
using UserControl = System.Windows.Forms.UserControl;

namespace HDialogs
{
    public partial class GraphicsForm : UserControl, IHN_DrawingGeneratorView
    {
        private Keys lastKey;
        #region private member

        /// <summary>
        /// Win32 call that returns the handle of the window currently in the foreground. Paired
        /// with GetWindowThreadProcessId below, it lets a caller find out which process owns that
        /// window.
        /// </summary>
        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern IntPtr GetForegroundWindow();
        
        /// <summary>
        /// Win32 call that returns the id of the thread that created the window and writes the
        /// owning process id to processId. SetLastError lets Marshal.GetLastWin32Error report the
        /// reason after a failed call.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);

        /// <summary>
        /// Capabilities of the current selection, written only by SelectionWasChanged.
        /// TabMenu_Opened reads the remove, rotate and mirror flags to show or hide the matching
        /// context menu items.
        /// </summary>
        private bool _canRemove = false;
        private bool _canGroup = false;
        private bool _canDisolveGroup = false;
        private bool _canRotate = false;
        private bool _canMirror = false;
        private bool _canMirrorVertically = false;
        private bool _canMirrorHorizontally = false;
        private bool _isCut;

        /// <summary>
        /// These menu item instances are shared, and AddDrawing adds them to every new context
        /// menu. In WinForms an item can belong to only one ToolStrip at a time, so adding them to
        /// a new strip takes them out of the previous one.
        /// </summary>
        private ToolStripMenuItem mnuZoomWindow;
        private ToolStripMenuItem mnuZoomAll;
        private ToolStripMenuItem mnuCalculator;
        private ToolStripMenuItem mnuInsertCrossSection;
        private ToolStripMenuItem mnuInsertView;
        private ToolStripMenuItem mnuInsertDXF;
        private ToolStripMenuItem mnuInsertText;
        private ToolStripMenuItem mnuInsertPartsList;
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

        /// <summary>
        /// Static, so one timer reference is shared by every instance of this control. These are
        /// System.Timers timers, so Elapsed fires on a thread-pool thread, and a handler must
        /// marshal to the UI thread before it touches controls.
        /// </summary>
        private static System.Timers.Timer _graphicsViewerTimer;
        private static System.Timers.Timer _distanceModeMenuTimer;
        private static System.Timers.Timer _snapToolMenuTimer;
        private static System.Timers.Timer _layerButtonTimer;
        private static System.Timers.Timer _hatchButtonTimer;
        private static System.Timers.Timer _filletButtonTimer;
        private static System.Timers.Timer _AluSheetButtonTimer;

        /// <summary>
        /// Null until SetPresenter runs. The AddDrawing paths and the context menu handlers call
        /// through it with no null check.
        /// </summary>
        private IHN_DrawingGeneratorPresenter _presenter;
        private bool isAtPagesContextMenuOpened;
        private SpliterDistanceManager _spliterDistanceManager;
        private bool _insertInProgress;
        private ScenePlugins.ScenePlugin _pluginToDeactivate;
        private ScenePlugins.LineDistancePlugin _lineDistancePlugin;
        private ScenePlugins.HatchPluginManaged _hatchPlugin;
        private ScenePlugins.EditSketchPlugin _sketchPlugin;
        private ScenePlugins.CreateCustomSnapPointPlugin _createCustomSnapPointPlugin;
        private ScenePlugins.MoveWithSnapPointsPlugin _moveWithSnapPointsPlugin;
        private ScenePlugins.EditObjectPlugin _editObjectPlugin;
        private ScenePlugins.DrawLinePlugin _drawLinePlugin;
        private ScenePlugins.DrawRectanglePlugin _drawRectanglePlugin;
        private ScenePlugins.DrawCirclePlugin _drawCirclePlugin;
        private ScenePlugins.DrawPolylinePlugin _drawPolylinePlugin;
        private ScenePlugins.ModificatorPlugin _modificatorPlugin;
        private ScenePlugins.SelectionPlugin _selectionPlugin;
        private ScenePlugins.SnapPlugin _snapPlugin;
        private ScenePlugins.SnapLineAndPointPlugin _snapLineAndPointPlugin;
        private ScenePlugins.FilletPlugin _filletPlugin;
        private ScenePlugins.DrawAluminiumSheetPlugin _aluminiumSheetPlugin;
        /// <summary>
        /// _taskSelectionChanged is set whenever SelectionWasChanged stores new flags. _blockEvents
        /// is true only while a tab and its page node are being inserted, and it is cleared before
        /// the new tab is selected.
        /// </summary>
        private bool _pluginsDuringUpdate;
        private CopyPasteTask _copyPasteTask;
        private bool _taskSelectionChanged;
        private bool _blockEvents;
        /// <summary>
        /// Default texts for the message box that confirms deleting one drawing or several selected
        /// drawings.
        /// </summary>
        private string _deleteMessageBoxTitle = "_Delete";
        private string _deleteMessageBoxContent = "_Are you sure you want to delete this drawing";
        private string _deleteFewMessageBoxContent = "_Are you sure you want to delete selected drawings";

        private HGraphicsViewer.HGraphicsViewerControl hGraphicsViewerControl;
        private Panel panel1;
        private ContextMenuStrip atPagesContextMenu;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel tssXCoord;
        private ToolStripStatusLabel tssYCoord;
        private SplitContainer splitContainer1;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.ComboBox selectedTypes;
        private System.Windows.Forms.TabControl tbLeft;
        private System.Windows.Forms.TabPage tpProperties;
        private System.Windows.Forms.TabPage tpDataTypes;
        private Dlg_WU_DrawingTypePicker DrawingTypePicker;
        private ToolStripStatusLabel tsslMessage;
        private Panel panel2;
        private DevComponents.DotNetBar.RibbonPanel topRibbon;
        private DevComponents.DotNetBar.RibbonBar rbDraw;
        private DevComponents.DotNetBar.ItemContainer itemContainer6;
        private DevComponents.DotNetBar.ButtonItem biDrawLine;
        private DevComponents.DotNetBar.ButtonItem biDrawRectangle;
        private DevComponents.DotNetBar.ButtonItem biDrawCircle;
        private DevComponents.DotNetBar.RibbonBar rbModes;
        private DevComponents.DotNetBar.ButtonItem biSnapMode;
        private DevComponents.DotNetBar.RibbonBar rbZoom;
        private DevComponents.DotNetBar.ButtonItem biZoomAll;
        private DevComponents.DotNetBar.ItemContainer itemContainer2;
        private DevComponents.DotNetBar.ButtonItem biInsertSnapHorizontal;
        private DevComponents.DotNetBar.ButtonItem biInsertSnapVertical;
        private DevComponents.DotNetBar.ButtonItem biInsertPoint;
        private DevComponents.DotNetBar.ButtonItem biRemoveSnap;
        private DevComponents.DotNetBar.ButtonItem biContructionLines;
        private DevComponents.DotNetBar.RibbonBar rbOutput;
        private DevComponents.DotNetBar.ButtonItem biPrint;
        private DevComponents.DotNetBar.ItemContainer itemContainer1;
        private DevComponents.DotNetBar.ButtonItem biDwgParamters;
        private DevComponents.DotNetBar.ButtonItem biExportDwg;
        private DevComponents.DotNetBar.ButtonItem biExportDxf;
        private DevComponents.DotNetBar.RibbonBar rbInsert;
        private DevComponents.DotNetBar.ButtonItem biInsertImage;
        private DevComponents.DotNetBar.ButtonItem biInsertDxf;
        private DevComponents.DotNetBar.ButtonItem biInsertText;
        private DevComponents.DotNetBar.RibbonBar rbActions;
        private DevComponents.DotNetBar.ButtonItem biUndo;
        private DevComponents.DotNetBar.ButtonItem biRedo;
        private DevComponents.DotNetBar.ButtonItem biRemove;
        private DevComponents.DotNetBar.ItemContainer itemContainer7;
        private DevComponents.DotNetBar.ButtonItem biInsertCS;
        private DevComponents.DotNetBar.ButtonItem biInsertView;
        private DevComponents.DotNetBar.ButtonItem biInsertPL;
        private DevComponents.DotNetBar.ItemContainer itemContainer8;
        private DevComponents.DotNetBar.ButtonItem biRenderMode;
        private DevComponents.DotNetBar.ItemContainer itemContainer9;
        private DevComponents.DotNetBar.ButtonItem biCopy;
        private DevComponents.DotNetBar.ButtonItem biPaste;
        private DevComponents.DotNetBar.ButtonItem biCut;
        private DevComponents.DotNetBar.ButtonItem biSelectionMode;
        private DevComponents.DotNetBar.ItemContainer itemContainer10;
        private DevComponents.DotNetBar.ButtonItem biShowLines;
        private DevComponents.DotNetBar.ButtonItem biShowPoints;
        private DevComponents.DotNetBar.ItemContainer itemContainer5;
        private DevComponents.DotNetBar.ButtonItem biZoomIn;
        private DevComponents.DotNetBar.ButtonItem biZoomOut;
        private DevComponents.DotNetBar.ButtonItem biZoomWindow;
        /// <summary>
        /// Tab strip with one tab per scene. Each tab's Tag holds its HN_DrawingGeneratorScene, and
        /// each tab's index matches its node in atPages.
        /// </summary>
        private DraggableTabControl mainTabStrip;
        private DevComponents.DotNetBar.SuperTabItem superTabItem1;
        private DevComponents.DotNetBar.ItemContainer itemContainer13;
        private System.Windows.Forms.TabPage tpPages;
        private DevComponents.DotNetBar.Validator.CustomValidator customValidator1;
        private TableLayoutPanel tlPagesMain;
        private FlowLayoutPanel flowLayoutPanel2;
        private EvnoroComponents.VelranexButton bNewPage;
        /// <summary>
        /// Page list that mirrors mainTabStrip. Every node's Tag is the SuperTabItem it stands for,
        /// and AddDrawingOnIndex inserts at the same index in both so positions stay aligned.
        /// </summary>
        private DevComponents.AdvTree.AdvTree atPages;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private System.Windows.Forms.Label lPages;
        private Timer horibleTimerBySolrenia;
        private ToolStripMenuItem contextMnAtPagesCopy;
        private ToolStripMenuItem contextMnAtPagesPaste;
        private DevComponents.DotNetBar.ItemContainer itemContainer12;
        private DevComponents.DotNetBar.ButtonItem biCoordinateSystem;
        private DevComponents.DotNetBar.ButtonItem biSnapTools;
        private System.Windows.Forms.TabPage tpAdditional;
        private Dlg_WU_AdditionalArticlesPicker dlg_WU_AdditionalArticlesPicker1;
        private DevComponents.DotNetBar.ItemContainer itemContainer3;
        private DevComponents.DotNetBar.ButtonItem biDrawPolyline;
        private HatchButton biHatchMode;
        private DevComponents.DotNetBar.ItemContainer icMode2;
        private FilletButton biFillet;
        private Layer.LayerButton biLayer;
        private DevComponents.DotNetBar.ButtonItem biLinearDistance;
        private AluminiumSheetButton biAluminiumSheet;
        private ToolStripMenuItem contextMnAtPagesDelete;
        private ToolStripMenuItem contextMnAtPagesCut;
        private ToolStripMenuItem contextMnAtPagesInsert;
        #endregion
        #region public implementations

        /// <summary>
        /// Only stores the flags; no control is updated here. They take effect the next time the
        /// viewer's context menu opens, where TabMenu_Opened turns them into item visibility.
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
        /// Wires both picker wrappers to the presenter's controllers. Each wrapper gets its
        /// controller before BindToModel, and the presenter is told about the views only after both
        /// are bound. It also creates the edit-object plugin against this presenter, so it must be
        /// called before drawings are added or menus opened.
        /// </summary>
        public void SetPresenter(IHN_DrawingGeneratorPresenter presenter)
        {
            _presenter = presenter;

            // The designer-created DrawingTypePicker control is wrapped, then given the
            // controller, then bound to that controller's drawing-types model.
            var rawrTypePickerRawr = new Dlg_WU_DrawingTypePicker_Impl(DrawingTypePicker);
            rawrTypePickerRawr.SetController(_presenter.GetDrawingPickerController());
            rawrTypePickerRawr.BindToModel(_presenter.GetDrawingPickerController().GetDrawingTypesModel());

            var additionalItemsPicker = new Dlg_WU_AdditionalArticlesTypePicker_Impl(dlg_WU_AdditionalArticlesPicker1);
            // Edit requests from the additional-articles list are routed to the presenter through
            // Dlg_WU_AdditionalArticlesPicker1_EditItem.
            dlg_WU_AdditionalArticlesPicker1.EditItem += Dlg_WU_AdditionalArticlesPicker1_EditItem;
            additionalItemsPicker.SetController(_presenter.GetAdditionalPickerController());
            additionalItemsPicker.BindToModel(_presenter.GetAdditionalPickerController().GetDrawingTypesModel());

            _presenter.SetDrawingTypePickerView();
            _presenter.SetAdditionalTypePickerView();

            // The plugin is created with the presenter and true. Its active-state changes are
            // reported to _editObjectPlugin_OnActiveStateChanged.
            _editObjectPlugin = new EditObjectPlugin(_presenter, true);
            _editObjectPlugin.OnActiveStateChanged += new ActiveStateChanged(_editObjectPlugin_OnActiveStateChanged);
        }

        /// <summary>
        /// Forwards the item the user chose to edit straight to the presenter. The form itself
        /// keeps no copy of it.
        /// </summary>
        private void Dlg_WU_AdditionalArticlesPicker1_EditItem(HDialogsDataModels.HN_AdditionalPickerItem item)
        {
            _presenter.EditAdditionalArticle(item);
        }

        /// <summary>
        /// Only sets the ribbon toggle; GetRenderMode reads the same Checked state back. Nothing
        /// here redraws the viewer.
        /// </summary>
        public void SetRenderMode(bool mode3d)
        {
            biRenderMode.Checked = mode3d;
        }

        public bool GetRenderMode()
        {
            return biRenderMode.Checked;
        }

        /// <summary>
        /// Unlike the render and snap setters, this also pushes the value into the viewer. That way
        /// the coordinate-system display follows the button at once.
        /// </summary>
        public void SetCoordSystem(bool coordSystem)
        {
            biCoordinateSystem.Checked = coordSystem;
            hGraphicsViewerControl.ShowCoordinateSystem = biCoordinateSystem.Checked;
        }

        public bool GetCoordSystem()
        {
            return biCoordinateSystem.Checked;
        }

        /// <summary>
        /// Only sets the ribbon toggle; GetSnapMode returns the same Checked state.
        /// </summary>
        public void SetSnapMode(bool snapMode)
        {
            biSnapMode.Checked = snapMode;
        }

        public bool GetSnapMode()
        {
            return biSnapMode.Checked;
        }

        //ObserverImplementation
        public void AddDrawing(HN_DrawingGeneratorScene scene, bool switchToNewScene)
        {
            // Raised while the tab and its page node are inserted, and cleared before the
            // selection switch. The switch to the new tab therefore runs with events unblocked.
            _blockEvents = true;
            var newTab = new SuperTabItem{Text = scene.GetDrawingName()};
            newTab.DoubleClick += superTabItem1_DoubleClick;
            newTab.Tag = scene;
            // Inserting at Tabs.Count appends. For example, with three tabs cnt is 3, and the new
            // tab lands at index 3 as the last tab.
            var cnt = mainTabStrip.Tabs.Count;
            mainTabStrip.Tabs.Insert(cnt, newTab);

            // The node is appended, just as the tab is, so tab index and node index stay equal as
            // long as the two lists were equal before.
            var nonSelectablePage = new Node(newTab.Text);
            nonSelectablePage.Tag = newTab;
            atPages.Nodes.Add(nonSelectablePage);

            _blockEvents = false;

            if (switchToNewScene)
            {
                // Setting SelectedTab to the tab that is already selected would change nothing.
                // UpdateTab is called directly here so the view still refreshes for the new scene.
                if(mainTabStrip.SelectedTab == newTab)
                {
                    UpdateTab();
                }
                else
                {
                    mainTabStrip.SelectedTab = newTab;
                    // Keeps the page tree's selection on the same index as the tab strip after the
                    // switch.
                    atPages.SelectedIndex = mainTabStrip.SelectedTabIndex;
                }
            }

            // Each call adds these handlers to the scene's events again. Adding the same scene
            // twice would run every handler twice.
            scene.GetManageScene().OnMouseClickAction += OnMouseSceneClick;
            scene.GetManageScene().OnRightClickAction += OnRightSceneClick;
            scene.GetManageScene().OnMouseButtonUpAction += OnMouseButtonUp;
            scene.GetManageScene().OnStatusMessageChange += OnStatusMessageChange;
            scene.GetManageScene().OnPluginStatusChange += OnPluginStatusChange;

            // A fresh menu is built for each added drawing and replaces the viewer's previous one.
            // The shared mnu items move into it, and Opened and Closed are hooked on the new
            // strip.
            var cms = new ContextMenuStrip();
            cms.DropShadowEnabled = false;
            cms.Items.AddRange(new ToolStripItem[] { mnuZoomWindow, mnuZoomAll, mnuCalculator, mnuInsertCrossSection, mnuInsertView, mnuInsertDXF, mnuInsertText, mnuInsertPartsList, mnuInsertImage, mnuRotateObject, mnuMirrorObject, mnuMirrorVerticallyObject, mnuMirrorHorizontallyObject, mnuInsertSnapPnt, mnuInsertVerticalSnapLines, mnuInsertHorizontalSnapLines, mnuDeleteSnapObjects, mnuDeleteObject, mnuAddSnapToObject, mnuRemoveSnap });
            cms.AutoClose = true;
            hGraphicsViewerControl.ContextMenuStrip = cms;

            cms.Opened += this.TabMenu_Opened;
            cms.Closed += this.TabMenu_Closed;
        }

        /// <summary>
        /// Same flow as AddDrawing, but the tab and its page node go in at dstIndx. dstIndx must be
        /// between 0 and the current tab count.
        /// </summary>
        public void AddDrawingOnIndex(HN_DrawingGeneratorScene scene,int dstIndx, bool switchToNewScene)
        {
            _blockEvents = true;
            var newTab = new SuperTabItem { Text = scene.GetDrawingName() };
            newTab.DoubleClick += superTabItem1_DoubleClick;
            newTab.Tag = scene;
            
            // With tabs A, B, C and dstIndx 1, the tabs become A, new, B, C. The node is inserted
            // at index 1 as well, so both lists keep the same order.
            mainTabStrip.Tabs.Insert(dstIndx, newTab);

            var nonSelectablePage = new Node(newTab.Text);
            nonSelectablePage.Tag = newTab;
            atPages.Nodes.Insert(dstIndx, nonSelectablePage);

            _blockEvents = false;

            // Same rule as in AddDrawing: UpdateTab is called directly when the new tab is already
            // selected, because reassigning SelectedTab would change nothing.
            if (switchToNewScene)
            {
                if (mainTabStrip.SelectedTab == newTab)
                {
                    UpdateTab();
                }
                else
                {
                    mainTabStrip.SelectedTab = newTab;
                    atPages.SelectedIndex = mainTabStrip.SelectedTabIndex;
                }
            }

            // Handlers are added on every call, so inserting the same scene twice would subscribe
            // it twice.
            scene.GetManageScene().OnMouseClickAction += OnMouseSceneClick;
            scene.GetManageScene().OnRightClickAction += OnRightSceneClick;
            scene.GetManageScene().OnMouseButtonUpAction += OnMouseButtonUp;
            scene.GetManageScene().OnStatusMessageChange += OnStatusMessageChange;
            scene.GetManageScene().OnPluginStatusChange += OnPluginStatusChange;
            
            // Replaces the viewer's context menu with a new strip holding the shared items.
            // Earlier strips lose these items, because an item can belong to only one strip.
            var cms = new ContextMenuStrip();
            cms.DropShadowEnabled = false;
            cms.Items.AddRange(new ToolStripItem[] { mnuZoomWindow, mnuZoomAll, mnuCalculator, mnuInsertCrossSection, mnuInsertView, mnuInsertDXF, mnuInsertText, mnuInsertPartsList, mnuInsertImage, mnuRotateObject, mnuMirrorObject, mnuMirrorVerticallyObject, mnuMirrorHorizontallyObject, mnuInsertSnapPnt, mnuInsertVerticalSnapLines, mnuInsertHorizontalSnapLines, mnuDeleteSnapObjects, mnuDeleteObject, mnuAddSnapToObject, mnuRemoveSnap });
            cms.AutoClose = true;
            hGraphicsViewerControl.ContextMenuStrip = cms;

            cms.Opened += this.TabMenu_Opened;
            cms.Closed += this.TabMenu_Closed;
        }

        /// <summary>
        /// The presenter updates item visibility first. The method then rebuilds the
        /// plugin-supplied items, applies the stored selection flags and check marks, and starts
        /// the 200 ms viewer timer, which TabMenu_Closed stops.
        /// </summary>
        private void TabMenu_Opened(object sender, EventArgs e)
        {
            _presenter.UpdatePopupMenuItemsVisibility();

            var cms = (sender as ContextMenuStrip);

            var Externals = this.hGraphicsViewerControl.PluginManager.GetMenuItems();

            // Walks backwards so that RemoveAt does not shift items still to be visited. Any item
            // with a Tag, such as the "Ext" items added below on an earlier opening, is removed so
            // they do not pile up.
            for (var i = cms.Items.Count - 1; i >= 0; i--)
            {
                if (cms.Items[i].Tag != null)
                {
                    cms.Items.RemoveAt(i);
                }
            }

            // A null list from the plugin manager only means no plugin items are added. The rest
            // of the method still runs.
            if (Externals != null)
            {
                foreach (IMenuItem menuItem in Externals)
                {
                    // The caption is translated from the item's dictionary and code, with Message
                    // passed as well. Tag is set to "Ext" so the loop above removes the item on
                    // the next opening.
                    var newItem = new ToolStripMenuItem()
                    {
                        Text = Translation.amadeusTranslationInterface.TranslateMessage(menuItem.TranslationDictionary, menuItem.TranslationCode, menuItem.Message),
                        ImageScaling = ToolStripItemImageScaling.None,
                        Tag = "Ext"
                    };

                    // Only the three known icon names get an image. Any other name leaves the item
                    // without one.
                    switch (menuItem.Icon)
                    {
                        case "CreateGroup":
                            newItem.Image = Resources.GroupObjects;
                            break;
                        case "DissolveGroup":
                            newItem.Image = Resources.Ungroup;
                            break;
                        case "DisconnectGroup":
                            newItem.Image = Resources.Disconnect;
                            break;
                    }

                    //Clik handler for executing menuItem Action
                    newItem.Click += (object s, EventArgs ev) => menuItem.Action();
                    cms.Items.Add(newItem);
                }
            }

            // These assignments come after UpdatePopupMenuItemsVisibility, so for these five items
            // the stored selection flags decide what is shown.
            mnuDeleteObject.Visible = _canRemove;
            mnuRotateObject.Visible = _canRotate;
            mnuMirrorObject.Visible = _canMirror;
            mnuMirrorVerticallyObject.Visible = _canMirrorVertically;
            mnuMirrorHorizontallyObject.Visible = _canMirrorHorizontally;

            // Until the snap-points plugin exists, the remove-snap item stays hidden. Once it
            // exists, the plugin decides whether a snap point can be removed.
            if (_moveWithSnapPointsPlugin == null)
            {
                mnuRemoveSnap.Visible = false;
            }
            else
            {
                mnuRemoveSnap.Visible = _moveWithSnapPointsPlugin.CanRemoveSnapPoint();
            }

            // The add-snap entry is shown only while the presenter reports snap mode as active.
            mnuAddSnapToObject.Visible = _presenter.SnapModeActive();

            // Copies the ribbon toggle states into the menu's check marks, so both show the same
            // insert and remove snap tool.
            mnuInsertSnapPnt.Checked = biInsertPoint.Checked;
            mnuInsertVerticalSnapLines.Checked = biInsertSnapVertical.Checked;
            mnuInsertHorizontalSnapLines.Checked = biInsertSnapHorizontal.Checked;
            mnuDeleteSnapObjects.Checked = biRemoveSnap.Checked;
            // A new 200 ms timer is created on every opening and replaces the static reference.
            // Its Elapsed calls GraphicsViewerTimer on a thread-pool thread until the menu closes.
            _graphicsViewerTimer = new System.Timers.Timer(200);
            _graphicsViewerTimer.Elapsed += this.GraphicsViewerTimer;
            _graphicsViewerTimer.Start();
        }

        private void TabMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Stops the timer started by the most recent opening. This handler is hooked on every
            // context menu that AddDrawing builds.
            _graphicsViewerTimer.Stop();
        }

    #endregion
    }
}
