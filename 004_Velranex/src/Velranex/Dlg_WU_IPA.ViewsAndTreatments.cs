/*
 * Handles the button, menu, keyboard and grid events of the Dlg_WU_IPA control's definition and
 * placement pages. View buttons go through small helpers that send a fixed view code to the
 * definition drawing and its coordinate drawing, or to the placement drawing. Most definition-side
 * changes end with a call to UpdateDefinitionProfileDrawing3D, while the placement toggles only
 * flip fields. New treatments and mechanical properties are created through Module1 with an id
 * from GetIpaIdCounter, get a grid row, and are selected. Selecting one wraps the native pointer
 * in a property object whose PropertyChanged event writes the description back to the grid and
 * refreshes the property grids.
 */
using DevComponents.DotNetBar;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
    public partial class Dlg_WU_IPA : UserControl
    {
        /// <summary>
        /// Works like a radio group: it unchecks the other five definition view buttons and checks
        /// Back, applies the back view to both drawings, and redraws. Then it passes the coordinate
        /// drawing and the mdo result for the 3D drawing pointer to mdp. Last, it invalidates the
        /// coordinate control so it repaints with that state.
        /// </summary>
        private unsafe void buttonDefinition3D_View_Back_Click(object sender, EventArgs e)
        {
            buttonDefinition3D_View_Outside.Checked = false;
            buttonDefinition3D_View_Inside.Checked = false;
            buttonDefinition3D_View_Top.Checked = false;
            buttonDefinition3D_View_Bottom.Checked = false;
            buttonDefinition3D_View_Front.Checked = false;
            buttonDefinition3D_View_Back.Checked = true;
            DefinitionViewBack();
            UpdateDefinitionProfileDrawing3D();
            global::Module1.mdp(m_DefinitionProfileDrawing3DCoordDrawing, global::Module1.mdo(m_pDefinitionProfileDrawing3D));
            m_DefinitionProfileDrawing3DCoord.Invalidate();
        }

        /// <summary>
        /// The button's check state and the mdn call stay in step: each click flips the check and
        /// passes the new state to mdn. When GetDefinitionProfileInformation(2) returns null, the
        /// button is left as it is, but the drawing is still redrawn.
        /// </summary>
        private unsafe void buttonDefinition3D_ShowOppositeProfile_Click(object sender, EventArgs e)
        {
            H_ProfileInformation* definitionProfileInformation_2 = GetDefinitionProfileInformation(2);
            if (definitionProfileInformation_2 != null)
            {
                if (buttonDefinition3D_ShowOppositeProfile.Checked)
                {
                    buttonDefinition3D_ShowOppositeProfile.Checked = false;
                    global::Module1.mdn(definitionProfileInformation_2, false);
                }
                else
                {
                    buttonDefinition3D_ShowOppositeProfile.Checked = true;
                    global::Module1.mdn(definitionProfileInformation_2, true);
                }
            }
            UpdateDefinitionProfileDrawing3D();
        }

        /// <summary>
        /// Rotate, translate and zoom-window are exclusive within these three handlers. Clicking
        /// the active mode only switches it off, and clicking another mode switches that one on and
        /// the other two off. No other mode is turned on in either case.
        /// </summary>
        private void buttonPlacement3D_Rotate_Click(object sender, EventArgs e)
        {
            if (m_bPlacementRotateMode)
            {
                m_bPlacementRotateMode = false;
                return;
            }
            m_bPlacementRotateMode = true;
            m_bPlacementTranslateMode = false;
            m_bPlacementZoomWindowMode = false;
        }

        /// <summary>
        /// Same exclusive toggle as rotate, applied to the zoom-window mode.
        /// </summary>
        private void buttonPlacement3D_ZoomWindow_Click(object sender, EventArgs e)
        {
            if (m_bPlacementZoomWindowMode)
            {
                m_bPlacementZoomWindowMode = false;
                return;
            }
            m_bPlacementZoomWindowMode = true;
            m_bPlacementTranslateMode = false;
            m_bPlacementRotateMode = false;
        }

        /// <summary>
        /// Resets the placement drawing's zoom with no mode change, so an active rotate, translate
        /// or zoom-window mode stays on.
        /// </summary>
        private void buttonPlacement3D_ZoomLimits_Click(object sender, EventArgs e)
        {
            m_PlacementProfileDrawing3D.ResetZoomState();
        }

        /// <summary>
        /// Same exclusive toggle as rotate, applied to the translate mode.
        /// </summary>
        private void buttonPlacement3D_Translate_Click(object sender, EventArgs e)
        {
            if (m_bPlacementTranslateMode)
            {
                m_bPlacementTranslateMode = false;
                return;
            }
            m_bPlacementTranslateMode = true;
            m_bPlacementRotateMode = false;
            m_bPlacementZoomWindowMode = false;
        }

        /// <summary>
        /// The six placement view buttons act only on the placement drawing and change no button
        /// check state. This differs from the definition back view, which also updates the other
        /// view buttons and the coordinate drawing.
        /// </summary>
        private void buttonPlacement3D_View_Outside_Click(object sender, EventArgs e)
        {
            PlacementViewOutside();
        }

        private void buttonPlacement3D_View_Inside_Click(object sender, EventArgs e)
        {
            PlacementViewInside();
        }

        private void buttonPlacement3D_View_Top_Click(object sender, EventArgs e)
        {
            PlacementViewTop();
        }

        private void buttonPlacement3D_View_Bottom_Click(object sender, EventArgs e)
        {
            PlacementViewBottom();
        }

        private void buttonPlacement3D_View_Front_Click(object sender, EventArgs e)
        {
            PlacementViewFront();
        }

        private void buttonPlacement3D_View_Back_Click(object sender, EventArgs e)
        {
            PlacementViewBack();
        }

        /// <summary>
        /// Only flips the flag. No redraw is triggered here, so the change shows at the next
        /// placement redraw.
        /// </summary>
        private void buttonPlacementShowOppositeProfile_Click(object sender, EventArgs e)
        {
            if (m_bPlacementShowOppositeLengthArticle)
            {
                m_bPlacementShowOppositeLengthArticle = false;
                return;
            }
            m_bPlacementShowOppositeLengthArticle = true;
        }

        /// <summary>
        /// Steps the rotation by a quarter turn. The wrap test is strictly greater than 2π, so in
        /// exact arithmetic a start of 0 gives π/2, π, 3π/2 and then 2π, which is kept. The next
        /// click gives 5π/2, which wraps to π/2. This handler does not rebuild the placement
        /// drawing.
        /// </summary>
        private void buttonPlacementProfileRotation_Click(object sender, EventArgs e)
        {
            m_PlacementArticleRotation += Math.PI / 2.0;
            if (m_PlacementArticleRotation > 2.0 * Math.PI)
            {
                m_PlacementArticleRotation -= 2.0 * Math.PI;
            }
        }

        /// <summary>
        /// Same quarter-turn step and wrap as the profile rotation. Unlike that handler, it then
        /// calls InitPlacementProfileDrawing3D so the new angle is used at once.
        /// </summary>
        private void buttonPlacementOppositeProfileRotation_Click(object sender, EventArgs e)
        {
            m_PlacementOppositeArticleRotation += Math.PI / 2.0;
            if (m_PlacementOppositeArticleRotation > 2.0 * Math.PI)
            {
                m_PlacementOppositeArticleRotation -= 2.0 * Math.PI;
            }
            InitPlacementProfileDrawing3D();
        }

        private void buttonPlacementShowHideProfiles_Click(object sender, EventArgs e)
        {
            // Toggles the upper panel of the split container. Collapsing it gives its space to the
            // other panel.
            splitContainerHorizontal4.Panel1Collapsed = !splitContainerHorizontal4.Panel1Collapsed;
        }

        private void toolStripButtonShowAllViews_Click(object sender, EventArgs e)
        {
            if (m_bShowAllViews)
            {
                m_bShowAllViews = false;
            }
            else
            {
                m_bShowAllViews = true;
            }
            UpdateDefinitionProfileDrawing3D();
        }

        /// <summary>
        /// Delegates to the shared ComboBoxSide_DrawItem so this combo box draws its side items the
        /// same way as the others that use it.
        /// </summary>
        private void comboBoxPlacementSide_DrawItem(object sender, DrawItemEventArgs e)
        {
            ComboBoxSide_DrawItem(sender, e);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Dlg_WU_IPA_ArticlePicker dlg_WU_IPA_ArticlePicker = new Dlg_WU_IPA_ArticlePicker(m_pManager, true);
        }

        /// <summary>
        /// Keeps the flag and the button's check state in step, then redraws so the arrows appear
        /// or disappear.
        /// </summary>
        private void buttonDefinition3D_ArrowsZoom_Click(object sender, EventArgs e)
        {
            if (m_bDefinitionShowArrowsZoom)
            {
                m_bDefinitionShowArrowsZoom = false;
                buttonDefinition3D_ArrowsZoom.Checked = false;
            }
            else
            {
                m_bDefinitionShowArrowsZoom = true;
                buttonDefinition3D_ArrowsZoom.Checked = true;
            }
            UpdateDefinitionProfileDrawing3D();
        }

        /// <summary>
        /// Each of the six side menu items sets m_DefinitionArticleInsertSide to its own number. It
        /// shows image number minus one on the drop-down button; for example, item 3 sets side 3
        /// and shows Images[2]. It also copies the item's back color onto its parent strip.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            m_DefinitionArticleInsertSide = 1;
            Color backColor = ((ToolStripMenuItem)sender).BackColor;
            ((ToolStripMenuItem)sender).GetCurrentParent().BackColor = backColor;
            toolStripDropDownButtonDefinitionArticleSide.Image = imageList1.Images[0];
            ((ToolStripMenuItem)sender).GetCurrentParent().Invalidate();
            // Update forces the invalidated areas to paint now, before the 3D redraw starts.
            Update();
            UpdateDefinitionProfileDrawing3D();
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            m_DefinitionArticleInsertSide = 2;
            Color backColor = ((ToolStripMenuItem)sender).BackColor;
            ((ToolStripMenuItem)sender).GetCurrentParent().BackColor = backColor;
            toolStripDropDownButtonDefinitionArticleSide.Image = imageList1.Images[1];
            toolStripDropDownButtonDefinitionArticleSide.Invalidate();
            Update();
            UpdateDefinitionProfileDrawing3D();
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            m_DefinitionArticleInsertSide = 3;
            Color backColor = ((ToolStripMenuItem)sender).BackColor;
            ((ToolStripMenuItem)sender).GetCurrentParent().BackColor = backColor;
            toolStripDropDownButtonDefinitionArticleSide.Image = imageList1.Images[2];
            toolStripDropDownButtonDefinitionArticleSide.Invalidate();
            Update();
            UpdateDefinitionProfileDrawing3D();
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            m_DefinitionArticleInsertSide = 4;
            Color backColor = ((ToolStripMenuItem)sender).BackColor;
            ((ToolStripMenuItem)sender).GetCurrentParent().BackColor = backColor;
            toolStripDropDownButtonDefinitionArticleSide.Image = imageList1.Images[3];
            toolStripDropDownButtonDefinitionArticleSide.Invalidate();
            Update();
            UpdateDefinitionProfileDrawing3D();
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            m_DefinitionArticleInsertSide = 5;
            Color backColor = ((ToolStripMenuItem)sender).BackColor;
            ((ToolStripMenuItem)sender).GetCurrentParent().BackColor = backColor;
            toolStripDropDownButtonDefinitionArticleSide.Image = imageList1.Images[4];
            toolStripDropDownButtonDefinitionArticleSide.Invalidate();
            Update();
            UpdateDefinitionProfileDrawing3D();
        }

        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            m_DefinitionArticleInsertSide = 6;
            Color backColor = ((ToolStripMenuItem)sender).BackColor;
            ((ToolStripMenuItem)sender).GetCurrentParent().BackColor = backColor;
            toolStripDropDownButtonDefinitionArticleSide.Image = imageList1.Images[5];
            toolStripDropDownButtonDefinitionArticleSide.Invalidate();
            Update();
            UpdateDefinitionProfileDrawing3D();
        }

        /// <summary>
        /// Each definition view helper sends the same code to the 3D drawing and to its coordinate
        /// drawing so the two stay in the same orientation. The placement helpers below reuse the
        /// same code for the same view.
        /// </summary>
        private void DefinitionViewOutside()
        {
            m_DefinitionProfileDrawing3D.OnCoordinates(33045U);
            m_DefinitionProfileDrawing3DCoord.OnCoordinates(33045U);
        }

        private void DefinitionViewInside()
        {
            m_DefinitionProfileDrawing3D.OnCoordinates(33049U);
            m_DefinitionProfileDrawing3DCoord.OnCoordinates(33049U);
        }

        private void DefinitionViewTop()
        {
            m_DefinitionProfileDrawing3D.OnCoordinates(33044U);
            m_DefinitionProfileDrawing3DCoord.OnCoordinates(33044U);
        }

        private void DefinitionViewBottom()
        {
            m_DefinitionProfileDrawing3D.OnCoordinates(33048U);
            m_DefinitionProfileDrawing3DCoord.OnCoordinates(33048U);
        }

        private void DefinitionViewFront()
        {
            m_DefinitionProfileDrawing3D.OnCoordinates(33046U);
            m_DefinitionProfileDrawing3DCoord.OnCoordinates(33046U);
        }

        private void DefinitionViewBack()
        {
            m_DefinitionProfileDrawing3D.OnCoordinates(33050U);
            m_DefinitionProfileDrawing3DCoord.OnCoordinates(33050U);
        }

        /// <summary>
        /// The placement view helpers send the same codes as the matching definition helpers, but
        /// only to the placement drawing, because there is no placement coordinate drawing here.
        /// </summary>
        private void PlacementViewOutside()
        {
            m_PlacementProfileDrawing3D.OnCoordinates(33045U);
        }

        private void PlacementViewInside()
        {
            m_PlacementProfileDrawing3D.OnCoordinates(33049U);
        }

        private void PlacementViewTop()
        {
            m_PlacementProfileDrawing3D.OnCoordinates(33044U);
        }

        private void PlacementViewBottom()
        {
            m_PlacementProfileDrawing3D.OnCoordinates(33048U);
        }

        private void PlacementViewFront()
        {
            m_PlacementProfileDrawing3D.OnCoordinates(33046U);
        }

        private void PlacementViewBack()
        {
            m_PlacementProfileDrawing3D.OnCoordinates(33050U);
        }

        /// <summary>
        /// Clears input controls in place, recursing only into GroupBox children. Matching is by
        /// exact runtime type, so a class derived from TextBox, ComboBox or CheckBox is left as it
        /// is. Children of other containers, such as a Panel, are not visited.
        /// </summary>
        private void CleanupControls(Control control)
        {
            Type typeFromHandle = typeof(TextBox);
            foreach (Control childControl in control.Controls)
            {
                Type type = childControl.GetType();
                if (type == typeFromHandle)
                {
                    childControl.Text = "";
                }
                else if (type == typeof(GroupBox))
                {
                    CleanupControls(childControl);
                }
                else if (type == typeof(ComboBox))
                {
                    (childControl as ComboBox).SelectedItem = null;
                }
                else if (type == typeof(CheckBox))
                {
                    (childControl as CheckBox).Checked = false;
                }
            }
        }

        private void UpdateControlsAndDrawing()
        {
            UpdateDefinitionProfileDrawing3D();
        }

        /// <summary>
        /// Only the carriage return that Enter produces in KeyPress triggers a redraw. Other
        /// characters are left to the text box.
        /// </summary>
        private void TextBoxUpdateReactionToKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                UpdateControlsAndDrawing();
            }
        }

        /// <summary>
        /// Layout is suspended while the panels swap and the drawing toolbar flips visibility, so
        /// only one layout pass runs. ResumeLayout(true) performs that pass. The three drawings are
        /// then invalidated so they repaint at their new sizes.
        /// </summary>
        private void SwitchMainAndSecondaryView()
        {
            SuspendLayout();
            new PanelSwitch(panelMainView, panelSecondaryView).Switch();
            toolStripDefDrawing.Visible = !toolStripDefDrawing.Visible;
            ResumeLayout(true);
            m_DefinitionDxf.Invalidate();
            m_DefinitionProfileDrawing3D.Invalidate();
            m_DefinitionProfileDrawing3DCoord.Invalidate();
        }

        private void buttonSwitchView_Click(object sender, EventArgs e)
        {
            SwitchMainAndSecondaryView();
        }

        private void listBoxProfileReferencePoints_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDefinitionProfileDrawing3D();
        }

        private void listBoxProfileReferencePoints_DoubleClick(object sender, EventArgs e)
        {
            UpdateDefinitionProfileDrawing3D();
        }

        /// <summary>
        /// Refreshes each property grid only when the thing it shows is still selected. The
        /// sub-article grid needs a selected tree node, a current sub-article and a selected
        /// object. The treatment grid needs a current treatment and at least one selected cell, the
        /// mechanical-property grid needs a current property and a current cell, and the
        /// piece-article element grid needs only a current cell.
        /// </summary>
        private unsafe void UpdateSubPropertyGridControls()
        {
            if (treeViewDefinitionSubArticles.SelectedNode != null && m_pCurrSubArticle != null && propertyGridSubarticle.SelectedObject != null)
            {
                UpdateSubPropertyGridControl(propertyGridSubarticle);
            }
            if (m_pCurrSubTreatment != null)
            {
                DataGridViewSelectedCellCollection selectedCells = dataGridViewDefinitionTreatments.SelectedCells;
                if (selectedCells.Count > 0)
                {
                    UpdateSubPropertyGridControl(propertyGridTreatment);
                }
            }
            if (m_pCurrSubMechanicalProperty != null && dataGridViewDefinitionMechanicalProperties.CurrentCell != null)
            {
                UpdateSubPropertyGridControl(propertyGridMechanicalProperties);
            }
            if (dataGridViewPieceArticleElements.CurrentCell != null)
            {
                UpdateSubPropertyGridControl(propertyGridPieceArticleElement);
            }
        }

        /// <summary>
        /// Increments the template's stored counter and returns the new value; a stored 7 becomes 8
        /// and 8 is returned. When there is no template object it returns -1 and nothing is stored.
        /// Each call uses up one id, even if the caller then fails to create anything with it.
        /// </summary>
        private int GetIpaIdCounter()
        {
            int newCounter = -1;
            if (m_pieceArticleTemplateObject != null)
            {
                m_pieceArticleTemplateObject.SetIpaIdCounter(m_pieceArticleTemplateObject.GetIpaIdCounter() + 1);
                newCounter = m_pieceArticleTemplateObject.GetIpaIdCounter();
            }
            return newCounter;
        }

        /// <summary>
        /// Marks the text as edited since the box was entered, so Leave and Enter only rebuild the
        /// elements after a real change.
        /// </summary>
        private void textBoxTemplate_TextChanged(object sender, EventArgs e)
        {
            m_textTemplateChanged = true;
        }

        /// <summary>
        /// Rebuilds the elements from the new text, passing the text captured on Enter as the
        /// previous value. The flag is cleared either way.
        /// </summary>
        private void textBoxTemplate_Leave(object sender, EventArgs e)
        {
            if (m_textTemplateChanged)
            {
                InitializeIpaElements(textBoxTemplate.Text, m_textTemplate);
            }
            m_textTemplateChanged = false;
        }

        /// <summary>
        /// Enter rebuilds the elements only when the text changed. Any key clears the flag. KeyDown
        /// fires before the key's TextChanged, so a typed character sets the flag again right after
        /// it is cleared.
        /// </summary>
        private void textBoxTemplate_KeyDown(object sender, KeyEventArgs e)
        {
            if (m_textTemplateChanged && e.KeyCode == Keys.Enter)
            {
                InitializeIpaElements(textBoxTemplate.Text, m_textTemplate);
            }
            m_textTemplateChanged = false;
        }

        /// <summary>
        /// Captures the text at the moment of focus as the previous template passed to
        /// InitializeIpaElements. Clearing the flag means focusing alone never triggers a rebuild.
        /// </summary>
        private void textBoxTemplate_Enter(object sender, EventArgs e)
        {
            m_textTemplate = textBoxTemplate.Text;
            m_textTemplateChanged = false;
        }

        /// <summary>
        /// Does nothing when the same pointer is passed again, so the existing property object and
        /// grid stay in place. A null pointer, or one whose kfi result is null, clears the grid but
        /// keeps the old current pointer. A valid pointer becomes current, but only a rotation type
        /// gets a property object; any other type leaves the grid empty.
        /// </summary>
        private unsafe void SetCurrentMechanicalProperty(H_SubMechanicalProperty* pSubMechanicalProperty)
        {
            if (pSubMechanicalProperty != m_pCurrSubMechanicalProperty)
            {
                if (pSubMechanicalProperty != null && global::Module1.kfi(pSubMechanicalProperty) != null)
                {
                    m_pCurrSubMechanicalProperty = pSubMechanicalProperty;
                    H_CsysOn3D* ptr = (H_CsysOn3D*)global::Module1.@new(112UL);
                    bool constructed = false;
                    // The finally block calls delete on the pointer only if an exception escapes
                    // before constructed is set. This happens when lbl throws after the pointer
                    // was returned.
                    try
                    {
                        if (ptr == null)
                        {
                            constructed = true;
                        }
                        else
                        {
                            global::Module1.lbl(ptr);
                            constructed = true;
                        }
                    }
                    finally
                    {
                        if (!constructed)
                        {
                            global::Module1.delete(ptr, 112UL);
                        }
                    }
                    if (global::Module1.lyu(m_pCurrSubMechanicalProperty) != MechanicalPropertyType.MechanicalPropertyType_Rotation)
                    {
                        m_mechanicalProperties = null;
                        propertyGridMechanicalProperties.SelectedObject = null;
                        return;
                    }
                    // The new object gets the current variable list and the native pointer.
                    // Subscribing before it is shown in the grid means every edit made through the
                    // grid reaches OnMechanicalPropertyChanged.
                    m_mechanicalProperties = new HN_IPAMechanicalPropertiesRotation(VariableList(), pSubMechanicalProperty);
                    m_mechanicalProperties.PropertyChanged += OnMechanicalPropertyChanged;
                    propertyGridMechanicalProperties.SelectedObject = m_mechanicalProperties;
                    return;
                }
                else
                {
                    m_mechanicalProperties = null;
                    propertyGridMechanicalProperties.SelectedObject = null;
                }
            }
        }

        /// <summary>
        /// A Description change is copied into column 1 of the current row so the list matches the
        /// grid. Every change then refreshes the property grids; unlike the treatment handler, this
        /// one does not redraw the 3D view.
        /// </summary>
        private void OnMechanicalPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HN_IPAMechanicalProperties hN_IPAMechanicalProperties = (HN_IPAMechanicalProperties)sender;
            if (e.PropertyName == "Description" && dataGridViewDefinitionMechanicalProperties.CurrentRow != null)
            {
                dataGridViewDefinitionMechanicalProperties.CurrentRow.Cells[1].Value = hN_IPAMechanicalProperties.Description;
            }
            UpdateSubPropertyGridControls();
            propertyGridMechanicalProperties.RefreshPropertyValues();
        }

        /// <summary>
        /// A user delete from the grid and the delete button both go through
        /// DataGridViewDefinitionMechanicalProperties_DeleteRows, so both use one removal path.
        /// </summary>
        private void dataGridViewDefinitionMechanicalProperties_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            DataGridViewDefinitionMechanicalProperties_DeleteRows();
        }

        /// <summary>
        /// Works only when the lyt result for the article is non-null. A new rotation property is
        /// created with a fresh id and passed to lym with that lyt result. A grid row is then
        /// added, and column 1 of the last row is selected, taking the newly added row to be last.
        /// Clearing the selection first leaves only the new row selected.
        /// </summary>
        private unsafe void addDefinitionRotationalMovementProperty_Click(object sender, EventArgs e)
        {
            if (global::Module1.lyt(global::Module1.mee(m_p_HN_PieceArticle.PPieceArticle)) != null)
            {
                H_SubMechanicalProperty* newProperty = global::Module1.lyn(
                    global::Module1.mee(m_p_HN_PieceArticle.PPieceArticle), 
                    MechanicalPropertyType.MechanicalPropertyType_Rotation, 
                    GetIpaIdCounter());
                if (newProperty != null)
                {
                    dataGridViewDefinitionMechanicalProperties.ClearSelection();
                    global::Module1.lym(global::Module1.lyt(global::Module1.mee(m_p_HN_PieceArticle.PPieceArticle)), newProperty);
                    DataGridViewDefinitionMechanicalProperties_AddRow(newProperty);
                    dataGridViewDefinitionMechanicalProperties.Rows[dataGridViewDefinitionMechanicalProperties.Rows.Count - 1].Cells[1].Selected = true;
                }
            }
        }

        private void deleteDefinitionMechanicalProperty_Click(object sender, EventArgs e)
        {
            DataGridViewDefinitionMechanicalProperties_DeleteRows();
        }

        /// <summary>
        /// Delete removes rows only when no cell is being edited. While a cell is in edit mode, the
        /// key edits the text instead.
        /// </summary>
        private void dataGridViewDefinitionMechanicalProperties_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && (dataGridViewDefinitionMechanicalProperties.CurrentCell == null || !dataGridViewDefinitionMechanicalProperties.CurrentCell.IsInEditMode))
            {
                DataGridViewDefinitionMechanicalProperties_DeleteRows();
            }
        }

        /// <summary>
        /// Follows the same pattern as SetCurrentMechanicalProperty. A repeated pointer does
        /// nothing, while a null pointer or one whose kol result is null clears the grid. Drilling,
        /// slot, rectangular slot, connector mask and action types each get their own property
        /// class; any other type clears the grid. All five classes get the variable list and the
        /// choice-list definitions.
        /// </summary>
        private unsafe void SetCurrentSubTreatment(H_SubTreatment* treatment)
        {
            if (treatment != m_pCurrSubTreatment)
            {
                if (treatment != null && global::Module1.kol(treatment) != null)
                {
                    m_pCurrSubTreatment = treatment;
                    H_CsysOn3D* ptr = (H_CsysOn3D*)global::Module1.@new(112UL);
                    bool constructed = false;
                    // The finally block calls delete on the pointer only if lbl throws before
                    // constructed is set.
                    try
                    {
                        if (ptr == null)
                        {
                            constructed = true;
                        }
                        else
                        {
                            global::Module1.lbl(ptr);
                            constructed = true;
                        }
                    }
                    finally
                    {
                        if (!constructed)
                        {
                            global::Module1.delete(ptr, 112UL);
                        }
                    }
                    NodeTreatmentType nodeTreatmentType = global::Module1.lyl(m_pCurrSubTreatment);
                    if (nodeTreatmentType == NodeTreatmentType.NodeTreatmentType_Drilling)
                    {
                        m_treatmentProperties = new HN_IPATreatmentProperties_Drilling(VariableList(), treatment, m_IPAChoiceListDefinitions);
                    }
                    else if (nodeTreatmentType == NodeTreatmentType.NodeTreatmentType_Slot)
                    {
                        m_treatmentProperties = new HN_IPATreatmentProperties_Slot(VariableList(), treatment, m_IPAChoiceListDefinitions);
                    }
                    else if (nodeTreatmentType == NodeTreatmentType.NodeTreatmentType_RectangularSlot)
                    {
                        m_treatmentProperties = new HN_IPATreatmentProperties_RectangularSlot(VariableList(), treatment, m_IPAChoiceListDefinitions);
                    }
                    else if (nodeTreatmentType == NodeTreatmentType.NodeTreatmentType_ConnectorMask)
                    {
                        m_treatmentProperties = new HN_IPATreatmentProperties_ConnectorMask(VariableList(), treatment, m_IPAChoiceListDefinitions);
                    }
                    else if (nodeTreatmentType == NodeTreatmentType.NodeTreatmentType_Action)
                    {
                        m_treatmentProperties = new HN_IPATreatmentProperties_Action(VariableList(), treatment, m_IPAChoiceListDefinitions);
                    }
                    else
                    {
                        m_treatmentProperties = null;
                        propertyGridTreatment.SelectedObject = null;
                        return;
                    }
                    // The handler is attached only on the paths that created a property object, so
                    // it is never attached to null.
                    m_treatmentProperties.PropertyChanged += OnTreatmentPropertyChanged;
                    propertyGridTreatment.SelectedObject = m_treatmentProperties;
                    return;
                }
                else
                {
                    m_treatmentProperties = null;
                    propertyGridTreatment.SelectedObject = null;
                }
            }
        }

        /// <summary>
        /// Runs only when both the mef result for the article and its mdy result are non-null. The
        /// treatment is created with a fresh id, passed to lyg with the mdy result, and added as a
        /// row. Column 1 of the last row is then selected. An id is used up even when lyh returns
        /// null.
        /// </summary>
        private unsafe void AddDefinitionTreatmentToDataGridView(BEARB_INFO_TYP treatmentType)
        {
            if (global::Module1.mef(m_p_HN_PieceArticle.PPieceArticle) != null && global::Module1.mdy(global::Module1.mef(m_p_HN_PieceArticle.PPieceArticle)) != null)
            {
                H_SubTreatment* newTreatment = global::Module1.lyh(global::Module1.mef(m_p_HN_PieceArticle.PPieceArticle), treatmentType, GetIpaIdCounter());
                if (newTreatment != null)
                {
                    dataGridViewDefinitionTreatments.ClearSelection();
                    global::Module1.lyg(global::Module1.mdy(global::Module1.mef(m_p_HN_PieceArticle.PPieceArticle)), newTreatment);
                    DataGridViewDefinitionTreatments_AddRow(newTreatment);
                    dataGridViewDefinitionTreatments.Rows[dataGridViewDefinitionTreatments.Rows.Count - 1].Cells[1].Selected = true;
                }
            }
        }

        /// <summary>
        /// A Description change is written to column 2 of the current treatment row. Unlike
        /// mechanical properties, treatment edits also redraw the 3D view, and this happens before
        /// the property grids are refreshed.
        /// </summary>
        private void OnTreatmentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HN_IPATreatmentProperties hN_IPATreatmentProperties = (HN_IPATreatmentProperties)sender;
            if (e.PropertyName == "Description" && dataGridViewDefinitionTreatments.CurrentRow != null)
            {
                dataGridViewDefinitionTreatments.CurrentRow.Cells[2].Value = hN_IPATreatmentProperties.Description;
            }
            UpdateDefinitionProfileDrawing3D();
            UpdateSubPropertyGridControls();
            propertyGridTreatment.RefreshPropertyValues();
        }

        private void dataGridViewDefinitionTreatments_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            DataGridViewDefinitionTreatments_DeleteRows();
        }

        /// <summary>
        /// Each add button maps to one BEARB_INFO_TYP value passed to the shared add routine. The
        /// drilling button uses T_MARK.
        /// </summary>
        private void addDefinitionTreatmentDrilling_Click(object sender, EventArgs e)
        {
            AddDefinitionTreatmentToDataGridView(BEARB_INFO_TYP.T_MARK);
        }

        private void addDefinitionTreatmentSlottedHole_Click(object sender, EventArgs e)
        {
            AddDefinitionTreatmentToDataGridView(BEARB_INFO_TYP.T_SLOT);
        }

        private void addDefinitionTreatmentRectangularSlot_Click(object sender, EventArgs e)
        {
            AddDefinitionTreatmentToDataGridView(BEARB_INFO_TYP.T_SAUSCHNITT);
        }

        private void addDefinitionTreatmentConnectionMark_Click(object sender, EventArgs e)
        {
            AddDefinitionTreatmentToDataGridView(BEARB_INFO_TYP.T_AUSFRAESUNG);
        }

        private void addDefinitonTreatmentCut_Click(object sender, EventArgs e)
        {
        }

        private void addDefinitionTreatmentGroup_Click(object sender, EventArgs e)
        {
        }

        private void addDefinitionTreatmentAction_Click(object sender, EventArgs e)
        {
            AddDefinitionTreatmentToDataGridView(BEARB_INFO_TYP.T_AKTION);
        }

        private void deleteDefinitionTreatment_Click(object sender, EventArgs e)
        {
            DataGridViewDefinitionTreatments_DeleteRows();
        }

        /// <summary>
        /// Same guard as the mechanical-property grid: Delete removes rows only when no cell is in
        /// edit mode.
        /// </summary>
        private void dataGridViewDefinitionTreatments_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && (dataGridViewDefinitionTreatments.CurrentCell == null || !dataGridViewDefinitionTreatments.CurrentCell.IsInEditMode))
            {
                DataGridViewDefinitionTreatments_DeleteRows();
            }
        }

        /// <summary>
        /// Searches both variable grids case-insensitively and counts matches. It returns true at
        /// the second match, so a name that appears once in total gives false. Two appearances give
        /// true, whether they are in one grid or one in each.
        /// </summary>
        private bool VariableNameAlreadyExists(string variableName)
        {
            int matchCount = 0;
            foreach (DataGridViewRow row in dataGridViewDxfDefinitionVariables.Rows)
            {
                if (string.Compare(row.Cells[0].AccessibilityObject.Value, variableName, true) == 0)
                {
                    if (matchCount > 0)
                    {
                        return true;
                    }
                    matchCount++;
                }
            }
            foreach (DataGridViewRow row in dataGridViewDefinitionVariables.Rows)
            {
                if (string.Compare(row.Cells[0].AccessibilityObject.Value, variableName, true) == 0)
                {
                    if (matchCount > 0)
                    {
                        return true;
                    }
                    matchCount++;
                }
            }
            return false;
        }

        /// <summary>
        /// Ignores changes made before initialization finishes and changes to column 3. Column 3
        /// holds the count that the delete handler tests, so changing it does not count as a
        /// variable change.
        /// </summary>
        private void dataGridViewDefinitionVariables_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_bIsInitialized && e.ColumnIndex != 3)
            {
                DefinitionDxfOrUserVariableValueChanged();
            }
        }

        /// <summary>
        /// The grid's own removal is cancelled, and the selected rows are removed here instead. A
        /// row is kept when its column 3 parses to a positive integer; for example, "2" is kept,
        /// while "0", an empty cell or text is removed. The new-entry row is never removed. The
        /// change is reported once, after the loop, and only if some row was removed.
        /// </summary>
        private void dataGridViewDefinitionVariables_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            e.Cancel = true;
            bool anyRowRemoved = false;
            foreach (DataGridViewRow dataGridViewRow in dataGridViewDefinitionVariables.SelectedRows)
            {
                if (!dataGridViewRow.IsNewRow)
                {
                    int num = 0;
                    if (int.TryParse(dataGridViewRow.Cells[3].AccessibilityObject.Value, out num) && num > 0)
                    {
                        continue;
                    }
                    dataGridViewDefinitionVariables.Rows.RemoveAt(dataGridViewRow.Index);
                    anyRowRemoved = true;
                }
            }
            if (anyRowRemoved)
            {
                DefinitionDxfOrUserVariableValueChanged();
            }
        }

        /// <summary>
        /// Runs every setup step even when an earlier one failed. The result is the permanent-data
        /// check's result, or -1 if the profile information list reports -1. The variable grids are
        /// filled before the drawing view and element grids, and the property grids are refreshed
        /// after their grids exist. The 3D drawing is redrawn last, once everything it reads is
        /// set.
        /// </summary>
        private unsafe int InitializeDefinitionTabPageElements(H_Error* E)
        {
            int result = CheckForNecessaryIPAPermanentData(E);
            InitializeDefinitionDirectionColors();
            InitializeGeneralProperties();
            InitializeChoiceListDefinitions();
            InitializeDefinitionSystemVariableExpressions();
            InitializeDefinitionGridViewFromVariables(dataGridViewDxfDefinitionVariables, global::Module1.lvw(global::Module1.mee(m_p_HN_PieceArticle.PPieceArticle)));
            InitializeDefinitionGridViewFromVariables(dataGridViewDefinitionVariables, global::Module1.mbx(global::Module1.mee(m_p_HN_PieceArticle.PPieceArticle)));
            if (InitializeDefinitionProfileInformationList(E) == -1)
            {
                result = -1;
            }
            InitializeDefinitionProfileDrawing3DView();
            DefinitionGridViewFromPieceArticleElements_Initialize();
            DefinitionGridViewFromMechanicalProperties_Initialize();
            UpdateSubPropertyGridControls();
            InitializeDxfDrawing();
            InitializeProfileConfigurationControls();
            UpdateDefinitionProfileDrawing3D();
            return result;
        }

        /// <summary>
        /// Sets up the two placement profiles from fixed strings. The frame profile is passed true
        /// and the sash profile false.
        /// </summary>
        private void InitializePlacementTabPageElements()
        {
            InitPlacementProfile("DRAVATRO,DoorSash", false);
            InitPlacementProfile("DRAVATRO,DoorFrame", true);
        }
    }
}
