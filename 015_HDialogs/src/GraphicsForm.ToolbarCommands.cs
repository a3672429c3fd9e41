/*
 * Connects the drawing editor's toolbar buttons, hotkeys and scene plugins to the presenter, which
 * does the actual editing of the active drawing scene. Each command reads the scene from the
 * selected tab's Tag and then calls the presenter or the graphics viewer. Scene tools are kept
 * mutually exclusive in two ways: through the shared _pluginToDeactivate slot, and through
 * state-change handlers that sync toolbar buttons and switch the viewer's plugins on or off. The
 * _pluginsDuringUpdate flag stops those handlers from cascading into each other. UpdateTab must
 * run after a tab switch, since it rebinds the viewer, saves the plugin snapshot that
 * SetDefaultPluginStates later restores, and re-raises the active tool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading.Tasks;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using HGraphicsViewer;
using ScenePlugins;
using Presentation.Winforms.Translation;
using HDialogs.Utils;
using HClipboard;
using HDialogsDataModels;

namespace HDialogs
{
    public partial class GraphicsForm : UserControl, HDrawingGeneratorContainer.IHN_DrawingGeneratorView
    {
        /// <summary>
        /// Copies the selection of the active tab's scene through a modal progress dialog;
        /// ShowDialog blocks until the dialog closes, so the copy has finished or been abandoned by
        /// the time this returns.
        /// </summary>
        private void CopySelectedObjectAction() {
            // Clearing first means a paste can no longer pick up older clipboard data, such as a
            // DWG file name, while the new copy is pending.
            Clipboard.Clear();

            _taskSelectionChanged = false;
            // The clipboard insert action passed to the presenter is the step that places the
            // copied items on the clipboard.
            new Presentation.Winforms.CadModule.Dlg_WF_CopyingProgress(() => {
                _presenter.CopySelectedObjects(((HDrawingGeneratorContainer.HN_DrawingGeneratorScene)mainTabStrip.SelectedTab.Tag).GetManageScene(), this,
                                                CopyPasteTask.GetClipboardInsertAction());
            }).ShowDialog();
        }

        /// <summary>
        /// \~english Removes currently selected graphical object from the scene. Draw all the scene again with a removed object
        /// through the default graphical viewer. The method also updates all objects properties using 
        /// <operation>this.SetProperty(this._presenter.GetProperty())</operation> action.
        /// \~russian \~russian Удаляет выбранные объекты из сцены и перерисовывает её.
        /// Метод также обновляет свойства объектов при помощи <operation>this.SetProperty(this._presenter.GetProperty())</operation>.
        /// </summary>
        private void RemoveSelectedObject()
        {
            // When the page tree has focus, Delete removes whole pages after a Yes/No confirmation
            // and leaves the scene selection untouched.
            if (atPages.Focused)
            {
                string msg = _deleteMessageBoxContent;
                // With two or more pages selected, the plural wording of the confirmation text is
                // used.
                if (atPages.SelectedNodes.Count > 1)
                {
                    msg = _deleteFewMessageBoxContent;
                }

                if (MessageBox.Show(msg, _deleteMessageBoxTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    RemoveSelectedPages();
                }

                return;
            }

            // The selection plugin deletes its own picked items first, using the presenter's extra
            // picker controller; the presenter's delete runs after it in either case.
            if(_selectionPlugin != null)
            {
                _selectionPlugin.DeleteSelected(_presenter.GetAdditionalPickerController());
            }

            _presenter.CallDelete();
            // Re-reads the properties so the property panel no longer shows objects that were just
            // deleted.
            SetProperty(_presenter.GetProperty());
        }

        /// <summary>
        /// Insert copied objects at given [position] or in current mouse position if [position] is null
        /// </summary>
        /// <param name="position">Insert position in scene coordinates</param>
        private void PasteObject(PointF? position = null)
        {
            //If copping is executing now then operation will be executed after copping
            if (_copyPasteTask != null && _copyPasteTask.Status == TaskStatus.Running)
            {
                // The deferred action runs the same clipboard-reading steps as a fresh paste, but
                // only once the running copy or paste finishes, so it sees the clipboard that copy
                // produced.
                _copyPasteTask.SetActionOnFinish(() => { 
					// The native drawing-items format takes priority; the DWG file name is only a
					// fallback when that format is absent.
					if (Clipboard.ContainsData(HN_ClipboardDrawingItems.GetKey()))
					{
                        _presenter.PasteObjects(((HDrawingGeneratorContainer.HN_DrawingGeneratorScene)mainTabStrip.SelectedTab.Tag).GetManageScene(), 
                                                Clipboard.GetData(HN_ClipboardDrawingItems.GetKey()) as HN_ClipboardDrawingItems,
                                                position);
                    }
			        else
			        {
                        // An empty or null file name means the clipboard holds neither format, so
                        // nothing is pasted, but the scene is still refreshed below.
                        string dwgFileName = CadClipboardUtils.GetDwgFileNameFromCLipboard();
                        if (!string.IsNullOrEmpty(dwgFileName))
			            {
			                _presenter.PasteFromFile(((HDrawingGeneratorContainer.HN_DrawingGeneratorScene)mainTabStrip.SelectedTab.Tag).GetManageScene(), dwgFileName, position);
			            }
			        }
					hGraphicsViewerControl.RefreshScene();
				}, this);
                return;
            }

            // With no task running, a new task is created and stored in _copyPasteTask so that a
            // later paste can see it is still running and queue behind it.
            _copyPasteTask = new CopyPasteTask(() => {
                if (Clipboard.ContainsData(HN_ClipboardDrawingItems.GetKey()))
                {
                    // Clipboard.GetData with an "as" cast yields null if the stored object is not
                    // HN_ClipboardDrawingItems, and that null is passed on to the presenter.
                    _presenter.PasteObjects(((HDrawingGeneratorContainer.HN_DrawingGeneratorScene)mainTabStrip.SelectedTab.Tag).GetManageScene(), 
                                            Clipboard.GetData(HN_ClipboardDrawingItems.GetKey()) as HN_ClipboardDrawingItems,
                                            position);
                }
                else {
                    string dwgFileName = CadClipboardUtils.GetDwgFileNameFromCLipboard();
                    if (!string.IsNullOrEmpty(dwgFileName))
			        {
			            _presenter.PasteFromFile(((HDrawingGeneratorContainer.HN_DrawingGeneratorScene)mainTabStrip.SelectedTab.Tag).GetManageScene(), dwgFileName, position);
			        }
                }
                hGraphicsViewerControl.RefreshScene();
            },
                this);

            _copyPasteTask.Start();
        }

        /// <summary>
        /// \~english Processes hotkeys for graphics viewer.
        /// \~russian Вызывает все горячие клавиши для управления трёхмерной сценой.
        /// </summary>
        /// <param name="msg">(inherited from base)</param>
        /// <param name="keyData">(inherited from base)</param>
        /// <returns>(inherited from base)</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Hotkeys apply only while the viewer has focus and no active plugin takes text input,
            // so typing into a plugin's text field never triggers commands.
            if (hGraphicsViewerControl.Focused)
            {
                //check if plugin reacts on key events
                if (hGraphicsViewerControl.PluginManager == null || !hGraphicsViewerControl.PluginManager.ActivePluginsUseTextInput)
                {
                    switch (keyData)
                    {
                        // A, Shift+K and Ctrl+X are swallowed with no action; like every handled
                        // key, they skip base.ProcessCmdKey and only update lastKey.
                        case Keys.A:
                        case Keys.K | Keys.Shift:
                        case Keys.X | Keys.Control:
                            break;
                        case Keys.Delete:
                            // Delete goes through the toolbar handler, so it gets the same
                            // page-or-object branching and scene refresh as the Remove button.
                            biRemove_Click(null, null);
                            break;
                        case Keys.C | Keys.Control:
                            CopySelectedObject();
                            break;
                        case Keys.V | Keys.Control:
                            // Ctrl+V pastes at the last scene position recorded by the mouse-move
                            // handler, not at the origin.
                            PasteObject( _currentMouseScenePosition);
                            break;
                        case Keys.V:
                            // Если предыдущая нажатая клавиша была M, то создаем ВЕРТИКАЛЬНОЕ разделение. Иначе создаем вид
                            if (lastKey == Keys.M)
                            {
                                _presenter.MirrorVertically();
                            }
                            else
                            {
                                _presenter.CallInsertView( _currentMouseScenePosition);
                            }
                            break;
                        case Keys.H:
                            // Если предыдущая нажатая клавиша была M, то создаем ГОРИЗОНТАЛЬНОЕ разделение. Иначе не делаем ничего
                            if (lastKey == Keys.M)
                            {
                                _presenter.MirrorHorizontally();
                            }
                            break;
                        // The single-letter insert keys place objects at the mouse position, while
                        // the matching toolbar buttons insert at (0, 0).
                        case Keys.D:
                            _presenter.CallInsertDxf( _currentMouseScenePosition);
                            break;
                        case Keys.B:
                            _presenter.CallInsertImage( _currentMouseScenePosition);
                            break;
                        case Keys.T:
                            _presenter.CallInsertText( _currentMouseScenePosition);
                            break;
                        case Keys.P:
                            _presenter.CallInsertPartsList( _currentMouseScenePosition);
                            break;
                        case Keys.X:
                            _presenter.CallDWGExport();
                            break;
                        case Keys.O:
                            biRenderMode_Click(null, null);
                            break;
                        case Keys.P | Keys.Control:
                            _presenter.CallPrint();
                            break;
                        case Keys.R:
                            _presenter.RotateObject();
                            break;
                        case Keys.M:
                            _presenter.MirrorObject();
                            break;
                        case Keys.C:
                            _presenter.CallInsertCrossSection( _currentMouseScenePosition);
                            break;
                        case Keys.N:
                            // N opens the same rename dialog that double-clicking a tab opens.
                            superTabItem1_DoubleClick(null, null);
                            break;
                        case Keys.I | Keys.Control: //Ctrl+I
                        case Keys.Prior:
                        case Keys.F5:
                            _presenter.CallZoomIn();
                            break;
                        case Keys.O | Keys.Control: //Ctrl+O
                        case Keys.F6:
                        case Keys.Next:
                            _presenter.CallZoomOut();
                            break;
                        case Keys.F6 | Keys.Alt: //Alt+F6
                        case Keys.Home:
                            _presenter.CallZoomAll();
                            break;
                        case Keys.Z | Keys.Control:
                            // Textures are reloaded and the scene redrawn only when Undo reports
                            // that something was undone.
                            if (hGraphicsViewerControl.Undo())
                            {
                                LoadTextures();
                                hGraphicsViewerControl.RefreshScene();
                            }
                            break;
                        case Keys.Y | Keys.Control:
                            if (hGraphicsViewerControl.Redo())
                            {
                                LoadTextures();
                                hGraphicsViewerControl.RefreshScene();
                            }
                            break;
                        // This combination has the same numeric value as Control|Left in the Keys
                        // enum, so Ctrl+Left pans by (10, 0). The next two cases likewise equal
                        // Control|Right and Control|Up.
                        case Keys.Control | Keys.MButton | Keys.Space | Keys.LButton:
                            hGraphicsViewerControl.MoveScene(10, 0);
                            hGraphicsViewerControl.RefreshScene();
                            break;
                        case Keys.Control | Keys.MButton | Keys.Space | Keys.LButton | Keys.RButton:
                            hGraphicsViewerControl.MoveScene(-10, 0);
                            hGraphicsViewerControl.RefreshScene();
                            break;
                        case Keys.Control | Keys.MButton | Keys.Space | Keys.RButton:
                            hGraphicsViewerControl.MoveScene(0, 10);
                            hGraphicsViewerControl.RefreshScene();
                            break;
                        case Keys.Control | Keys.Down:
                            hGraphicsViewerControl.MoveScene(0, -10);
                            hGraphicsViewerControl.RefreshScene();
                            break;
                        default:
                            // Keys with no entry still update lastKey before going to the base
                            // handler, so any key other than M breaks an M+V or M+H sequence.
                            lastKey = keyData;
                            return base.ProcessCmdKey(ref msg, keyData);
                    }
                    lastKey = keyData;
                    // Returning false after handling a key skips the base command-key processing
                    // and leaves the message to normal key dispatch.
                    return false;
                }
            }
            // lastKey is also recorded when the viewer has no focus or a plugin takes text input,
            // so an M typed elsewhere still counts for a later V or H.
            lastKey = keyData;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void hGraphicsViewerControl_onMouseMoveChanged(int x, int y, double xscene, double yscene)
        {
            // This stored position is what the hotkeys and the Insert Image button use as their
            // insertion point.
            _currentMouseScenePosition.X = (float)xscene;
            _currentMouseScenePosition.Y = (float)yscene;

            // The "#.00" format drops a zero integer part and rounds to two decimals: 0.5 shows as
            // ".50", 0 as ".00", 12.345 as "12.35".
            tssXCoord.Text = "x=" + xscene.ToString("#.00");
            tssYCoord.Text = "y=" + yscene.ToString("#.00");
        }

        private void GraphicsForm_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// \~russian Устанавливает указатель на сцену. Не используется
        /// \~english Sets the scene to draw. Not used.
        /// </summary>
        /// <param name="scenePointer">scene pointer</param>
        public void SetScene(IntPtr scenePointer)
        {
        }

        public Timer HoribleTimerBySolrenia { get { return horibleTimerBySolrenia; }}
        /// <summary>
        /// Walks up the parent chain from the given control to the nearest enclosing GraphicsForm.
        /// It then restarts that form's timer with the ribbon bar stored in the timer's Tag, which
        /// the Tick handler reads. If no such form is found, nothing happens.
        /// </summary>
        public void CheckRibbonPopupShouldBeOpen(System.Windows.Forms.Control control, RibbonBar menu) {
            while (control != null) {
                if (control is GraphicsForm) break;
                control = control.Parent;
            }
            if (control is GraphicsForm) {
                var form = control as GraphicsForm;
                // Stopping before starting restarts the interval, so repeated calls push the next
                // tick back.
                form.HoribleTimerBySolrenia.Stop();
                form.HoribleTimerBySolrenia.Tag = menu;
                form.HoribleTimerBySolrenia.Start();
            }
        }

        /// <summary>
        /// On each tick, closes the tracked ribbon popup once the cursor leaves a fixed region
        /// around it, and closes the page tree's context menu under its own rule.
        /// </summary>
        private void horibleTimerBySolrenia_Tick(object sender, EventArgs e) {
            var menu = horibleTimerBySolrenia.Tag as RibbonBar;
            if (menu != null) {
                System.Drawing.Point position = menu.PointToClient(System.Windows.Forms.Cursor.Position);
                // The region is measured in the ribbon bar's client coordinates: X from -180 up to
                // 300 and Y from 0 up to 200, minus the left strip where X<0 and Y<66. For
                // example, (-50, 30) closes the popup and (-50, 100) keeps it open.
                if (position.X < -180 ||
                    position.Y < 0        ||
                    position.X >= 300     ||
                    position.Y >= 200     ||
                    (position.X < 0 && position.Y < 66)) {
                    CloseSelectedRibbonPopup(menu);
                    // The timer stops only after the popup closes; while the cursor stays inside
                    // the region, it keeps ticking.
                    horibleTimerBySolrenia.Stop();
                }
            }
            System.Drawing.Point atPositon = atPages.PointToClient(System.Windows.Forms.Cursor.Position);
            // The context menu closes when it is flagged open and the cursor is more than 10
            // pixels outside the tree. It also closes whenever the tree loses focus, whether or
            // not the flag is set.
            if ( (isAtPagesContextMenuOpened && (atPositon.X < -10 || atPositon.Y < -10 ||
                atPositon.X + 10 > atPages.Width || atPositon.Y + 10 > atPages.Height))
                || !atPages.Focused)
            {
                atPagesContextMenu.Close();
                isAtPagesContextMenuOpened = false;
            }
        }

        
        private void hGraphicsViewerControl_ClickedObject()
        {
            SetProperty(_presenter.GetProperty());
        }

        private void biUndo_Click(object sender, EventArgs e)
        {
            if (hGraphicsViewerControl.Undo())
            {
                LoadTextures();
                hGraphicsViewerControl.RefreshScene();
            }
        }

        private void biRedo_Click(object sender, EventArgs e)
        {
            if (hGraphicsViewerControl.Redo())
            {
                LoadTextures();
                hGraphicsViewerControl.RefreshScene();
            }
        }

        private void tabControl1_TabIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebinds the viewer and toolbar to the scene in the selected tab; it does nothing when no
        /// tab is selected.
        /// </summary>
        private void UpdateTab()
        {
            if (mainTabStrip.SelectedTab == null)
            {
                return;
            }
            var currentDrawingScene = (HDrawingGeneratorContainer.HN_DrawingGeneratorScene)mainTabStrip.SelectedTab.Tag;
            // The presenter completes the scene before the viewer receives it in SetScene.
            _presenter.CompleteDrawingScene(currentDrawingScene);

            hGraphicsViewerControl.SetScene(((HDrawingGeneratorContainer.HN_DrawingGeneratorScene)mainTabStrip.SelectedTab.Tag).GetManageScene());
            
            // The plugin list is rebuilt in a fixed order for the new scene. SavePluginsEnabled
            // then records the enabled state that RestorePluginsEnabled brings back in
            // SetDefaultPluginStates.
            hGraphicsViewerControl.PluginManager.Clear();
            hGraphicsViewerControl.PluginManager.Add(_sketchPlugin);
            hGraphicsViewerControl.PluginManager.Add(_selectionPlugin);
            hGraphicsViewerControl.PluginManager.Add(_hatchPlugin);
            hGraphicsViewerControl.PluginManager.Add(_lineDistancePlugin);
            hGraphicsViewerControl.PluginManager.Add(_createCustomSnapPointPlugin);
            hGraphicsViewerControl.PluginManager.Add(_moveWithSnapPointsPlugin);
            hGraphicsViewerControl.PluginManager.Add(_editObjectPlugin);
            hGraphicsViewerControl.PluginManager.Add(_drawLinePlugin);
            hGraphicsViewerControl.PluginManager.Add(_drawRectanglePlugin);
            hGraphicsViewerControl.PluginManager.Add(_drawCirclePlugin);
            hGraphicsViewerControl.PluginManager.Add(_drawPolylinePlugin);
            hGraphicsViewerControl.PluginManager.Add(_modificatorPlugin);
            hGraphicsViewerControl.PluginManager.Add(_snapPlugin);
            hGraphicsViewerControl.PluginManager.Add(_snapLineAndPointPlugin);
            hGraphicsViewerControl.PluginManager.Add(_filletPlugin);
            hGraphicsViewerControl.PluginManager.Add(_aluminiumSheetPlugin);
            hGraphicsViewerControl.PluginManager.SavePluginsEnabled();

            biLayer.BindData(currentDrawingScene.GetManageScene());
            
            _presenter.SetSnapMode(GetSnapMode());
            _presenter.SetActiveScene((HDrawingGeneratorContainer.HN_DrawingGeneratorScene)mainTabStrip.SelectedTab.Tag);
            biShowLines.Checked = _presenter.GetSnappingObjectShowLine();
            biShowPoints.Checked = _presenter.GetSnappingObjectShowPoints();
            this.SetCoordSystem(_presenter.GetCoordSystem());
            // Raising Click on the first checked tool button runs its handler again after the
            // switch. The checks run in this priority order, and at most one button is raised.
            if (biInsertPoint.Checked)
            {
                biInsertPoint.RaiseClick();
            } else if (biInsertSnapVertical.Checked)
            {
                biInsertSnapVertical.RaiseClick();
            }
            else if (biInsertSnapHorizontal.Checked)
            {
                biInsertSnapHorizontal.RaiseClick();
            }
            else if (biRemoveSnap.Checked)
            {
                biRemoveSnap.RaiseClick();
            }
            else if(biSnapMode.Checked)
            {
                biSnapMode.RaiseClick();
            }
            else if(biLinearDistance.Checked)
            {
                biLinearDistance.RaiseClick();
            }
            // Properties are re-read last, after the active scene and tool state are set.
            SetProperty(_presenter.GetProperty());
        }

        /// <summary>
        /// \~english Insert new cross section at (0.0; 0.0; 0.0).
        /// \~russian Вставляет новый вид сечения в (0.0; 0.0; 0.0) сцены.
        /// </summary>
        /// <param name="sender">inherited from base</param>
        /// <param name="e">inherited from base</param>
        private void biInsertCS_Click(object sender, EventArgs e)
        {
            // _insertInProgress blocks re-entry: if another insert click arrives while the
            // presenter call is still running, for example through a nested message loop, it
            // returns at once.
            if (_insertInProgress)
                return;

            _insertInProgress = true;

            // Cross sections from the toolbar always go to the scene origin; the C hotkey uses the
            // mouse position.
            _presenter.CallInsertCrossSection(new PointF(0f, 0f));

            _insertInProgress = false;
        }

        /// <summary>
        /// \~english Insert new view at (0.0; 0.0; 0.0).
        /// \~russian Вставляет новый вид в (0.0; 0.0; 0.0) сцены.
        /// </summary>
        /// <param name="sender">inherited from base</param>
        /// <param name="e">inherited from base</param>
        private void biInsertView_Click(object sender, EventArgs e)
        {
            if (_insertInProgress)
                return;

            _insertInProgress = true;

            _presenter.CallInsertView(new PointF(0f, 0f));

            _insertInProgress = false;
        }

        /// <summary>
        /// \~english Insert new text message at (0.0; 0.0; 0.0).
        /// \~russian Вставляет текстовое сообщение в (0.0; 0.0; 0.0) сцены.
        /// </summary>
        /// <param name="sender">inherited from base</param>
        /// <param name="e">inherited from base</param>
        private void biInsertText_Click(object sender, EventArgs e)
        {
            if (_insertInProgress)
                return;

            _insertInProgress = true;

            _presenter.CallInsertText(new PointF(0f, 0f));

            _insertInProgress = false;
        }
        
        /// <summary>
        /// \~english Insert new drawing in dxf file format at (0.0; 0.0; 0.0).
        /// \~russian Вставляет новый чертеж в формате dxf в (0.0; 0.0; 0.0) сцены.
        /// </summary>
        /// <param name="sender">inherited from base</param>
        /// <param name="e">inherited from base</param>
        private void biInsertDxF_Click(object sender, EventArgs e)
        {
            if (_insertInProgress)
                return;

            _insertInProgress = true;

            _presenter.CallInsertDxf(new PointF(0f, 0f));

            _insertInProgress = false;
        }

        /// <summary>
        /// \~english Insert parts list in document format at (0.0; 0.0; 0.0).
        /// \~russian Вставляет спецификацию деталей в документном формате в (0.0; 0.0; 0.0) сцены.
        /// </summary>
        /// <param name="sender">inherited from base</param>
        /// <param name="e">inherited from base</param>
        private void biInsertPL_Click(object sender, EventArgs e)
        {
            if (_insertInProgress)
                return;

            _insertInProgress = true;

            _presenter.CallInsertPartsList(new PointF(0f, 0f));

            _insertInProgress = false;
        }

        /// <summary>
        /// \~english Insert new image at the current mouse position.
        /// \~russian Вставляет изображение в текущую позицию мыши на сцене.
        /// </summary>
        /// <param name="sender">inherited from base</param>
        /// <param name="e">inherited from base</param>
        private void biInsertImage_Click(object sender, EventArgs e)
        {
            if (_insertInProgress)
                return;

            _insertInProgress = true;

            // Unlike the other insert buttons, this one uses the last mouse scene position.
            _presenter.CallInsertImage(_currentMouseScenePosition);

            _insertInProgress = false;
        }

        /// <summary>
        /// \~english Opens print dialog.
        /// \~russian Запускает созданиие документа для печати.
        /// </summary>
        /// <param name="sender">inherited from base</param>
        /// <param name="e">inherited from base</param>

        private void biPrint_Click(object sender, EventArgs e)
        {
            _presenter.CallPrint();
        }

        /// <summary>
        /// \~english Remove selected drawing objects.
        /// \~russian Удаляет выбранные объекты.
        /// </summary>
        /// <param name="sender">inherited from base</param>
        /// <param name="e">inherited from base</param>
        private void biRemove_Click(object sender, EventArgs e)
        {
            RemoveSelectedObject();
            // The scene is redrawn after every removal. When pages were removed instead, the
            // redraw still happens.
            hGraphicsViewerControl.RefreshScene();
        }

        /// <summary>
        /// \~english Export current sceen in dwg format.
        /// \~russian Экспортирует текущую сцену в формат dwg.
        /// </summary>
        /// <param name="sender">inherited from base</param>
        /// <param name="e">inherited from base</param>
        private void biExportDWG_Click(object sender, EventArgs e)
        {
            _presenter.CallDWGExport();
        }

        /// <summary>
        /// \~english Opens dwg-export dialog.
        /// \~russian Запускает диалоговое окно выбора настроек экспорта dwg.
        /// </summary>
        /// <param name="sender">inherited from base</param>
        /// <param name="e">inherited from base</param>
        private void biDWGParameters_Click(object sender, EventArgs e)
        {
            _presenter.CallDWGParams();
        }

        /// <summary>
        /// \~english Export current sceen in dxf format.
        /// \~russian Экспортирует текущую сцену в dxf форматк.
        /// </summary>
        /// <param name="sender">inherited from base</param>
        /// <param name="e">inherited from base</param>
        private void biExportDXF_Click(object sender, EventArgs e)
        {
            _presenter.CallDXFExport();
        }

        private void tabControl1_MouseClick(object sender, MouseEventArgs e)
        {
        }
        
        private void DisableUndoRedo()
        {
            biUndo.Enabled = false;
            biRedo.Enabled = false;
        }

        private void EnableUndoRedo()
        {
            biUndo.Enabled = true;
            biRedo.Enabled = true;
        }

        /// <summary>
        /// Brings back the plugin enabled states that UpdateTab saved, undoing an earlier
        /// DisableAllPluginsExcept.
        /// </summary>
        private void SetDefaultPluginStates()
        {
            hGraphicsViewerControl.PluginManager.RestorePluginsEnabled();
            hGraphicsViewerControl.RefreshScene();
        }

        /// <summary>
        /// Syncs a toolbar button's Checked state with a plugin. It returns false if the state
        /// already matches, so repeated notifications do nothing. It also returns false while
        /// _pluginsDuringUpdate is set, so the caller only updates the button. When called off the
        /// UI thread, the button is set through Invoke.
        /// </summary>
        private bool ButtonCheckChange(ButtonItem button, bool isChecked)
        {
            if (button.Checked == isChecked)
                return false;
            if(button.InvokeRequired)
            {
                button.Invoke(new MethodInvoker(() => { 
                    button.Checked = isChecked;
                }));
            } else
            {
                button.Checked = isChecked;
            }
            return !_pluginsDuringUpdate;
        }

        /// <summary>
        /// Keeps the distance button in step with the distance plugin. On activation, all other
        /// plugins are disabled. On deactivation, snap mode is turned off and the saved plugin
        /// states are restored.
        /// </summary>
        private void _distancePlugin_OnActiveStateChanged(bool active, ScenePlugin sender)
        {
            var distanceMode = DISTANCE_MODE.DM_NORMAL;
            Boolean isChanged = false;
            if (distanceMode == DISTANCE_MODE.DM_NORMAL)
                isChanged = ButtonCheckChange(biLinearDistance, active);

            if (!isChanged)
                return;

            // The flag stays set while plugins are switched. Any other plugin handlers raised by
            // that switching then only sync their buttons and skip their own enable/restore logic.
            _pluginsDuringUpdate = true;
            if (active)
            {
                hGraphicsViewerControl.PluginManager.DisableAllPluginsExcept(_lineDistancePlugin);
            }
            else
            {
                _presenter.SetSnapMode(false);
                SetDefaultPluginStates();
            }
            _pluginsDuringUpdate = false;
        }

        /// <summary>
        /// The edit-object plugin serves both snap mode and selection mode; the presenter's snap
        /// flag decides which button the state change is shown on.
        /// </summary>
        private void _editObjectPlugin_OnActiveStateChanged(bool active, ScenePlugin sender)
        {
            if (_presenter.SnapModeActive())
            {
                _editObjectPluginSnapMode(active);
                return;
            }
            else
            {
                _editObjectPluginSelectionMode(active);
            }
        }

        private void _editObjectPluginSnapMode(Boolean active)
        {
            // Entering either mode unchecks the other mode's button first, so at most one of the
            // two appears checked.
            ButtonCheckChange(biSelectionMode, false);
            if (!ButtonCheckChange(biSnapMode, active))
                return;
            if (!active)
            {
                // When the plugin deactivates in snap mode, the presenter's snap flag is cleared,
                // so the next activation counts as selection mode.
                _presenter.SetSnapMode(false);
            }
        }

        private void _editObjectPluginSelectionMode(Boolean active)
        {
            ButtonCheckChange(biSnapMode, false);
            if (!ButtonCheckChange(biSelectionMode, active))
                return;

            // Activating selection mode restores the saved plugin states, reversing any exclusive
            // tool that was on before.
            if (active)
            {
                _pluginsDuringUpdate = true;
                SetDefaultPluginStates();
                _pluginsDuringUpdate = false;
            }
        }

        /// <summary>
        /// Exclusive-tool pattern: activating the line tool disables every other plugin, and
        /// deactivating it restores the saved states. Nothing happens if the button state is
        /// unchanged or an update is already in progress.
        /// </summary>
        private void _drawLinePlugin_OnActiveStateChanged(bool active, ScenePlugin sender)
        {
            if (!ButtonCheckChange(biDrawLine, active))
                return;

            _pluginsDuringUpdate = true;
            if (active)
            {
                hGraphicsViewerControl.PluginManager.DisableAllPluginsExcept(_drawLinePlugin);
            }
            else
            {
                SetDefaultPluginStates();
            }
            _pluginsDuringUpdate = false;
        }

        /// <summary>
        /// Same exclusive-tool pattern, with the fillet plugin kept as the only enabled plugin
        /// while it is active.
        /// </summary>
        private void _filletPlugin_OnActiveStateChanged(bool active, ScenePlugin sender)
        {
            if (!ButtonCheckChange(biDrawLine, active))
                return;

            _pluginsDuringUpdate = true;
            if (active)
            {
                hGraphicsViewerControl.PluginManager.DisableAllPluginsExcept(_filletPlugin);
            }
            else
            {
                SetDefaultPluginStates();
            }
            _pluginsDuringUpdate = false;
        }

        /// <summary>
        /// Same exclusive-tool pattern for the rectangle tool.
        /// </summary>
        private void _drawRectanglePlugin_OnActiveStateChanged(bool active, ScenePlugin sender)
        {
            if (!ButtonCheckChange(biDrawRectangle, active))
                return;

            _pluginsDuringUpdate = true;
            if (active)
            {
                hGraphicsViewerControl.PluginManager.DisableAllPluginsExcept(_drawRectanglePlugin);
            }
            else
            {
                SetDefaultPluginStates();
            }
            _pluginsDuringUpdate = false;
        }

        /// <summary>
        /// Toggles a tool through the single _pluginToDeactivate slot. Choosing the current tool
        /// turns it off and empties the slot. Choosing another tool turns off the current one and
        /// makes the new one current. For example, with A current, choosing B leaves B active and A
        /// inactive, and choosing B again leaves neither active.
        /// </summary>
        private void ActivateOrDeactivatePlugin(ScenePlugin plugin)
        {
            if (_pluginToDeactivate == plugin)
            {
                _pluginToDeactivate = null;
                plugin.SetActive(false);
            }
            else
            {
                if (_pluginToDeactivate != null)
                {
                    _pluginToDeactivate.SetActive(false);
                }

                _pluginToDeactivate = plugin;
                plugin.SetActive(true);
            }
        }

        /// <summary>
        /// Snap mode and selection mode share the edit-object plugin; the presenter's snap flag is
        /// what tells them apart.
        /// </summary>
        private Boolean CurrentlyInSnapMode()
        {
            return _editObjectPlugin.IsActive() && _presenter.SnapModeActive();
        }

        private Boolean CurrentlyInSelectionMode()
        {
            return _editObjectPlugin.IsActive() && !_presenter.SnapModeActive();
        }

        /// <summary>
        /// Only activates the move-with-snap-points plugin; button syncing follows from plugin
        /// state-change handlers.
        /// </summary>
        private void biSnapMode_Click(object sender, EventArgs e)
        {
            _moveWithSnapPointsPlugin.SetActive(true);
        }

        /// <summary>
        /// Shared by the distance menu items. Clicking while the sender is checked turns off the
        /// current tool and empties the slot. Otherwise the line distance plugin becomes the
        /// current tool, and any other current tool is turned off first.
        /// </summary>
        private void DistancePluginClick(Object sender, DISTANCE_MODE mode)
        {
            var button = sender as DevComponents.DotNetBar.ButtonItem;
            if (button == null)
                return;
            if (button.Checked)
            {
                _pluginToDeactivate.SetActive(false);
                _pluginToDeactivate = null;
            }
            else
            {
                if (_pluginToDeactivate != _lineDistancePlugin)
                {
                    if (_pluginToDeactivate != null)
                    {
                        _pluginToDeactivate.SetActive(false);
                    }
                    _pluginToDeactivate = _lineDistancePlugin;
                }
                // In snap mode, the saved plugin states are restored before the distance plugin is
                // activated.
                if (CurrentlyInSnapMode())
                {
                    hGraphicsViewerControl.PluginManager.RestorePluginsEnabled();
                }
                _lineDistancePlugin.SetActive(true);
            }
        }
        private void linearToolStripMenuItem_Click(object sender, EventArgs e)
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
        /// The three snap buttons share one snap line/point plugin and each configures it
        /// differently; this one sets point mode, with IsLine false. The checked button is stored
        /// in _snapLineAndPointButton.
        /// </summary>
        private void biSnapPoints_Click(object sender, EventArgs e)
        {
            if (biInsertPoint.Checked)
            {
                _snapLineAndPointPlugin.SetIsLine(false);
                _snapLineAndPointPlugin.SetActive(false);
            }
            else
            {
                // Any other current tool is turned off before the shared snap plugin takes over
                // the slot; delete mode is switched off so the plugin inserts.
                if (_pluginToDeactivate != null)
                {
                    _pluginToDeactivate.SetActive(false);
                }
                _pluginToDeactivate = _snapLineAndPointPlugin;
                _snapLineAndPointButton = biInsertPoint;
                _snapLineAndPointPlugin.SetIsLine(false);
                _snapLineAndPointPlugin.SetDeleteMode(false);
                _snapLineAndPointPlugin.SetActive(true);
            }
        }

        /// <summary>
        /// Vertical snap lines: IsLine true and Vertical true. Clicking while checked just
        /// deactivates the shared plugin.
        /// </summary>
        private void biSnapVLines_Click(object sender, EventArgs e)
        {
            if (biInsertSnapVertical.Checked)
            {
                _snapLineAndPointPlugin.SetActive(false);
            }
            else
            {
                if (_pluginToDeactivate != null)
                {
                    _pluginToDeactivate.SetActive(false);
                }
                _pluginToDeactivate = _snapLineAndPointPlugin;
                _snapLineAndPointButton = biInsertSnapVertical;
                _snapLineAndPointPlugin.SetIsLine(true);
                _snapLineAndPointPlugin.SetVertical(true);
                _snapLineAndPointPlugin.SetDeleteMode(false);
                _snapLineAndPointPlugin.SetActive(true);
            }
        }

        private void biZoomWindow_Click(object sender, EventArgs e)
        {
            _presenter.CallZoomWindow();
        }

        private void mainTabStrip_SelectedTabChanged(object sender, SuperTabStripSelectedTabChangedEventArgs e)
        {
            if(_blockEvents)
            {
                return;
            }
            UpdateTab();
            // The page tree's selection is synced only when the user switched tabs by keyboard or
            // mouse; tab changes made from code skip it. Each tree node's Tag holds the tab it
            // stands for.
            if (e.EventSource == eEventSource.Keyboard || e.EventSource == eEventSource.Mouse)
            {
                for (int i = 0; i < atPages.Nodes.Count; i++)
                {
                    var node = (SuperTabItem)atPages.Nodes[i].Tag;
                    
                    if (mainTabStrip.SelectedTab == node)
                    {
                        atPages.SelectedNode = atPages.Nodes[i];
                    }
                }
            }
            mainTabStrip.Refresh();
            atPages.Refresh();
        }

        /// <summary>
        /// Rename tab of drawing in tab strip control.
        /// </summary>
        /// <param name="tab">Tab of drawing.</param>
        /// <param name="newTabName">New name to tab.</param>
        private void RenameTab(SuperTabItem tab, string newTabName)
        {
            tab.Text = newTabName;
            var scene = (HDrawingGeneratorContainer.HN_DrawingGeneratorScene)mainTabStrip.SelectedTab.Tag;
            scene.SetDrawingName(newTabName);
        }

        /// <summary>
        /// \~russian Вызывает диалоговое окно для переименования вкладки
        /// \~english Calls dialog to rename the tab
        /// </summary>
        /// <param name="sender">(from base)</param>
        /// <param name="e">(from base)</param>
        private void superTabItem1_DoubleClick(object sender, EventArgs e)
        {
            // The input box starts with the current tab name, and the name is changed only if the
            // dialog returns OK.
            string TabName = mainTabStrip.SelectedTab.Text;

            if (TabNameChange.InputBox("New Tab Name", "", ref TabName) == DialogResult.OK)
            {
                // Every tree node whose Tag is the selected tab is renamed together with that tab,
                // so the tree and the tab strip stay matched.
                foreach (Node node in atPages.Nodes)
                {
                    var tab = (SuperTabItem)node.Tag;
                    if (tab == mainTabStrip.SelectedTab)
                    {
                        node.Text = TabName;
                        RenameTab(tab, TabName);
                    }
                }
            }
        }

        private void buttonItem1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Horizontal snap lines: IsLine true and Vertical false. Otherwise the same slot handling
        /// as the point and vertical buttons.
        /// </summary>
        private void biSnapHLines_Click(object sender, EventArgs e)
        {
            if (biInsertSnapHorizontal.Checked)
            {
                _snapLineAndPointPlugin.SetActive(false);
            }
            else
            {
                if (_pluginToDeactivate != null)
                {
                    _pluginToDeactivate.SetActive(false);
                }
                _pluginToDeactivate = _snapLineAndPointPlugin;
                _snapLineAndPointButton = biInsertSnapHorizontal;
                _snapLineAndPointPlugin.SetIsLine(true);
                _snapLineAndPointPlugin.SetVertical(false);
                _snapLineAndPointPlugin.SetDeleteMode(false);
                _snapLineAndPointPlugin.SetActive(true);
            }
        }

        private void lInformation_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies the tree's selected nodes into a new list, so later changes to the tree's
        /// selection do not affect what the caller holds.
        /// </summary>
        private List<Node> GetSelectedPages()
        {
            var result = new List<Node>();

            foreach (var node in atPages.SelectedNodes)
            {
                result.Add(node);
            }

            return result;
        }
    }
}
