/*
 * Handles the drawing form's page list, its tool buttons and its context menus. The tree atPages
 * and the tab strip mainTabStrip are kept in the same order: each tree node's Tag is its
 * SuperTabItem, and each tab's Tag is its HN_DrawingGeneratorScene. Deleting pages removes tabs,
 * and the TabRemoved handler then drops the matching node and scene through the presenter.
 * Reordering pages, by dragging either tabs or tree nodes, swaps adjacent tabs and reports each
 * swap to the presenter with UpdateSceneOrder. Ribbon buttons turn drawing plugins on and off, and
 * InitializeContextMenu builds the drawing area's menu items and wires them to presenter calls.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using HClipboard;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;

using HDialogs.Utils;
using HDialogsControllers;
using HDialogsDataModels;
using HDrawingGeneratorContainer;

namespace HDialogs
{
    public partial class GraphicsForm : UserControl, IHN_DrawingGeneratorView
    {
        /// <summary>
        /// Finds the tree node whose Tag is the closed tab, deletes that tab's scene, removes the
        /// node, and creates a fresh scene if no tabs remain.
        /// </summary>
        private void RemovePageAndDrawing(SuperTabItem tabToClose)
        {
            // The node is only recorded inside the loop and removed after it, so atPages.Nodes is
            // not changed while it is being enumerated.
            Node nodeToRemove = null;

            // remove Drawing
            // remove Node
            foreach (Node page in atPages.Nodes)
            {
                if (page.Tag == tabToClose)
                {
                    _presenter.DeleteScene((HN_DrawingGeneratorScene)tabToClose.Tag);
                    nodeToRemove = page;
                    break;
                }
            }

            if (nodeToRemove != null)
            {
                atPages.Nodes.Remove(nodeToRemove);
            }

            // Creating a new scene here means closing the last page always leaves the user with a
            // page.
            if (mainTabStrip.Tabs.Count == 0)
            {
                _presenter.CreateNewScene();
            }
        }

        /// <summary>
        /// Removes only the tabs for the selected nodes. The tree nodes and scenes are cleared by
        /// RemovePageAndDrawing, which mainTabStrip_TabRemoved calls.
        /// </summary>
        private void RemoveSelectedPages()
        {
            var selectedPages = GetSelectedPages();

            foreach (var node in selectedPages)
            {
                var st = (SuperTabItem)node.Tag;
                mainTabStrip.Tabs.Remove(st);
            }
        }

        private void bNewPage_Click(object sender, EventArgs e)
        {
            AddTabClick(sender, e);
        }

        private void atPages_NodeDoubleClick(object sender, TreeNodeMouseEventArgs e)
        {
        }

        /// <summary>
        /// Keyboard handling for the page tree: Ctrl+C, Ctrl+X and Ctrl+V work on all selected
        /// pages, and Delete removes them after the user confirms.
        /// </summary>
        private void atPages_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                //special case if Ctrl+C, Ctrl+V or Ctrl+X are pressed then cut, copy and paste all selected drawings
                if (e.KeyCode == Keys.C)
                {
                    // _isCut is set before CopyMultiplePages runs, so the copy already carries the
                    // cut or copy mode.
                    _isCut = false;
                    CopyMultiplePages();
                }
                else if (e.KeyCode == Keys.X)
                {
                    _isCut = true;
                    CopyMultiplePages();
                }
                else if (e.KeyCode == Keys.V)
                {
                    // The paste action is passed as a delegate. It does nothing unless the
                    // clipboard holds data stored under the key from
                    // HN_ClipboardDrawingInformation.GetKey().
                    PasteMultiplePages(() =>
                        {
                            if (Clipboard.ContainsData(HN_ClipboardDrawingInformation.GetKey()))
                            {
                                _presenter.PasteTabsFromClipboard(Clipboard.GetData(HN_ClipboardDrawingInformation.GetKey())
                                                                      as HN_ClipboardDrawingInformation);
                            }
                        });
                }
            }
            else
            {
                //on other keys, check delete key and remove all selected pages
                if (e.KeyCode == Keys.Delete)
                {
                    // The message is chosen by selection size: one selected node gets the
                    // single-page text, and two or more get the plural text. Pages are removed
                    // only when the user answers Yes.
                    var message = _deleteMessageBoxContent;
                    //check if more than 1 pages are selected
                    if (atPages.SelectedNodes.Count > 1)
                    {
                        message = _deleteFewMessageBoxContent;
                    }
                    if (MessageBox.Show(message, _deleteMessageBoxTitle, MessageBoxButtons.YesNo) ==
                        DialogResult.Yes)
                    {
                        RemoveSelectedPages();
                    }
                }
            }
        }

        /// <summary>
        /// Runs after a tab is removed. It clears the matching node and scene, points the tab
        /// selection at the tree's selected index, and disables the ribbon, viewer and type picker
        /// when no tab is left.
        /// </summary>
        private void mainTabStrip_TabRemoved(object sender, SuperTabStripTabRemovedEventArgs e)
        {
            RemovePageAndDrawing((SuperTabItem)e.Tab);
            mainTabStrip.SelectedTabIndex = atPages.SelectedIndex;
            if (mainTabStrip.Tabs.Count == 0)
            {
                topRibbon.Enabled = false;
                hGraphicsViewerControl.Visible = false;
                DrawingTypePicker.Enabled = false;
            }
        }

        /// <summary>
        /// Asks the user to confirm before a tab's close button takes effect. Answering No sets
        /// Cancel, and the tab stays open.
        /// </summary>
        private void mainTabStrip_TabItemClose(object sender, SuperTabStripTabItemCloseEventArgs e)
        {
            if (MessageBox.Show(_deleteMessageBoxContent, _deleteMessageBoxTitle, MessageBoxButtons.YesNo) ==
                DialogResult.No)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Reverses what mainTabStrip_TabRemoved disables once at least one tab exists again. Each
        /// control is only changed if it is currently off.
        /// </summary>
        private void mainTabStrip_TabItemOpen(object sender, SuperTabStripTabItemOpenEventArgs e)
        {
            if (mainTabStrip.Tabs.Count > 0)
            {
                if (topRibbon.Enabled == false)
                {
                    topRibbon.Enabled = true;
                }
                if (hGraphicsViewerControl.Visible == false)
                {
                    hGraphicsViewerControl.Visible = true;
                }
                if (DrawingTypePicker.Enabled == false)
                {
                    DrawingTypePicker.Enabled = true;
                }
            }
        }

        private void removePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A plain click in the tree closes its context menu and clears isAtPagesContextMenuOpened,
        /// the flag that atPagesContextMenu_Opened sets.
        /// </summary>
        private void atPages_Click(object sender, EventArgs e)
        {
            var cnt = atPages.ContextMenuStrip;
            cnt.Close();
            isAtPagesContextMenuOpened = false;
        }

        /// <summary>
        /// Selects the tab with the same index as the clicked node. This relies on the tree and the
        /// tab strip keeping the same order. Clicks are ignored while _blockEvents is set.
        /// </summary>
        private void atPages_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            if (_blockEvents)
            {
                return;
            }

            if (e.Node == null)
            {
                return;
            }

            var n = e.Node;

            mainTabStrip.SelectedTabIndex = atPages.Nodes.IndexOf(n);
        }

        /// <summary>
        /// Each ribbon popup handler first closes all other ribbon popups and then checks whether
        /// this one should stay open, so only one popup shows at a time.
        /// </summary>
        private void rbModes_PopupOpen(object sender, EventArgs e)
        {
            this.CloseAllRibbonPopupsExeptOne(this.rbModes);
            this.CheckRibbonPopupShouldBeOpen(this, this.rbModes);
        }

        private void rbDraw_PopupOpen(object sender, EventArgs e)
        {
            this.CloseAllRibbonPopupsExeptOne(this.rbDraw);
            this.CheckRibbonPopupShouldBeOpen(this, this.rbDraw);
        }

        private void rbZoom_PopupOpen(object sender, EventArgs e)
        {
            this.CloseAllRibbonPopupsExeptOne(this.rbZoom);
            this.CheckRibbonPopupShouldBeOpen(this, this.rbZoom);
        }

        /// <summary>
        /// Rejects a page rename when another node already has exactly the same text. For example,
        /// with pages "A" and "B", renaming "B" to "A" is cancelled. The node being edited is
        /// skipped, so keeping its own name is allowed.
        /// </summary>
        private void atPages_AfterCellEdit(object sender, CellEditEventArgs e)
        {
            var editedName = e.NewText;
            var nodeToRename = e.Cell.Parent;
            foreach (Node node in atPages.Nodes)
            {
                if (node != nodeToRename && node.Text == editedName)
                {
                    e.Cancel = true;
                    break;
                }
            }

            if (!e.Cancel)
            {
                // The tab is renamed only when the edit is accepted, so tab titles and tree node
                // texts stay matched.
                RenameTab((SuperTabItem)nodeToRename.Tag, editedName);
            }
        }

        #region ToolActivation

        /// <summary>
        /// When biRemoveSnap.Checked is true, the snap plugin is switched off. Otherwise the
        /// previously tracked plugin is switched off, and the snap plugin becomes the tracked one,
        /// in delete mode.
        /// </summary>
        private void biSnapRemove_Click(object sender, EventArgs e)
        {
            if (biRemoveSnap.Checked)
            {
                _snapLineAndPointPlugin.SetActive(false);
            }
            else
            {
                _pluginToDeactivate?.SetActive(false);
                _pluginToDeactivate = _snapLineAndPointPlugin;
                _snapLineAndPointButton = biRemoveSnap;
                // Delete mode is set before SetActive(true), so the plugin starts in removal mode
                // instead of insertion mode.
                _snapLineAndPointPlugin.SetDeleteMode(true);
                _snapLineAndPointPlugin.SetActive(true);
            }
        }

        private void biDrawLine_Click(object sender, EventArgs e)
        {
            _drawLinePlugin.SetActive(true);
        }

        private void propertyGrid1_Resize(object sender, EventArgs e)
        {
            PropertyGridHelper.AutoSizeSplitter(propertyGrid);
        }

        /// <summary>
        /// The presenter and the viewer both get the same checked state before the redraw, so the
        /// stored setting and the visible coordinate system match.
        /// </summary>
        private void biCoordinateSystem_Click(object sender, EventArgs e)
        {
            _presenter.SetCoordSystem(biCoordinateSystem.Checked);
            hGraphicsViewerControl.ShowCoordinateSystem = biCoordinateSystem.Checked;
            hGraphicsViewerControl.RefreshScene();
        }

        private void biDrawPolyline_Click(object sender, EventArgs e)
        {
            _drawPolylinePlugin.SetActive(true);
        }

        #endregion ToolActivation

        #region ContextMenu

        /// <summary>
        /// With the page tree focused, this copies whole pages. Otherwise it copies the selected
        /// drawing object.
        /// </summary>
        private void contextMnAtPagesCopy_Click(object sender, EventArgs e)
        {
            if (atPages.Focused)
            {
                CopyMultiplePages();
                _isCut = false;
            }
            else
            {
                CopySelectedObject();
            }
        }

        /// <summary>
        /// Pastes pages at the tree's selected index when the clipboard holds page data under that
        /// key. Otherwise it pastes a drawing object, then redraws and zooms to fit.
        /// </summary>
        private void contextMnAtPagesPaste_Click(object sender, EventArgs e)
        {
            PasteMultiplePages(() =>
                {
                    if (Clipboard.ContainsData("VELRANEX_DRAWING_INFORMATION"))
                    {
                        _presenter.PasteTabsFromClipboardOnIndex(Clipboard.GetData("VELRANEX_DRAWING_INFORMATION") as
                                                                     HN_ClipboardDrawingInformation,
                                                                 atPages.SelectedIndex);
                    }
                    else
                    {
                        PasteObject();
                        hGraphicsViewerControl.RefreshScene();
                        hGraphicsViewerControl.ZoomAll();
                    }
                });
        }

        /// <summary>
        /// Same confirmation rule as the Delete key in atPages_KeyDown: the plural text is used
        /// when more than one node is selected.
        /// </summary>
        private void contextMnAtPagesDelete_Click(object sender, EventArgs e)
        {
            var message = _deleteMessageBoxContent;
            //check if more than 1 pages are selected
            if (atPages.SelectedNodes.Count > 1)
            {
                message = _deleteFewMessageBoxContent;
            }
            if (MessageBox.Show(message, _deleteMessageBoxTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                RemoveSelectedPages();
            }
        }

        /// <summary>
        /// Cut applies only to pages. When the tree is not focused, nothing happens.
        /// </summary>
        private void contextMnAtPagesCut_Click(object sender, EventArgs e)
        {
            if (atPages.Focused)
            {
                _isCut = true;
                CopyMultiplePages();
            }
        }

        /// <summary>
        /// Inserts a new scene at the tree's selected index instead of appending it at the end.
        /// </summary>
        private void contextMnAtPagesInsert_Click(object sender, EventArgs e)
        {
            var selectedIndex = atPages.SelectedIndex;
            _presenter.CreateNewSceneOnIndex(selectedIndex);
            hGraphicsViewerControl.Refresh();
        }

        #endregion ContextMenu

        #region Reorder pages

        /// <summary>
        /// Swaps two tabs and their tree nodes, moves the selection to the destination, and reports
        /// the move to the presenter. For example, with src at 1 and dst at 3, tabs 1 and 3 trade
        /// places, as do nodes 1 and 3, and the selection becomes 3.
        /// </summary>
        private void swapTabPages(SuperTabItem src, SuperTabItem dst)
        {
            var s = mainTabStrip.Tabs.IndexOf(src); //tab indices
            var d = mainTabStrip.Tabs.IndexOf(dst);

            // Both nodes are copied before either slot is overwritten. Otherwise the second
            // assignment would read a node that has already been replaced.
            var node1 = atPages.Nodes[s].Copy();
            var node2 = atPages.Nodes[d].Copy();

            mainTabStrip.Tabs[d] = src;
            mainTabStrip.Tabs[s] = dst;

            atPages.Nodes[d] = node1;
            atPages.Nodes[s] = node2;

            mainTabStrip.SelectedTabIndex = d;
            atPages.SelectedIndex = d;

            _presenter.UpdateSceneOrder(s, d);
        }

        private void atPages_DragDrop(object sender, DragEventArgs e)
        {
            dragIndex = atPages.SelectedIndex;
        }

        /// <summary>
        /// While a tab is dragged, it is swapped with whichever tab is under the pointer, so moving
        /// across the strip moves the page one step at a time. Layout and tree updates are held
        /// until all swaps are done.
        /// </summary>
        private void mainTabStrip_DragOver(object sender, DragEventArgs e)
        {
            atPages.Parent.SuspendLayout();
            atPages.BeginUpdate();
            var src = (SuperTabItem)e.Data.GetData(typeof(SuperTabItem));
            var dst = mainTabStrip.getPointedTab();

            if (dst != null)
            {
                // Swapping happens only when the dragged data is the tab that was pressed before
                // the drag began. Other drag data gets no Move effect.
                if (src == mainTabStrip.GetPreClicedTab())
                {
                    e.Effect = DragDropEffects.Move;

                    if (dst != src)
                    {
                        swapTabPages(src, dst);
                    }
                }
            }
            atPages.EndUpdate();
            atPages.Parent.ResumeLayout(true);
        }

        /// <summary>
        /// Reorders tabs to match tree nodes dropped at a new position, using adjacent swaps that
        /// are each reported to the presenter. A drop onto a parent node is cancelled, so the page
        /// list stays flat.
        /// </summary>
        private void atPages_BeforeNodeDrop(object sender, TreeDragDropEventArgs e)
        {
            // This is a deferred query, so Count and ElementAt re-sort on every call. The order
            // stays stable because only tabs move in this method, not tree nodes.
            var draggedNodes = e.Nodes.OrderBy(n => n.Index);

            if (e.NewParentNode != null)
            {
                e.Cancel = true;
                return;
            }
            // suspend binding update while moving tab item
            mainTabStrip.Parent.SuspendLayout();
            mainTabStrip.BeginUpdate();

            // Counts the dragged nodes that moved downward. The upward branch uses it to work out
            // how many earlier nodes were placed above the insert point.
            var mntAdded = 0;
            for (var i = 0; i < draggedNodes.Count(); i++)
            {
                dragIndex = atPages.Nodes.IndexOf(draggedNodes.ElementAt(i));
                // Downward move: the tab bubbles right, starting from its index minus i. For
                // example, one node at 1 with InsertPosition 4 gives fi = 1 and three swaps,
                // (1,2), (2,3) and (3,4), ending at 4. The loop stops at the last tab.
                if (e.InsertPosition > dragIndex)
                {
                    var fi = atPages.Nodes.IndexOf(draggedNodes.ElementAt(i)) - i;
                    for (var k = 0; k < e.InsertPosition - dragIndex + i; k++)
                    {
                        if (fi + (k + 1) >= atPages.Nodes.Count)
                        {
                            break;
                        }

                        var src = (SuperTabItem)mainTabStrip.Tabs[fi + k];
                        var dst = (SuperTabItem)mainTabStrip.Tabs[fi + (k + 1)];

                        var s = mainTabStrip.Tabs.IndexOf(src); //tab indices
                        var d = mainTabStrip.Tabs.IndexOf(dst);

                        mainTabStrip.Tabs[d] = src;
                        mainTabStrip.Tabs[s] = dst;

                        mainTabStrip.SelectedTabIndex = d;
                        _presenter.UpdateSceneOrder(s, d);
                    }
                    mntAdded++;
                }
                else
                {
                    // Upward move: the tab bubbles left. For example, one node at 4 with
                    // InsertPosition 1 gives 4 - 1 - 0 - 1 = 2 swaps, (4,3) and (3,2), ending at
                    // 2. The loop stops at index 0.
                    var s = dragIndex;
                    for (var k = 0; k < dragIndex - e.InsertPosition - (i - mntAdded) - 1; k++)
                    {
                        if (s - (k + 1) < 0)
                        {
                            break;
                        }

                        var src = (SuperTabItem)mainTabStrip.Tabs[s - k];
                        var dst = (SuperTabItem)mainTabStrip.Tabs[s - (k + 1)];

                        var ss = mainTabStrip.Tabs.IndexOf(src); //tab indices
                        var d = mainTabStrip.Tabs.IndexOf(dst);

                        SuperTabItem last = null;
                        if (i - 1 >= 0)
                        {
                            last = (SuperTabItem)draggedNodes.ElementAt(i - 1).Tag;
                        }

                        // Stops before passing the tab of the previously dragged node, so several
                        // dragged pages keep their relative order.
                        if (last == dst)
                        {
                            break;
                        }

                        mainTabStrip.Tabs[d] = src;
                        mainTabStrip.Tabs[ss] = dst;
                        mainTabStrip.SelectedTabIndex = d;

                        _presenter.UpdateSceneOrder(ss, d);
                    }
                }
            }

            mainTabStrip.EndUpdate();
            mainTabStrip.Parent.ResumeLayout();
        }

        #endregion Reorder pages

        /// <summary>
        /// Switching to the tpAdditional tab reloads the additional-articles list into its picker.
        /// Both branches clear the current drawing-type and additional-item selections, so no
        /// earlier pick carries over.
        /// </summary>
        private void tbLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tbLeft.SelectedTab.Name == "tpAdditional")
            {
                _presenter.PopulateBSWithAdditionalArticles(false);
                dlg_WU_AdditionalArticlesPicker1.SetItemListForAdditional(_presenter.GetAdditionalPickerController()
                                                                                 .GetAdditionalList());
                _presenter.GetDrawingPickerController().GetDrawingTypesModel().SelectedItem = null;
                _presenter.GetDrawingPickerController().GetDrawingTypesModel().SelectedAdditionalItem = null;
            }
            else
            {
                _presenter.GetDrawingPickerController().GetDrawingTypesModel().SelectedItem = null;
                _presenter.GetDrawingPickerController().GetDrawingTypesModel().SelectedAdditionalItem = null;
            }
        }

        private void biDrawRectangle_Click(object sender, EventArgs e)
        {
            _drawRectanglePlugin.SetActive(true);
        }

        /// <summary>
        /// Each pattern button carries its HN_HatchItem in Tag. The hatch plugin is given the
        /// pattern before it is switched on.
        /// </summary>
        private void biHatchMode_OnPatternButtonClick(object sender, EventArgs e)
        {
            var buttonItem = (ButtonItem)sender;
            var hatchItem = (HN_HatchItem)buttonItem.Tag;
            _hatchPlugin.Activate(hatchItem);
            _hatchPlugin.SetActive(true);
        }

        /// <summary>
        /// Opens a hatch editor dialog with its own model and controller. On OK, the edited model
        /// is saved through the presenter, and the gallery is extended only when a non-null item
        /// comes back.
        /// </summary>
        private void biHatchMode_OnLoadHatchButtonClick(object sender, EventArgs e)
        {
            _presenter.DeactivateTools();

            var hatchEditor = new Hatch.Dlg_WU_HatchEditor();
            hatchEditor.SetEditableDbId(true);
            var ShowPartEditor = new CommonControls.Dlg_WF_EmptyForm(hatchEditor, "Hatch editor");
            var m = new HN_HatchModel();
            // The controller lives only as long as the dialog, so it is disposed when the dialog
            // closes, whatever the result.
            using (var dc = new HN_HatchController(m, hatchEditor))
            {
                if (ShowPartEditor.ShowDialog() == DialogResult.OK)
                {
                    var hatchItem = _presenter.AppendHatchToDatabase(m);
                    if (hatchItem != null)
                    {
                        biHatchMode.AddHatchToGallery(hatchItem);
                    }
                }
            }
        }

        private void biFillet_Click(object sender, EventArgs e)
        {
            // The radius is read from the button before activation, so the plugin starts with the
            // current value.
            _filletPlugin.SetRadius(biFillet.GetRadius());
            ActivateOrDeactivatePlugin(_filletPlugin);
        }

        /// <summary>
        /// Marks the page context menu as open, then finds the enclosing GraphicsForm. The search
        /// starts at this control, which is itself a GraphicsForm, so the result is this form.
        /// </summary>
        private void atPagesContextMenu_Opened(object sender, EventArgs e)
        {
            isAtPagesContextMenuOpened = true;

            Control parent = this;
            while (parent != null && !(parent is GraphicsForm))
            {
                parent = parent.Parent;
            }

            var graphicsForm = parent as GraphicsForm;

            if (graphicsForm != null)
            {
                // Stopping and then starting the form's timer restarts its interval from the
                // moment the menu opened.
                graphicsForm.HoribleTimerBySolrenia.Stop();
                graphicsForm.HoribleTimerBySolrenia.Start();
            }
        }

        private void biDrawCircle_Click(object sender, EventArgs e)
        {
            _drawCirclePlugin.SetActive(true);
        }

        private void biConstrLines_Click(object sender, EventArgs e)
        {
            _presenter.CallInsertSnappingGrid();
        }

        /// <summary>
        /// Before render mode is toggled, the presenter's tools and the tracked plugin are switched
        /// off, and the plugins are reset to their defaults, so no drawing tool stays active across
        /// the mode change.
        /// </summary>
        private void biRenderMode_Click(object sender, EventArgs e)
        {
            _presenter.DeactivateTools();

            if (_pluginToDeactivate != null)
            {
                _pluginToDeactivate.SetActive(false);
                _pluginToDeactivate = null;
            }

            SetDefaultPluginStates();

            _presenter.ToggleRenderMode();
            hGraphicsViewerControl.RefreshScene();
        }

        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            hGraphicsViewerControl.RefreshScene();
        }

        private void biZoomAll_Click(object sender, EventArgs e)
        {
            _presenter.CallZoomAll();
        }

        private void biZoomIn_Click(object sender, EventArgs e)
        {
            _presenter.CallZoomIn();
        }

        private void biZoomOut_Click(object sender, EventArgs e)
        {
            _presenter.CallZoomOut();
        }

        /// <summary>
        /// Builds the drawing area's context menu items and connects them. Insert actions use
        /// _currentMouseScenePosition, read at click time, as the placement point. Snap and delete
        /// items reuse the ribbon button handlers.
        /// </summary>
        private void InitializeContextMenu()
        {
            // drawing context menu
            mnuZoomWindow = new ToolStripMenuItem
                {
                    Text = "Zoom window",
                    Image = Properties.Resources.Zoom,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuZoomAll = new ToolStripMenuItem
                {
                    Text = "Zoom all",
                    Image = Properties.Resources.Zoom_all,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuCalculator = new ToolStripMenuItem
                {
                    Text = "Calculator",
                    Image = Properties.Resources.Calculator,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuInsertCrossSection = new ToolStripMenuItem
                {
                    Text = "Insert cross section",
                    Image = Properties.Resources.Insert_cs,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuInsertView = new ToolStripMenuItem
                {
                    Text = "Insert view",
                    Image = Properties.Resources.Insert_view,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuInsertDXF = new ToolStripMenuItem
                {
                    Text = "Insert DXF",
                    Image = Properties.Resources.Insert_DXF,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuInsertText = new ToolStripMenuItem
                {
                    Text = "Insert text",
                    Image = Properties.Resources.Add_List_16,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuInsertPartsList = new ToolStripMenuItem
                {
                    Text = "Insert parts list",
                    Image = Properties.Resources.Insert_pl,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuInsertImage = new ToolStripMenuItem
                {
                    Text = "Insert image",
                    Image = Properties.Resources.Insert_image,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuRotateObject = new ToolStripMenuItem
                {
                    Text = "Rotate 90",
                    Image = Properties.Resources.Rotate_16,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuMirrorObject = new ToolStripMenuItem
                {
                    Text = "Mirror",
                    Image = Properties.Resources.mirror_16,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuMirrorVerticallyObject = new ToolStripMenuItem
                {
                    Text = "Mirror Vertically",
                    Image = Properties.Resources.flip_vertical_16,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuMirrorHorizontallyObject = new ToolStripMenuItem
                {
                    Text = "Mirror Horizontally",
                    Image = Properties.Resources.flip_horizontal_16,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuInsertSnapPnt = new ToolStripMenuItem
                {
                    Text = "Insert Snap Points",
                    Image = Properties.Resources.AddPoints,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuInsertVerticalSnapLines = new ToolStripMenuItem
                {
                    Text = "Insert Vertical Snap Lines",
                    Image = Properties.Resources.AddVLines,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuInsertHorizontalSnapLines = new ToolStripMenuItem
                {
                    Text = "Insert Horizontal Snap Lines",
                    Image = Properties.Resources.AddHLines,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuDeleteSnapObjects = new ToolStripMenuItem
                {
                    Text = "Delete Snap Points and Lines",
                    Image = Properties.Resources.RemoveSnap,
                    ImageScaling = ToolStripItemImageScaling.None
                };
            mnuDeleteObject = new ToolStripMenuItem
                {
                    Text = "Delete",
                    Image = Properties.Resources.Delete,
                    ImageScaling = ToolStripItemImageScaling.None
                };

            // events
            mnuZoomWindow.Click += (s, e) => _presenter.CallZoomWindow();
            mnuZoomAll.Click += (s, e) => _presenter.CallZoomAll();
            mnuCalculator.Click += (s, e) => _presenter.CallCalculator();
            mnuInsertCrossSection.Click += (s, e) => _presenter.CallInsertCrossSection(_currentMouseScenePosition);
            mnuInsertView.Click += (s, e) => _presenter.CallInsertView(_currentMouseScenePosition);
            mnuInsertDXF.Click += (s, e) => _presenter.CallInsertDxf(_currentMouseScenePosition);
            mnuInsertText.Click += (s, e) => _presenter.CallInsertText(_currentMouseScenePosition);
            mnuInsertPartsList.Click += (s, e) => _presenter.CallInsertPartsList(_currentMouseScenePosition);
            // The image is inserted at the scene point (0, 0), not at the mouse position.
            mnuInsertImage.Click += (s, e) => _presenter.CallInsertImage(new PointF(0.0f, 0.0f));
            mnuInsertSnapPnt.Click += (s, e) => biSnapPoints_Click(s, e);
            mnuInsertHorizontalSnapLines.Click += (s, e) => biSnapHLines_Click(s, e);
            mnuInsertVerticalSnapLines.Click += (s, e) => biSnapVLines_Click(s, e);
            mnuDeleteSnapObjects.Click += (s, e) => biSnapRemove_Click(s, e);
            mnuDeleteObject.Click += (s, e) => biRemove_Click(s, e);
            mnuRotateObject.Click += (s, e) => _presenter.RotateObject();
            mnuMirrorObject.Click += (s, e) => _presenter.MirrorObject();
            mnuMirrorVerticallyObject.Click += (s, e) => _presenter.MirrorVertically();
            mnuMirrorHorizontallyObject.Click += (s, e) => _presenter.MirrorHorizontally();

            mnuAddSnapToObject = new ToolStripMenuItem()
            {
                Text = "_Create custom snap point",
                Image = Properties.Resources.AddPoints,
                ImageScaling = ToolStripItemImageScaling.None
            };
            // Works only while the move-with-snap-points plugin is active. It switches that plugin
            // off and turns on the custom snap point plugin instead.
            mnuAddSnapToObject.Click += (s, e) =>
            {
                if (!_moveWithSnapPointsPlugin.IsActive())
                    return;

                _moveWithSnapPointsPlugin.SetActive(false);
                _createCustomSnapPointPlugin.SetActive(true);
                // The state-change handler is attached only once, so repeated clicks do not stack
                // handlers. It reactivates the move plugin on any state change of the custom snap
                // plugin, whether that is activation or deactivation.
                if (!_customSnapHandlerAdded)
                {
                    _createCustomSnapPointPlugin.OnActiveStateChanged += (active, sender) =>
                    {
                        _moveWithSnapPointsPlugin.SetActive(true);
                    };
                    _customSnapHandlerAdded = true;
                }
            };

            mnuRemoveSnap = new ToolStripMenuItem()
            {
                Text = "_Remove custom snap point",
                Image = Properties.Resources.RemoveSnap,
                ImageScaling = ToolStripItemImageScaling.None
            };
            // Removes the snap point currently selected in the move-with-snap-points plugin. The
            // call is skipped when that plugin is null.
            mnuRemoveSnap.Click += (s, e) =>
            {
                if (_moveWithSnapPointsPlugin != null)
                {
                    _moveWithSnapPointsPlugin.RemoveSelectedSnapPoint();
                }
            };
        }

        /// <summary>
        /// Set the first time mnuAddSnapToObject attaches its OnActiveStateChanged handler, and
        /// never cleared in this code.
        /// </summary>
        private bool _customSnapHandlerAdded;

        /// <summary>
        /// Drops onto the viewer are always shown as Copy.
        /// </summary>
        private void GraphicsViewer_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }
    }
}
