/*
 * Event handlers and helpers for the glass panel table control: they pass user actions (image
 * changes, description edits, composition tree selection, price options, thickness input) to the
 * presenter or the data model, then refresh the affected 3D viewers. Composition tree selection
 * decides whether the create or remove compound button is shown. Splitter position is read from
 * and written to the current user's registry, but saving only starts after the Layout handler has
 * applied the initial value on first visibility. DetachData unsubscribes from the presenter, drops
 * references, disposes, and then sets _isDisposed so later Dispose calls return early. When
 * _blockEvent is set, several handlers update only control state and skip presenter or model
 * writes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using EvnoroComponents;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.Controls;
using HDialogs.CommonControls;
using HDialogs.IGU;
using HDialogsDataModels;
using ScenePlugins;
using HPermissionManagement;
using Microsoft.Win32;
using Presentation.Winforms.Translation;


namespace HDialogs.GlassPanelTable
{
    public partial class Dlg_WU_GlassPanelTable : UserControl, HIPermission
    {
        private void bCalculateThickness_Click(object sender, EventArgs e)
        {
            CallCalculateThicknessExpression(false);
        }


        private void tbDescription_Leave(object sender, EventArgs e)
        {
            // Writes the edited text into the multilingual description for the current language
            // when focus leaves, so the model holds the latest text without an explicit save step.
            _dataModel.Description.SetTextInCurrentLanguage(tbDescription.Text, _dataModel.DBFabricatorIsK);
        }

        private void splitContainer2_Panel1_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void tsbAddOutsideImage_Click(object sender, EventArgs e)
        {
            // Only an OK result changes anything. After the presenter loads the image, just the
            // two panel viewers are refreshed, because those are the views redrawn here after an
            // image change; the general view is left alone.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                var fileName = openFileDialog.FileName;
                _presenter.ChangeOutsideImageFromFile(fileName);
                gvPanelsViewer.RefreshScene();
                gvPanelsVerticalViewer.RefreshScene();
            }
        }

        private void tsbAddInsideImage_Click(object sender, EventArgs e)
        {
            // Same flow as the outside image, but the file goes to the inside image slot.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                var fileName = openFileDialog.FileName;
                _presenter.ChangeInsideImageFromFile(fileName);
                gvPanelsViewer.RefreshScene();
                gvPanelsVerticalViewer.RefreshScene();
            }
        }

        private void tCompositions_SelectionChanged(object sender, EventArgs e)
        {
            // Both compound buttons start hidden, so each branch below only has to show the one
            // that applies, and any early return leaves both hidden.
            tsCreateCompound.Visible = false;
            tsRemoveCompound.Visible = false;

            var selectedNodes = tCompositions.SelectedNodes;

            // Empty selection: the presenter is told with null, and the 3D plugin's selection is
            // resynced only if the presenter reports a change.
            if (selectedNodes.Count == 0)
            {
                if (_presenter.CompositionsSelectionsWasChangedTo(null))
                    _selectionIn3DPlugin.UpdateSelectionFromScene();

                gvGeneralView.RefreshScene();
                return;
            }

            if (selectedNodes.Count == 1)
            {
                var node = selectedNodes[0];
                // A compound node: removal is offered only for top-level compounds other than the
                // main compound node. The presenter is notified unless _blockEvent is set.
                if (node.Tag is IHN_GlassTableModel_Compound)
                {
                    if (node.Parent == null && node != mainCompoundNode)
                    {
                        tsRemoveCompound.Visible = true;
                        tsCreateCompound.Visible = false;
                    }

                    if (!_blockEvent)
                        _presenter.CompositionsSelectionsWasChangedToCompound((IHN_GlassTableModel_Compound) node.Tag);

                    gvGeneralView.RefreshScene();
                    return;
                }

                // Because of the check above, this is reached only when the main compound node's
                // Tag is not a compound model; nothing is selected in the presenter, only the view
                // is redrawn.
                if (node == mainCompoundNode)
                {
                    gvGeneralView.RefreshScene();
                    return;
                }
                
                // A node with a parent can be grouped into a new compound, so the create button is
                // offered.
                if (node.Parent != null)
                {
                    tsRemoveCompound.Visible = false;
                    tsCreateCompound.Visible = true;
                }

                // For a component, the 3D selection is resynced only when the presenter reports
                // that the selection actually changed.
                if (node.Tag is IHN_GlassTableModel_Component && !_blockEvent)
                    if (_presenter.CompositionsSelectionsWasChangedTo((IHN_GlassTableModel_Component) node.Tag))
                        _selectionIn3DPlugin.UpdateSelectionFromScene();

                gvGeneralView.RefreshScene();
                return;
            }

            // Multi-selection: compound creation is offered only if every selected node has the
            // same non-null parent and their indexes form an unbroken run. No presenter call or
            // general view refresh happens on this path.
            var componentsSameDepthSelected = new List<Node>();

            var parentNode = selectedNodes[0].Parent;
            foreach (Node selectedNode in selectedNodes)
            {
                if (selectedNode.Parent == null)
                    return;

                if (parentNode != selectedNode.Parent)
                    return;

                componentsSameDepthSelected.Add(selectedNode);
            }

            // Sorting by Index makes the run check independent of the order in which nodes were
            // selected.
            componentsSameDepthSelected = componentsSameDepthSelected.OrderBy(n => n.Index).ToList();

            if (componentsSameDepthSelected.Count == 0)
                return;

            // Holds the next expected index. Example: indexes 2, 3, 4 pass and show the button;
            // indexes 2, 4 return at the second node because 3 was expected.
            var confererNumberInSequence = componentsSameDepthSelected[0].Index;

            foreach (var node in componentsSameDepthSelected)
            {
                if (confererNumberInSequence != node.Index)
                    return;

                confererNumberInSequence++;
            }

            tsCreateCompound.Visible = true;
        }

        /// <summary>
        /// One context menu is shared by all three viewers; each item's handler finds the viewer
        /// that opened the menu, so the same items act on whichever view was right-clicked.
        /// </summary>
        private void CreateContextMenu()
        {
            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
            ToolStripMenuItem zoomAllContext = new ToolStripMenuItem(ZoomAllContext);
            ToolStripMenuItem viewFromFront = new ToolStripMenuItem(ViewFromFront);
            ToolStripMenuItem viewFromBack = new ToolStripMenuItem(ViewFromBack);
            ToolStripMenuItem viewFromTop = new ToolStripMenuItem(ViewFromTop);
            ToolStripMenuItem viewFromBottom = new ToolStripMenuItem(ViewFromBottom);
            ToolStripMenuItem viewFromLeft = new ToolStripMenuItem(ViewFromLeft);
            ToolStripMenuItem viewFromRight = new ToolStripMenuItem(ViewFromRight);

            contextMenuStrip.Items.AddRange(new ToolStripItem[] { zoomAllContext,
                                                                  viewFromFront,
                                                                  viewFromBack, 
                                                                  viewFromTop,
                                                                  viewFromBottom,
                                                                  viewFromLeft,
                                                                  viewFromRight});

            gvGeneralView.ContextMenuStrip = contextMenuStrip;
            gvPanelsVerticalViewer.ContextMenuStrip = contextMenuStrip;
            gvPanelsViewer.ContextMenuStrip = contextMenuStrip;

            zoomAllContext.Click += (s, e) => { GetViewerParentFromMenuItem(s as ToolStripMenuItem).ZoomAll(); };
            // The Front and Back items call the viewer's ViewFromTop and ViewFromBottom, and the
            // Top and Bottom items call ViewFromFront and ViewFromBack; changing these pairs
            // changes which camera each menu entry shows.
            viewFromFront.Click += (s, e) => { GetViewerParentFromMenuItem(s as ToolStripMenuItem).ViewFromTop(); };
            viewFromBack.Click += (s, e) => { GetViewerParentFromMenuItem(s as ToolStripMenuItem).ViewFromBottom(); };
            viewFromTop.Click += (s, e) => { GetViewerParentFromMenuItem(s as ToolStripMenuItem).ViewFromFront(); };
            viewFromBottom.Click += (s, e) => { GetViewerParentFromMenuItem(s as ToolStripMenuItem).ViewFromBack(); };
            viewFromLeft.Click += (s, e) => { GetViewerParentFromMenuItem(s as ToolStripMenuItem).ViewFromLeft(); };
            viewFromRight.Click += (s, e) => { GetViewerParentFromMenuItem(s as ToolStripMenuItem).ViewFromRight(); };
        }

        /// <summary>
        /// The item's Owner is the shared ContextMenuStrip and its SourceControl is the control
        /// that opened it. Both casts throw InvalidCastException if the item is not owned directly
        /// by a ContextMenuStrip or the menu was opened from a control that is not a graphics
        /// viewer.
        /// </summary>
        private HGraphicsViewer.HGraphicsViewerControl GetViewerParentFromMenuItem(ToolStripMenuItem menuItem)
        {
            var owner = (ContextMenuStrip)menuItem.Owner;
            var viewer = (HGraphicsViewer.HGraphicsViewerControl)owner.SourceControl;
            return viewer;
        }

        private void tsbRotateRearImage_Click(object sender, EventArgs e)
        {
            // Acts on the image currently selected in the presenter, then refreshes the two panel
            // viewers that show images.
            _presenter.RotateSelectedImage90Left();
            gvPanelsViewer.RefreshScene();
            gvPanelsVerticalViewer.RefreshScene();
        }

        private void tsbMirrorRearImage_Click(object sender, EventArgs e)
        {
            // Same pattern as rotation: presenter edits the selected image, then both panel
            // viewers are redrawn.
            _presenter.MirrorSelectedImage();
            gvPanelsViewer.RefreshScene();
            gvPanelsVerticalViewer.RefreshScene();
        }

        private void tsbRemoveSelectedImage_Click(object sender, EventArgs e)
        {
            // Removal goes through the presenter's current image selection; both panel viewers are
            // refreshed so the image disappears from each.
            _presenter.RemoveSelectedImage();
            gvPanelsViewer.RefreshScene();
            gvPanelsVerticalViewer.RefreshScene();
        }

        private void gvGeneralView_MouseDown(object sender, MouseEventArgs e)
        {
        }
        
        private void bEditDescription_Click(object sender, EventArgs e)
        {
            // The textbox text is stored first so the language editor starts from what the user
            // typed. The textbox is reloaded only when EditLanguageItemList returns true.
            _dataModel.Description.SetTextInCurrentLanguage(tbDescription.Text, _dataModel.DBFabricatorIsK);
            if (_dataModel.Description.EditLanguageItemList())
                tbDescription.Text = _dataModel.Description.GetTextInCurrentLanguage(_dataModel.DBFabricatorIsK);
        }

        public int GetMainSplitterDistance()
        {
            return spGeneral.SplitterDistance;
        }

        public void SetMainSplitterDistance(int splitterDistance)
        {
            // Also kept in _generalSplitterValue, which the Layout handler applies the first time
            // the control becomes visible.
            _generalSplitterValue = splitterDistance;
            spGeneral.SplitterDistance = splitterDistance;
        }


        /// <summary>
        /// Gates both registry saving and restoring of the splitter position.
        /// </summary>
        public bool StoreWindowSettings { get; set; }


        private void SaveWindowSettings()
        {
            // Nothing is written until the Layout handler has applied the initial distance, so
            // splitter moves before that point do not overwrite the stored value.
            if ((!StoreWindowSettings) || (!_generalSplitterDistanceWasSet))
                return;

            // CreateSubKey opens the key or creates it if missing; the distance is stored as a
            // DWORD, which RestoreWindowSettings casts back to int.
            var keyWhereWindowIsSaved = Registry.CurrentUser.CreateSubKey("Software\\Evnoro\\Velranex\\Settings\\Dlg_WU_GlassPanelTable");
            keyWhereWindowIsSaved.SetValue("GeneralSplitterDistance", spGeneral.SplitterDistance, RegistryValueKind.DWord);
        }

        /// <summary>
        /// Fits the contents of all three viewers to their current sizes.
        /// </summary>
        private void ZoomAll()
        {
            gvGeneralView.ZoomAll();

            gvPanelsViewer.ZoomAll();

            gvPanelsVerticalViewer.ZoomAll();
        }

        private void RestoreWindowSettings()
        {
            // Every exit path ends with ZoomAll, so the viewers are fitted whether or not a stored
            // value exists.
            if (!StoreWindowSettings)
            {
                ZoomAll();
                return;
            }

            var keyWhereWindowSizeIsStored = Registry.CurrentUser.OpenSubKey("Software\\Evnoro\\Velranex\\Settings\\Dlg_WU_GlassPanelTable");
            if (keyWhereWindowSizeIsStored == null)
            {
                ZoomAll();
                return;
            }

            const int defaultSplitterValueValue = 290;
            // 290 is used when the key exists but the value is absent. The (int) cast relies on
            // the value being a DWORD, as SaveWindowSettings writes it.
            var splitterValue = (int)keyWhereWindowSizeIsStored.GetValue("GeneralSplitterDistance", defaultSplitterValueValue);
            
            const int minSizeValue = 30;

            // Clamps to [30, Height - 30]. Example: height 500 and stored 480 gives 470; stored 10
            // gives 30. The upper bound is applied last, so it wins when the panel is shorter than
            // 60.
            if (splitterValue < minSizeValue)
                splitterValue = minSizeValue;

            if (splitterValue > (spGeneral.Height - minSizeValue))
                splitterValue = (spGeneral.Height - minSizeValue);

            // Goes through SetMainSplitterDistance so _generalSplitterValue holds the restored
            // value for the Layout handler.
            SetMainSplitterDistance(splitterValue);

            ZoomAll();
        }

        public void SetIsDisposed(bool isDisposed)
        {
            _isDisposed = isDisposed;
        }

        /// <summary>
        /// Order matters: presenter events are detached first so the presenter no longer calls into
        /// this control; references are cleared; Dispose(true) runs while _isDisposed is still
        /// false; only then is the flag set so later Dispose calls do nothing. Handlers that use
        /// _presenter or _dataModel would throw NullReferenceException if raised after this.
        /// </summary>
        public void DetachData()
        {
            if (_presenter != null)
            {
                _presenter.OpenView -= OpenView;
                _presenter.SetCompositionsToModel -= SetCompositionsToModel;
                _presenter.SetWeightControlEnable -= SetWeightControlEnable;
                _presenter.SelectComponent -= SelectComponent;
                _presenter.EnableImageModificationIcons -= EnableImageModificationIcons;
                _presenter.SetTotalThicknessVisibility -= SetTotalThicknessVisibility;
            }

            _presenter = null;
            _dataModel = null;
            _initialData = null;

            Dispose(true);

            SetIsDisposed(true);
        }

        private void spGeneral_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // SaveWindowSettings checks the same flag; this outer test skips the call before the
            // initial distance is applied.
            if(_generalSplitterDistanceWasSet)
                SaveWindowSettings();
        }

        private void Dlg_WU_GlassPanelTable_Layout(object sender, LayoutEventArgs e)
        {
            // Reacts only to this control's own Visible change, and only when it becomes visible.
            if (e.AffectedControl != this || e.AffectedProperty != "Visible")
                return;

            if (!Visible)
                return;

            // Applies the pending distance once. Any SplitterMoved raised by this assignment still
            // sees the flag as false, so the value is not saved back.
            if (!_generalSplitterDistanceWasSet)
            {
                spGeneral.SplitterDistance = _generalSplitterValue;
                _generalSplitterDistanceWasSet = true;
            }
        }

        private void bEditor_Click(object sender, EventArgs e)
        {
            _presenter.EditCompleteDescription();
        }

        private void bInformation_Click(object sender, EventArgs e)
        {
            _presenter.EditBaseInformation();
        }

        private void rbFromTable_CheckedChanged_1(object sender, EventArgs e)
        {
            // The table selector's Enabled state follows the radio button even while _blockEvent
            // is set; only the model write and recoloring are skipped.
            dbSurfaceFinishFromTable.Enabled = rbFromTable.Checked;

            if (_blockEvent)
                return;

            _dataModel.TechnicalPart.UseSurfaceFinish = rbFromTable.Checked;
            // Checked: the first and last components take colors from the surface finish;
            // unchecked: from the technical color.
            if(rbFromTable.Checked)
                UpdateFirstAndLastComponentsColorsFromSurfaceFinish(_dataModel.TechnicalPart.SurfaceFinish);
            else
                UpdateFirstAndLastComponentsColorsFromTechnicalColor();
        }

        private void rbFromSystem_CheckedChanged_1(object sender, EventArgs e)
        {
            // The color controls follow the radio state; when not blocked, components are
            // recolored from the technical color on both check and uncheck.
            colorPreview.Enabled = rbFromSystem.Checked;
            bColorChooser.Enabled = rbFromSystem.Checked;

            if (_blockEvent)
                return;

            UpdateFirstAndLastComponentsColorsFromTechnicalColor();
        }

         /// <summary>
         /// Recursive: only leaf controls (those with no children) are disabled, while containers
         /// stay enabled. This lets callers re-enable single leaves afterwards and have them work.
         /// </summary>
         private void DisableChildrenControls(Control parentControl)
         {
             if(!parentControl.HasChildren)
             {
                 parentControl.Enabled = false;
                 return;
             }

             foreach (var control in parentControl.Controls)
             {
                DisableChildrenControls(control as Control);
             }
         }

        /// <summary>
        /// Locks most of the dialog and leaves only currency, price type, prices, surcharges,
        /// calculation variables, irregular shape and supplier editable. Tooltips on those controls
        /// show the texts from _initialData.SpecificEditingData, so _initialData must be set before
        /// this runs.
        /// </summary>
        private void InitEditingSpecificityDialogMode()
        {
             gbBasic.Enabled = false;
             gbGeneral.Enabled = false;
             tCompositions.Enabled = false;
             GRBOX_SwapingDimension.Enabled = false;

             // Leaves inside the currency layout are disabled first and then the currency combo is
             // re-enabled; reversing these steps would leave it disabled.
             DisableChildrenControls(tlCommercialDataCurrency);
             cbCurrency.Enabled = true;

             rbPriceTypeSurface.Enabled = true;
             rbPriceTypePiece.Enabled = true;
             dtbPriceMeterSquare.Enabled = true;

             DisableChildrenControls(gbAdditionalPrices);
             dtbComprehensivePrice.Enabled = true;
             // The group itself stays enabled, so the comprehensive price field enabled just
             // above stays editable.
             gbAdditionalPrices.Enabled = true;

             gbSurcharges.Enabled = true;

             gbCalculationVariable.Enabled = true;

             gbIrregularShapedGlass.Enabled = true;
            
             gbSupplier.Enabled = true;

             // All price table leaves are disabled and both price mode radio buttons are
             // explicitly turned off as well.
             DisableChildrenControls(gbPriceTable);
             rbPricePerSquare.Enabled = false;
             rbPriceTable.Enabled = false;

             tsDesigner.Enabled = false;

             gbSolarFactorUw.Enabled = false;
             gbStatics.Enabled = false;
             gbGlass.Enabled = false;
             gbSurfaceFinishOnly.Enabled = false;
             gbSurfaceFinishAndColor.Enabled = false;
             gbColor.Enabled = false;
            
            // Price type, currency, price per square meter and comprehensive price tooltips are
            // set on both the input controls and their labels where a label exists.
            toolTip.SetToolTip(rbPriceTypeSurface, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_PRICE_TYPE);
            toolTip.SetToolTip(rbPriceTypePiece, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_PRICE_TYPE);
            toolTip.SetToolTip(lPrice, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_PRICE_TYPE);

             toolTip.SetToolTip(gbIrregularShapedGlass,_initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_GLASS_FORME);
             toolTip.SetToolTip(cbCurrency, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_CURRENCY);
            toolTip.SetToolTip(lCurrency, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_CURRENCY);

            toolTip.SetToolTip(dtbPriceMeterSquare, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_PRICE_M2);
             toolTip.SetToolTip(dtbComprehensivePrice, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_COMPR_PRICE);
            
             toolTip.SetToolTip(gbSupplier, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_SUPP_ADDRESSE);

             toolTip.SetToolTip(ctCost, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_VAR_COST);
             toolTip.SetToolTip(ctSurface, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_VAR_SURFACE);
             toolTip.SetToolTip(ctPerimeter, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_VAR_PERIFERY);
             toolTip.SetToolTip(ctWeight, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_VAR_WEIGHT);

             toolTip.SetToolTip(ctSurchShapedGlass, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_VAR_SURCHARGE);
             toolTip.SetToolTip(ctSurchSurface, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_VAR_SURCHARGE_SURFACE);
             toolTip.SetToolTip(ctSurchHWRatio, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_VAR_SURCHARGE_RATIO);

             toolTip.SetToolTip(slSurfaceSurcharge, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_SURCHARGE_SURFACE);
             toolTip.SetToolTip(slWHSurcharges, _initialData.SpecificEditingData.MessageFor_GLASS_OVERRIDE_SURCHARGE_RATIO);
         }

         private void rbAluminiumSheet_CheckedChanging(object sender, CheckBoxXChangeEventArgs e)
         {
             // With exactly one pane no prompt is shown. Otherwise the user must confirm, and the
             // new checked value is not inspected, so the prompt also appears when unchecking.
             if(_dataModel.Compositions.AmountPanes == 1)
                return;

             // Translation ids looked up in the GLASS_TAB group for the title and message.
             const int aluminiumSheetTranslationId = 611;
             const int triggerWarningTranslationId = 612;

             var title = _translate.TranslateMessage("GLASS_TAB", aluminiumSheetTranslationId, "__Warning");
             var message = _translate.TranslateMessage("GLASS_TAB", triggerWarningTranslationId, "__Aluminium sheet type has only one component. If you continue, you'll lose changes. Are you sure you want to continue?");

             var result = MessageBox.Show(message, title, MessageBoxButtons.YesNo);
             // No cancels the pending change, so the radio button keeps its previous state.
             if (result == DialogResult.No)
                 e.Cancel = true;
         }

         private void dgvPriceTable_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
         {
             // Only the top-left header corner (row and column both -1) is handled: just its
             // content is painted and Handled stops the default painting of that cell.
             if (e.ColumnIndex == -1 && e.RowIndex == -1)
             {
                 e.PaintContent(e.ClipBounds);
                 e.Handled = true;
             }
         }

         public bool CanClose()
         {
             // Each surcharge level control is validated only while visible; a hidden one never
             // blocks closing.
             if (slWHSurcharges.Visible && !slWHSurcharges.ValidateMaxLevel())
                 return false;

             if (slSurfaceSurcharge.Visible && !slSurfaceSurcharge.ValidateMaxLevel())
                 return false;

             return true;
         }

         private void gvGeneralView_Resize(object sender, EventArgs e)
         {
             // Each viewer refits its contents after a resize; the other two handlers do the same
             // for their own viewer.
             gvGeneralView.ZoomAll();
         }

         private void gvPanelsViewer_Resize(object sender, EventArgs e)
         {
             gvPanelsViewer.ZoomAll();
         }

         private void gvPanelsVerticalViewer_Resize(object sender, EventArgs e)
         {
             gvPanelsVerticalViewer.ZoomAll();
         }
        
        private void cmAddColumnRow_Opening(object sender, CancelEventArgs e)
        {
            // Items are rebuilt on each opening, so no entries or handlers pile up, and the append
            // line entry appears only when the table has at least one column.
            cmAddColumnRow.Items.Clear();
            ToolStripItem item = cmAddColumnRow.Items.Add(AppendColumnText);
            item.Click += new EventHandler(addColumn_Click);
            if (dgvPriceTable.ColumnCount != 0)
            {
                item = cmAddColumnRow.Items.Add(AppendLineText);
                item.Click += new EventHandler(addLine_Click);
            }
        }

        /// <summary>
        /// Measures the compound's text and the next visible node's text, each plus 32 px of
        /// padding. Example: parent 120 and child 90 give 152 and 122, so the column is fixed at
        /// 152; if the child is wider the column auto-sizes. NextVisibleNode must exist, otherwise
        /// NullReferenceException is thrown.
        /// </summary>
        private void FitNameColumnToParentNodeTextLenght(Node compoundNode)
        {
            if (compoundNode == null)
                return;

            Graphics g = Graphics.FromHwnd(Handle);
            int parentLength = 0;
            int childLength = 0;
            int additionalOffset = 16 + 16;

            parentLength = (int)g.MeasureString(compoundNode.Text, compoundNode.TreeControl.Font).Width + additionalOffset;
            childLength = (int)g.MeasureString(compoundNode.NextVisibleNode.Text, compoundNode.TreeControl.Font).Width + additionalOffset;

            if(parentLength < childLength)
            {
                chName.Width.AutoSize = true;
                return;
            }

            chName.Width.AutoSize = false;
            chName.Width.Absolute = parentLength;
        }

        private void bComalu_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current commercial part; the model is replaced only when
            // the user confirms with OK.
            Dlg_WF_ComaluInformation dlg = new Dlg_WF_ComaluInformation(_dataModel.CommercialPart);
            DialogResult res = dlg.ShowDialog();
            if (res == DialogResult.OK)
            {
                _dataModel.CommercialPart = dlg.GetComaluInformation();
            }
        }

        private void rbComprehensivePrice_CheckedChanged(object sender, EventArgs e)
        {
            // The two price options exclude each other through these handlers. Checking this one
            // sets the flag true and unchecks the other, whose else branch also sets true, so the
            // result stays consistent.
            if (rbComprehensivePrice.Checked)
            {
                _dataModel.CommercialPart.ComprehensivePriceChoosen = true;

                rbMinSurfaceToBeInvoiced.Checked = false;
                dtbMinSurfaceToBeInvoiced.Enabled = false;

                dtbComprehensivePrice.Enabled = true;
                 
            }
            else
            {
                _dataModel.CommercialPart.ComprehensivePriceChoosen = false;
            }
        }

        private void rbMinSurfaceToBeInvoiced_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMinSurfaceToBeInvoiced.Checked)
            {
                // Checking this option sets the flag false and unchecks the comprehensive price,
                // whose else branch also sets false. Unchecking this option alone sets the flag
                // true.
                _dataModel.CommercialPart.ComprehensivePriceChoosen = false;

                rbComprehensivePrice.Checked = false;
                dtbComprehensivePrice.Enabled = false;
                dtbMinSurfaceToBeInvoiced.Enabled = true;
                
            }
            else
            {
                _dataModel.CommercialPart.ComprehensivePriceChoosen = true;
            }
        }

        private void tbTotalThicknessInputOutside_Validated(object sender, EventArgs e)
        {
            const string format = "N1";
            double value;

            // Parsed with the control's cultureInfo. On success the numeric value and a
            // one-decimal "N1" string are both stored; 12.34 becomes "12.3", and N1 adds group
            // separators, so 1234.5 becomes "1,234.5" in en-US.
            if (double.TryParse(tbTotalThicknessInputOutside.Text.Trim(), NumberStyles.Float, cultureInfo.NumberFormat, out value))
            {
                _dataModel.Compositions.TotalThicknessForExpressionOutside = value.ToString(format, cultureInfo);
                _dataModel.Compositions.TotalThicknessOutside = value;
            }
            else
            {
                // Empty or unparsable input sets the thickness to 0 but leaves the expression
                // string unchanged.
                _dataModel.Compositions.TotalThicknessOutside = 0;
            }
        }

        private void tbTotalThicknessInputInsulation_Validated(object sender, EventArgs e)
        {
            const string format = "N1";
            double value;

            // Same parse and format as the outside thickness, written to the insulation fields;
            // failure sets only the numeric value to 0.
            if (double.TryParse(tbTotalThicknessInputInsulation.Text.Trim(), NumberStyles.Float, cultureInfo.NumberFormat, out value))
            {
                _dataModel.Compositions.TotalThicknessForExpressionInsulation = value.ToString(format, cultureInfo);
                _dataModel.Compositions.TotalThicknessInsulation = value;
            }
            else
            {
                _dataModel.Compositions.TotalThicknessInsulation = 0;
            }
        }

        private void tbTotalThicknessInputInside_Validated(object sender, EventArgs e)
        {
            const string format = "N1";
            double value;

            // Same pattern for the inside thickness; a failed parse zeroes the number and keeps
            // the earlier expression string.
            if (double.TryParse(tbTotalThicknessInputInside.Text.Trim(), NumberStyles.Float, cultureInfo.NumberFormat, out value))
            {
                _dataModel.Compositions.TotalThicknessForExpressionInside = value.ToString(format, cultureInfo);
                _dataModel.Compositions.TotalThicknessInside = value;
            }
            else
            {
                _dataModel.Compositions.TotalThicknessInside = 0;
            }
        }

        private void tbTotalThicknessInput_Validated(object sender, EventArgs e)
        {
            const string format = "N1";
            double value;

            // Same pattern for the overall thickness used when the composition has no outside,
            // insulation and inside split.
            if (double.TryParse(tbTotalThicknessInput.Text.Trim(), NumberStyles.Float, cultureInfo.NumberFormat, out value))
            {
                _dataModel.Compositions.TotalThicknessForExpression = value.ToString(format, cultureInfo);
                _dataModel.Compositions.TotalThickness = value;
            }
            else
            {
                _dataModel.Compositions.TotalThickness = 0;
            }
        }

        private void CHK_Swaping_CheckedChanged(object sender, EventArgs e)
        {
            // Written straight to the model on every change, with no _blockEvent check.
            _dataModel.GeneralPart.SawpingDimention = CHK_Swaping.Checked;
        }

        private void dlgSolarFactorUw_Load(object sender, EventArgs e)
        {

        }


        protected override void Dispose(bool disposing)
        {
            // Once DetachData has set _isDisposed, repeated Dispose calls return here; components
            // are released only on the disposing path.
            if(_isDisposed)
                return;

            if (disposing && (components != null))
                 components.Dispose();

            base.Dispose(disposing);
        }
    }
}
