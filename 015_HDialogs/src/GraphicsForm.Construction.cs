/*
 * Sets up and runs the drawing-generator control: a tab strip of drawing scenes, a graphics viewer
 * with scene plugins, ribbon buttons and context menus. The constructor builds the add-tab button,
 * hooks viewer mouse and drag events, sets up the context menu and splitter persistence, and then
 * creates the plugins and translates the labels. When a tool plugin changes its active state,
 * OnPluginActiveStateChanged disables the other plugins and keeps the tool's ribbon button checked
 * to match. Page and object copy or paste goes through the shared _copyPasteTask: while it runs,
 * new work is queued with SetActionOnFinish instead of starting at once. CleanUpScene tears the
 * control down, and OnLayoutEnd restores the layout and fits the scene.
 */
namespace HDialogs
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Diagnostics;

    using HGraphicsViewer;
    using System.Drawing;
    using System.Timers;
    using HDrawingGeneratorContainer;
    using Presentation.Winforms;
    using Presentation.Winforms.CadModule;
    using Presentation.Winforms.Translation;
    using System.Drawing.Imaging;

    using DevComponents.AdvTree;
    using DevComponents.DotNetBar;
    using HDialogsDataModels;
    using System.Threading.Tasks;
    using HDialogs.Utils;
    using ScenePlugins;

    public partial class GraphicsForm : UserControl, IHN_DrawingGeneratorView
    {
        /// <summary>
        /// Wiring happens in a fixed order. InitializeComponent must come first, because every
        /// later step touches controls it creates.
        /// </summary>
        public GraphicsForm()
        {
            InitializeComponent();
            // Removes any tabs the designer created, so the strip starts empty before scenes are
            // added.
            mainTabStrip.Tabs.Clear();

            // Hides the strip's built-in menu box, so the add-tab button appended below is the
            // extra control-box item the user sees.
            mainTabStrip.ControlBox.MenuBox.Visible = false;

            ButtonItem addTabBtn = new ButtonItem
            {
                Image = Properties.Resources.AddTab,
                ImageFixedSize = new Size(16, 16),
                ColorTable = eButtonColor.Flat
            };

            addTabBtn.Click += new EventHandler(AddTabClick);

            mainTabStrip.ControlBox.SubItems.Add(addTabBtn);

            MouseWheel += GraphicsForm_MouseWheel;

            // AllowDrop must be true for the viewer to raise the DragEnter and DragDrop events
            // hooked on the next lines.
            hGraphicsViewerControl.AllowDrop = true;
            hGraphicsViewerControl.onMouseMoveChanged += new HGraphicsViewer.MouseMoveHandler(hGraphicsViewerControl_onMouseMoveChanged);
            hGraphicsViewerControl.DragDrop += GraphicsViewer_DragDrop;
            hGraphicsViewerControl.DragEnter += GraphicsViewer_DragEnter;

            InitializeContextMenu();

            // All object edit capabilities start false. Remove, group, dissolve, rotate and mirror
            // stay unavailable until something sets these flags.
            _canRemove = false;
            _canGroup = false;
            _canDisolveGroup = false;
            _canRotate = false;
            _canMirror = false;
            _canMirrorHorizontally = false;
            _canMirrorVertically = false;

            // The splitter position is stored under the given key. AutoSaveOnMove saves it
            // whenever the splitter moves, CleanUpScene saves it once more, and OnLayoutEnd reads
            // it back.
            _spliterDistanceManager = new HDialogs.Utils.SpliterDistanceManager(splitContainer1, "Dlg_WU_DrawingGenerator");
            _spliterDistanceManager.AutoSaveOnMove = true;

            // Plugins are created before Translate. Both rely on ribbon buttons such as
            // biHatchMode that InitializeComponent has already built.
            InitializePlugins();
            Translate();
        }

        /// <summary>
        /// The snap line and point handler reads this field each time the event fires, not when the
        /// handler is attached. While the field is null, OnPluginActiveStateChanged skips the
        /// button update.
        /// </summary>
        private DevComponents.DotNetBar.ButtonItem _snapLineAndPointButton;

        /// <summary>
        /// The constructor flag is true for the selection, snap and sketch plugins and false for
        /// the rest. Only the tool plugins subscribed below update a ribbon button. The
        /// modificator, selection, snap, sketch and custom snap point plugins are not linked to
        /// one.
        /// </summary>
        private void InitializePlugins()
        {
            _modificatorPlugin = new ModificatorPlugin(false);
            _selectionPlugin = new SelectionPlugin(true);
            // A selection change refreshes which popup menu items are visible and then loads the
            // presenter's current property into the property panel.
            _selectionPlugin.OnSelected += _selectionPlugin_OnSelected;

            _snapPlugin = new SnapPlugin(true);
            _lineDistancePlugin = new LineDistancePlugin(false);
            _hatchPlugin = new HatchPluginManaged(false);
            _sketchPlugin = new EditSketchPlugin(true);
            _createCustomSnapPointPlugin = new CreateCustomSnapPointPlugin(false);
            _drawLinePlugin = new DrawLinePlugin(false);
            _drawRectanglePlugin = new DrawRectanglePlugin(false);
            _drawCirclePlugin = new DrawCirclePlugin(false);
            _drawPolylinePlugin = new DrawPolylinePlugin(false);
            _moveWithSnapPointsPlugin = new MoveWithSnapPointsPlugin(false);
            _snapLineAndPointPlugin = new SnapLineAndPointPlugin(false);
            _filletPlugin = new FilletPlugin(false);
            _aluminiumSheetPlugin = new DrawAluminiumSheetPlugin(false);

            // Fills the hatch gallery from the global hatch list so the hatch button has choices
            // before the hatch plugin is used.
            biHatchMode.AddHatchesToGallery(HN_GlobalTool.GetInstance().CreateListOfHatches());
            // Each handler passes its own tool's ribbon button. Example: when the circle tool
            // becomes active, other plugins are disabled and biDrawCircle becomes checked; when it
            // ends, the earlier enabled states come back and biDrawCircle is unchecked.
            _drawCirclePlugin.OnActiveStateChanged += (state, sender) => { OnPluginActiveStateChanged(state, sender, biDrawCircle); };
            _drawRectanglePlugin.OnActiveStateChanged += (state, sender) => { OnPluginActiveStateChanged(state, sender, biDrawRectangle); };
            _drawLinePlugin.OnActiveStateChanged += (state, sender) => { OnPluginActiveStateChanged(state, sender, biDrawLine); };
            _lineDistancePlugin.OnActiveStateChanged += (state, sender) => { OnPluginActiveStateChanged(state, sender, biLinearDistance); };
            // The snap line and point tool is bound to the button of the mode last chosen, which
            // the click handlers that set its mode record.
            _snapLineAndPointPlugin.OnActiveStateChanged += (state, sender) => { OnPluginActiveStateChanged(state, sender, _snapLineAndPointButton); };
            _drawPolylinePlugin.OnActiveStateChanged += (state, sender) => { OnPluginActiveStateChanged(state, sender, biDrawPolyline); };
            _hatchPlugin.OnActiveStateChanged += (state, sender) => { OnPluginActiveStateChanged(state, sender, biHatchMode); };
            _filletPlugin.OnActiveStateChanged += (state, sender) => { OnPluginActiveStateChanged(state, sender, biFillet); };
            _aluminiumSheetPlugin.OnActiveStateChanged += (state, sender) => { OnPluginActiveStateChanged(state, sender, biAluminiumSheet); };
            // The move-with-snap-points tool reports its state on the biSnapMode button, not on a
            // button named after itself.
            _moveWithSnapPointsPlugin.OnActiveStateChanged += (state, sender) => { OnPluginActiveStateChanged(state, sender, biSnapMode); };
        }

        #region Private Members

        /// <summary>
        /// Starts at the scene origin, so it holds a defined value before the first mouse move.
        /// </summary>
        private PointF _currentMouseScenePosition = new PointF(0, 0);

        private Point _imageLocation = new Point(13, 5);
        private Point _imgHitArea = new Point(13, 2);

        // Used for dragDrop
        int dragIndex = -1;

        /// <summary>
        /// Starts as an empty list, never null, so code that walks it needs no null check.
        /// </summary>
        private List<HN_Property> _allProperties = new List<HN_Property>();

        #endregion

        #region Private Method

        /// <summary>
        /// Keeps the plugin manager, the ribbon button and the scene in step for one tool.
        /// Activating disables every other plugin and then explicitly re-activates the sender.
        /// Deactivating restores the enabled states the manager had recorded. The scene is redrawn
        /// in both cases.
        /// </summary>
        private void OnPluginActiveStateChanged(bool active, ScenePlugin sender, DevComponents.DotNetBar.ButtonItem button)
        {
            if (active)
            {
                hGraphicsViewerControl.PluginManager.DisableAllPluginsExcept(sender);
                sender.SetActive(true);
            }
            else
            {
                hGraphicsViewerControl.PluginManager.RestorePluginsEnabled();
            }

            if (button != null)
            {
                // The event may arrive on a thread other than the button's. Invoke then runs the
                // update synchronously on the UI thread. In both branches Checked is written only
                // when it differs from the new state.
                if (button.InvokeRequired)
                {
                    button.Invoke((MethodInvoker)delegate
                    {
                        if (button.Checked != active) button.Checked = active;
                    });
                }
                else
                {
                    if (button.Checked != active) button.Checked = active;
                }
            }

            hGraphicsViewerControl.RefreshScene();
        }

        /// <summary>
        /// Menu visibility is updated before the property panel. Both read the presenter's view of
        /// the new selection.
        /// </summary>
        void _selectionPlugin_OnSelected(object sender, EventArgs e)
        {
            _presenter.UpdatePopupMenuItemsVisibility();
            SetProperty(_presenter.GetProperty());
        }

        private void AddTabClick(object sender, EventArgs e)
        {
            // The presenter creates the scene, and the viewer is then repainted to show it.
            _presenter.CreateNewScene();
            hGraphicsViewerControl.Refresh();
        }

        /// <summary>
        /// Copies the given scenes to the clipboard inside a modal progress dialog. ShowDialog
        /// blocks until that dialog closes, so for a cut the tabs are removed only after the copy
        /// has finished. Setting _taskSelectionChanged lets a later CopySelectedObject call pass
        /// its early check.
        /// </summary>
        private void CopyMultiplePagesAction(List<HN_DrawingGeneratorScene> scenes, List<Node> pages, bool isCut)
        {
            Clipboard.Clear();
            _taskSelectionChanged = true;

            var form = new Dlg_WF_CopyingProgress(() => _presenter.CopyTabsToClipboard(this, CopyPasteTask.GetClipboardInsertAction(), scenes));
            form.ShowDialog();

            if (isCut)
            {
                foreach (var page in pages)
                {
                    // Each page node's Tag must hold the SuperTabItem of its tab; otherwise the
                    // cast throws InvalidCastException.
                    SuperTabItem tab = (SuperTabItem)page.Tag;
                    mainTabStrip.Tabs.Remove(tab);
                }
            }
        }

        private void CopyMultiplePages()
        {
            // _isCut is copied into a local, so a deferred action uses the cut or copy choice made
            // at this moment even if the field changes before the task finishes.
            bool isCut = _isCut;
            List<Node> pages = this.GetSelectedPages();
            List<HN_DrawingGeneratorScene> scenes = new List<HN_DrawingGeneratorScene>();
            foreach (Node page in pages)
            {
                SuperTabItem tab = (SuperTabItem)page.Tag;
                // Each tab's Tag must hold its HN_DrawingGeneratorScene; the scenes are gathered
                // in the same order as the selected pages.
                scenes.Add((HN_DrawingGeneratorScene)tab.Tag);
            }

            // If a copy or paste task is still running, this copy is queued to run when it
            // finishes instead of running alongside it. Example: copying two pages during a paste
            // makes the paste complete first, and then both scenes go to the clipboard.
            if (_copyPasteTask != null && _copyPasteTask.Status == TaskStatus.Running)
            {
                _copyPasteTask.SetActionOnFinish(() => CopyMultiplePagesAction(scenes, pages, isCut), this);
                return;
            }

            CopyMultiplePagesAction(scenes, pages, isCut);

        }

        /// <summary>
        /// A queued action does not create a new task; it runs when the current one finishes. A new
        /// CopyPasteTask replaces _copyPasteTask only when no task is running.
        /// </summary>
        private void PasteMultiplePages(Action action)
        {
            // If copying paste is running wait for it to finish than do the task
            if (_copyPasteTask != null && _copyPasteTask.Status == TaskStatus.Running)
            {
                _copyPasteTask.SetActionOnFinish(action, this);
                return;
            }

            // Otherwise run the task right away
            _copyPasteTask = new CopyPasteTask(action, this);
            _copyPasteTask.Start();

        }

        private void biCopyMultiple_Click(object sender, EventArgs e)
        {
            return;
        }

        private void PasteTabClick(object sender, EventArgs e)
        {
        }

        private void hGraphicsViewerControl_onMouseLeaveChanged()
        {
            // The null check covers a viewer with no context menu assigned; in that case leaving
            // the viewer does nothing.
            if (hGraphicsViewerControl.ContextMenuStrip != null)
                hGraphicsViewerControl.ContextMenuStrip.Hide();
        }

        /// <summary>
        /// Hides the viewer's context menu once the cursor has left it. A System.Timers timer fires
        /// on a thread-pool thread, so the work is marshalled to the UI thread with Invoke, and
        /// IsHandleCreated is checked first because Invoke needs a window handle. ContextMenuStrip
        /// is read without a null check, so it must be set while the timer runs.
        /// </summary>
        private void GraphicsViewerTimer(object sender, ElapsedEventArgs e)
        {
            if (hGraphicsViewerControl.IsHandleCreated)
            {
                hGraphicsViewerControl.Invoke(new MethodInvoker(delegate ()
                {
                    Point mouse = hGraphicsViewerControl.ContextMenuStrip.PointToClient(Cursor.Position);
                    // The first test uses coordinates relative to the menu, with a 10-pixel
                    // margin, against the viewer's size. Only when this test fails does the method
                    // check activation and the viewer bounds.
                    if (mouse.X < -10 || mouse.Y < -10 || mouse.X + 10 > hGraphicsViewerControl.Width || mouse.Y + 10 > hGraphicsViewerControl.Height)
                    {
                        if (!ApplicationIsActivated())
                        {
                            hGraphicsViewerControl.ContextMenuStrip.Hide();
                            return;
                        }
                        // The second test uses viewer coordinates with no margin. Example: for a
                        // 400 by 300 viewer, a cursor at (410, 50) has X greater than Width, so
                        // the menu is hidden.
                        mouse = hGraphicsViewerControl.PointToClient(Cursor.Position);
                        if (mouse.X < 0 || mouse.Y < 0 || mouse.X > hGraphicsViewerControl.Width || mouse.Y > hGraphicsViewerControl.Height)
                        {
                            hGraphicsViewerControl.ContextMenuStrip.Hide();
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// Uses the Win32 foreground window and its owning process id. The result is true only when
        /// the foreground window belongs to this process, including any of its windows other than
        /// this control. GetForegroundWindow returns zero when no window is in the foreground.
        /// </summary>
        public static bool ApplicationIsActivated()
        {
            var activatedHandle = GetForegroundWindow();
            if (activatedHandle == IntPtr.Zero)
            {
                return false;       // No window is currently activated
            }

            var procId = Process.GetCurrentProcess().Id;
            int activeProcId;
            GetWindowThreadProcessId(activatedHandle, out activeProcId);

            return activeProcId == procId;
        }

        private void CopySelectedObject()
        {
            // Nothing is copied unless _taskSelectionChanged is set. CopyMultiplePagesAction sets
            // it.
            if (!_taskSelectionChanged) return;

            // As with page copies, a running copy or paste task makes this copy wait until the
            // task finishes.
            if (_copyPasteTask != null && _copyPasteTask.Status == TaskStatus.Running)
            {
                _copyPasteTask.SetActionOnFinish(() => CopySelectedObjectAction(), this);
                return;
            }

            CopySelectedObjectAction();
        }


        #endregion


        /// <summary>
        /// Replaces control texts inside a Begin and End pair for the CADMODULE category. Each call
        /// passes a numeric id with the current text. Menu items and ribbon buttons for the same
        /// command share an id, for example mnuZoomWindow and biZoomWindow, so they show the same
        /// wording.
        /// </summary>
        private void Translate()
        {
            string cat = "CADMODULE";
            Translation trans = Translation.amadeusTranslationInterface;
            trans.Begin(cat);

            this.mnuZoomWindow.Text = trans.TranslateMessage(cat, 25, this.mnuZoomWindow.Text);
            this.mnuZoomAll.Text = trans.TranslateMessage(cat, 23, this.mnuZoomAll.Text);
            this.mnuCalculator.Text = trans.TranslateMessage(cat, 43, this.mnuCalculator.Text);
            this.mnuInsertCrossSection.Text = trans.TranslateMessage(cat, 6, this.mnuInsertCrossSection.Text);
            this.mnuInsertView.Text = trans.TranslateMessage(cat, 7, this.mnuInsertView.Text);
            this.mnuInsertDXF.Text = trans.TranslateMessage(cat, 10, this.mnuInsertDXF.Text);
            this.mnuInsertText.Text = trans.TranslateMessage(cat, 11, this.mnuInsertText.Text);
            this.mnuInsertPartsList.Text = trans.TranslateMessage(cat, 8, this.mnuInsertPartsList.Text);
            this.mnuInsertImage.Text = trans.TranslateMessage(cat, 9, this.mnuInsertImage.Text);
            this.mnuRotateObject.Text = trans.TranslateMessage(cat, 45, this.mnuRotateObject.Text);
            this.mnuMirrorObject.Text = trans.TranslateMessage(cat, 46, this.mnuMirrorObject.Text);
            this.mnuMirrorVerticallyObject.Text = trans.TranslateMessage(cat, 117, this.mnuMirrorVerticallyObject.Text);
            this.mnuMirrorHorizontallyObject.Text = trans.TranslateMessage(cat, 118, this.mnuMirrorHorizontallyObject.Text);
            this.mnuInsertSnapPnt.Text = trans.TranslateMessage(cat, 18, this.mnuInsertSnapPnt.Text);
            this.mnuInsertVerticalSnapLines.Text = trans.TranslateMessage(cat, 17, this.mnuInsertVerticalSnapLines.Text);
            this.mnuInsertHorizontalSnapLines.Text = trans.TranslateMessage(cat, 16, this.mnuInsertHorizontalSnapLines.Text);
            this.mnuDeleteSnapObjects.Text = trans.TranslateMessage(cat, 19, this.mnuDeleteSnapObjects.Text);
            this.mnuDeleteObject.Text = trans.TranslateMessage(cat, 2, this.mnuDeleteObject.Text);
            this.biUndo.Text = trans.TranslateMessage(cat, 0, this.biUndo.Text);
            this.biRedo.Text = trans.TranslateMessage(cat, 1, this.biRedo.Text);
            this.biCopy.Text = trans.TranslateMessage(cat, 3, this.biCopy.Text);
            this.biCut.Text = trans.TranslateMessage(cat, 5, this.biCut.Text);
            this.biPaste.Text = trans.TranslateMessage(cat, 4, this.biPaste.Text);
            this.biInsertCS.Text = trans.TranslateMessage(cat, 6, this.biInsertCS.Text);
            this.biInsertCS.Tooltip = trans.TranslateMessage(cat, 104, this.biInsertCS.Tooltip);
            this.biInsertView.Text = trans.TranslateMessage(cat, 7, this.biInsertView.Text);
            this.biInsertView.Tooltip = trans.TranslateMessage(cat, 105, this.biInsertView.Tooltip);
            this.biInsertImage.Text = trans.TranslateMessage(cat, 9, this.biInsertImage.Text);
            this.biInsertImage.Tooltip = trans.TranslateMessage(cat, 107, this.biInsertImage.Tooltip);
            this.biInsertDxf.Text = trans.TranslateMessage(cat, 10, this.biInsertDxf.Text);
            this.biInsertDxf.Tooltip = trans.TranslateMessage(cat, 10, this.biInsertDxf.Tooltip);
            this.biInsertText.Text = trans.TranslateMessage(cat, 11, this.biInsertText.Text);
            this.biInsertText.Tooltip = trans.TranslateMessage(cat, 11, this.biInsertText.Tooltip);
            this.biRemove.Text = trans.TranslateMessage(cat, 2, this.biRemove.Text);
            this.biInsertPoint.Text = trans.TranslateMessage(cat, 18, this.biInsertPoint.Text);
            this.biInsertPL.Text = trans.TranslateMessage(cat, 8, this.biInsertPL.Text);
            this.biInsertPL.Tooltip = trans.TranslateMessage(cat, 106, this.biInsertPL.Tooltip);
            this.biPrint.Text = trans.TranslateMessage(cat, 12, this.biPrint.Text);
            this.biPrint.Tooltip = trans.TranslateMessage(cat, 12, this.biPrint.Tooltip);
            this.biExportDwg.Text = trans.TranslateMessage(cat, 14, this.biExportDwg.Text);
            this.biExportDwg.Tooltip = trans.TranslateMessage(cat, 14, this.biExportDwg.Tooltip);
            this.biDwgParamters.Text = trans.TranslateMessage(cat, 13, this.biDwgParamters.Text);
            this.biDwgParamters.Tooltip = trans.TranslateMessage(cat, 13, this.biDwgParamters.Tooltip);
            this.biExportDxf.Text = trans.TranslateMessage(cat, 15, this.biExportDxf.Text);
            this.biExportDxf.Tooltip = trans.TranslateMessage(cat, 15, this.biExportDxf.Tooltip);
            this.biInsertSnapVertical.Text = trans.TranslateMessage(cat, 17, this.biInsertSnapVertical.Text);
            this.biInsertSnapHorizontal.Text = trans.TranslateMessage(cat, 16, this.biInsertSnapHorizontal.Text);
            this.biContructionLines.Text = trans.TranslateMessage(cat, 20, this.biContructionLines.Text);
            this.biZoomAll.Text = trans.TranslateMessage(cat, 23, this.biZoomAll.Text);
            this.biZoomIn.Text = trans.TranslateMessage(cat, 47, this.biZoomIn.Text);
            this.biZoomOut.Text = trans.TranslateMessage(cat, 48, this.biZoomOut.Text);
            this.biShowLines.Text = trans.TranslateMessage(cat, 21, this.biShowLines.Text);
            this.biShowLines.Tooltip = trans.TranslateMessage(cat, 21, this.biShowLines.Tooltip);
            this.biShowPoints.Text = trans.TranslateMessage(cat, 22, this.biShowPoints.Text);
            this.biShowPoints.Tooltip = trans.TranslateMessage(cat, 22, this.biShowPoints.Tooltip);

            this.rbActions.Text = trans.TranslateMessage(cat, 36, this.rbActions.Text);
            this.rbInsert.Text = trans.TranslateMessage(cat, 37, this.rbInsert.Text);
            this.rbOutput.Text = trans.TranslateMessage(cat, 38, this.rbOutput.Text);
            this.rbZoom.Text = trans.TranslateMessage(cat, 40, this.rbZoom.Text);
            this.rbModes.Text = trans.TranslateMessage(cat, 41, this.rbModes.Text);
            this.rbDraw.Text = trans.TranslateMessage(cat, 42, this.rbDraw.Text);

            this.biRemoveSnap.Text = trans.TranslateMessage(cat, 19, this.biRemoveSnap.Text);
            this.biSnapMode.Text = trans.TranslateMessage(cat, 26, this.biSnapMode.Text);
            this.biLinearDistance.Text = trans.TranslateMessage(cat, 28, this.biLinearDistance.Text);
            this.biDrawLine.Text = trans.TranslateMessage(cat, 33, this.biDrawLine.Text);
            this.biDrawRectangle.Text = trans.TranslateMessage(cat, 34, this.biDrawRectangle.Text);
            this.biDrawCircle.Text = trans.TranslateMessage(cat, 35, this.biDrawCircle.Text);
            this.biDrawPolyline.Text = trans.TranslateMessage(cat, 128, this.biDrawPolyline.Text);
            this.biSelectionMode.Text = trans.TranslateMessage(cat, 32, this.biSelectionMode.Text);
            this.biRenderMode.Text = trans.TranslateMessage(cat, 24, this.biRenderMode.Text);
            this.biZoomWindow.Text = trans.TranslateMessage(cat, 25, this.biZoomWindow.Text);

            this.tpDataTypes.Text = trans.TranslateMessage(cat, 79, this.tpDataTypes.Text);
            this.tpProperties.Text = trans.TranslateMessage(cat, 80, this.tpProperties.Text);

            this.tpPages.Text = trans.TranslateMessage(cat, 87, this.tpPages.Text);
            this.lPages.Text = trans.TranslateMessage(cat, 88, this.lPages.Text);
            this.bNewPage.Text = trans.TranslateMessage(cat, 89, this.bNewPage.Text);

            this.biCoordinateSystem.Text = trans.TranslateMessage(cat, 116, this.biCoordinateSystem.Text);
            this.biLayer.Text = trans.TranslateMessage(cat, 129, this.biLayer.Text);
            this.biHatchMode.Text = trans.TranslateMessage(cat, 130, this.biHatchMode.Text);
            this.biFillet.Text = trans.TranslateMessage(cat, 131, this.biFillet.Text);


            this.contextMnAtPagesCopy.Text = trans.TranslateMessage(cat, 3, this.contextMnAtPagesCopy.Text);
            this.contextMnAtPagesPaste.Text = trans.TranslateMessage(cat, 4, this.contextMnAtPagesPaste.Text);
            this.contextMnAtPagesDelete.Text = trans.TranslateMessage(cat, 2, this.contextMnAtPagesDelete.Text);
            this.contextMnAtPagesInsert.Text = trans.TranslateMessage(cat, 37, this.contextMnAtPagesInsert.Text);
            this.contextMnAtPagesCut.Text = trans.TranslateMessage(cat, 5, this.contextMnAtPagesCut.Text);

            this.mnuAddSnapToObject.Text = trans.TranslateMessage(cat, 114, this.mnuAddSnapToObject.Text);
            this.mnuRemoveSnap.Text = trans.TranslateMessage(cat, 115, this.mnuRemoveSnap.Text);

            // These strings are stored in fields for later use rather than shown now. Because no
            // control text exists for them, literal defaults are passed in its place.
            _deleteMessageBoxTitle = trans.TranslateMessage(cat, 109, "_Delete");
            _deleteMessageBoxContent = trans.TranslateMessage(cat, 110, "_Are you sure you want to delete this drawing");
            _deleteFewMessageBoxContent = trans.TranslateMessage(cat, 111, "_Are you sure you want to delete selected drawings");

            this.biSnapTools.Text = trans.TranslateMessage(cat, 122, this.biSnapTools.Text);

            this.biAluminiumSheet.Text = trans.TranslateMessage(cat, 135, this.biAluminiumSheet.Text);
            this.tpAdditional.Text = trans.TranslateMessage(cat, 150, this.tpAdditional.Text);
            trans.End();
        }

        /// <summary>
        /// Shows the message in the status strip label, replacing the previous text.
        /// </summary>
        private void OnStatusMessageChange(String message)
        {
            this.tsslMessage.Text = message;
        }

        /// <summary>
        /// The plugin name is not used; any status change makes the presenter deactivate its tools.
        /// </summary>
        private void OnPluginStatusChange(String pluginName)
        {
            _presenter.DeactivateTools();
        }




        private void OnMouseButtonUp()
        {

            // After each mouse release, the additional-articles picker is set to the article the
            // presenter reports as current.
            dlg_WU_AdditionalArticlesPicker1.SetCurrentAdditionalArticle(_presenter.GetCurrentAdditionalArticle());

        }

        private void OnMouseSceneClick()
        {
            // Clear last key pressed on mouse click
            this.lastKey = Keys.None;
            // Any scene click also hides the viewer's context menu.
            this.hGraphicsViewerControl.ContextMenuStrip.Hide();
        }


        private void CloseSelectedRibbonPopup(RibbonBar ribbonBar)
        {
            ribbonBar.CloseOverflowPopup();
        }

        /// <summary>
        /// Closes the overflow popups of the modes, draw, zoom and output bars, except the one
        /// passed in. Example: passing rbDraw closes the modes, zoom and output popups. rbActions
        /// and rbInsert are never touched here.
        /// </summary>
        private void CloseAllRibbonPopupsExeptOne(RibbonBar ribbonBar)
        {
            if (ribbonBar != this.rbModes)
            {
                this.rbModes.CloseOverflowPopup();
            }

            if (ribbonBar != this.rbDraw)
            {
                this.rbDraw.CloseOverflowPopup();
            }

            if (ribbonBar != this.rbZoom)
            {
                this.rbZoom.CloseOverflowPopup();
            }

            if (ribbonBar != this.rbOutput)
            {
                this.rbOutput.CloseOverflowPopup();
            }
        }

        private void OnRightSceneClick()
        {
        }

        public void SetActiveTab(int index)
        {
            // While the first tab is selected and index is 0, setting SelectedTabIndex to 0 would
            // not change anything and so would not refresh it. UpdateTab therefore runs directly
            // in that case.
            if (this.mainTabStrip.SelectedTabIndex == 0 && index == 0)  //just to make sure it refreshes properly the first time
            {
                this.UpdateTab();
                this.atPages.SelectedIndex = 0;
            }
            else
            {
                this.mainTabStrip.SelectedTabIndex = index;
                // The page list is set to the same index as the tab strip, so page positions must
                // match tab positions.
                this.atPages.SelectedIndex = index;
            }
        }

        public void OpenView()
        {
            Show();
        }

        public void ZoomWindow()
        {
            hGraphicsViewerControl.ZoomWindowMode();
        }

        public void ZoomAll()
        {
            hGraphicsViewerControl.ZoomAll();
        }

        public void ZoomIn()
        {
            hGraphicsViewerControl.ZoomIn();
        }

        public void ZoomOut()
        {
            hGraphicsViewerControl.ZoomOut();
        }

        public void LoadTextures()
        {
            // Needs a selected tab whose Tag is a drawing scene. With no tab selected, SelectedTab
            // is null and the call throws.
            hGraphicsViewerControl.LoadTextures(((HN_DrawingGeneratorScene)this.mainTabStrip.SelectedTab.Tag).GetManageScene());
        }

        /// <summary>
        /// Tears the control down, and the viewer field is null afterwards, so no viewer-based
        /// method such as ZoomAll may be called after this. _blockEvents is raised only around
        /// clearing the tabs. The timer is stopped before the viewer is disposed, because
        /// GraphicsViewerTimer dereferences the viewer field.
        /// </summary>
        public void CleanUpScene()
        {
            _blockEvents = true;
            mainTabStrip.Tabs.Clear();
            _blockEvents = false;

            _sketchPlugin = null;

            if (_graphicsViewerTimer != null)
                _graphicsViewerTimer.Stop();

            // Close graphics viewer control
            this.hGraphicsViewerControl.Dispose();
            this.hGraphicsViewerControl = null;

            DrawingTypePicker.ReleaseScene();
            dlg_WU_AdditionalArticlesPicker1.ReleaseScene();

            // Save window setting
            _spliterDistanceManager.SaveWindowSettings();
        }

        public void OnLayoutEnd()
        {
            // The saved splitter position is restored first, and the scene is then zoomed to fit
            // the viewer at the size it has at that point.
            _spliterDistanceManager.RestoreWindowSettings();
            ZoomAll();
        }
    }
}
