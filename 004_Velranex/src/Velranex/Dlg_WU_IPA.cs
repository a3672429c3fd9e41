/*
 * Handles localization and user events for a UserControl that edits an article definition,
 * covering the profile, treatment, sub-article, placement and 3D view tabs. Sub-article handlers
 * reach the native piece article through unsafe pointers held in m_p_HN_PieceArticle, add entries
 * to or remove them from its sub container, then rebuild or extend the tree and redraw the
 * definition view. Hidden sub-articles are tracked by SortId in m_HiddenSubArticleDrawingIDs,
 * which the tree check boxes and the delete path keep in step. The 3D toolbar handlers keep
 * rotate, translate and zoom-window modes apart by clearing the other flags and button checks when
 * one is turned on. The view buttons behave like a radio group, and each one refreshes a separate
 * coordinate-system drawing after redrawing.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Velranex;

public partial class Dlg_WU_IPA : UserControl
{
    /// <summary>
    /// Each call is given the control, a text number within the "IPA" set and the current text, and
    /// its result replaces that text. TransTabPage is used for tab pages, TransGridColumn for grid columns, TransToolStripItem for the
    /// drop-down button and InitTranslateTransStatic for everything else. Columns with the same
    /// role share a number; for example, the name columns all use 76.
    /// </summary>
    public void Translate()
    {
        // The translator is built fresh on each call and released at the end of the block, so
        // every lookup below must happen between this line and the Dispose call.
        var Translation_Runtimeobject = new HN_Translation("IPA");
        if (Translation_Runtimeobject is not null)
        {
            // The four definition tabs take numbers 1 to 4 in order. Later numbers do not follow
            // control order; for example, the treatment tool items span 38 to 45, with Cut on 41
            // and ConnectionMark on 42.
            tabPageArticleDefinition.Text = Translation_Runtimeobject.TransTabPage(tabPageArticleDefinition, 1, tabPageArticleDefinition.Text);
            tabPageDefinitionElementsPosition.Text = Translation_Runtimeobject.TransTabPage(tabPageDefinitionElementsPosition, 2, tabPageDefinitionElementsPosition.Text);
            tabPageDefinitionElementsTreatments.Text = Translation_Runtimeobject.TransTabPage(tabPageDefinitionElementsTreatments, 3, tabPageDefinitionElementsTreatments.Text);
            tabPageDefinitionElementsSubArticles.Text = Translation_Runtimeobject.TransTabPage(tabPageDefinitionElementsSubArticles, 4, tabPageDefinitionElementsSubArticles.Text);
            toolStripDefinitionSubArticleDelete.Text = Translation_Runtimeobject.InitTranslateTransStatic(toolStripDefinitionSubArticleDelete, 8, toolStripDefinitionSubArticleDelete.Text);
            // The variable grid columns use 76 for the name, 74 for the expression and 75 for the
            // value. The same trio is repeated for dataGridViewTextBoxColumn1 to 6, in two groups
            // of three.
            DefinitionVariableName.HeaderText = Translation_Runtimeobject.TransGridColumn(DefinitionVariableName, 76, DefinitionVariableName.HeaderText);
            DefinitionVariableExpr.HeaderText = Translation_Runtimeobject.TransGridColumn(DefinitionVariableExpr, 74, DefinitionVariableExpr.HeaderText);
            DefinitionVariableValue.HeaderText = Translation_Runtimeobject.TransGridColumn(DefinitionVariableValue, 75, DefinitionVariableValue.HeaderText);
            DefinitionTreatmentName.HeaderText = Translation_Runtimeobject.TransGridColumn(DefinitionTreatmentName, 76, DefinitionTreatmentName.HeaderText);
            // Number 18 is shared by every description-like column, including the second column of
            // the mechanical-properties grid.
            DefinitionTreatmentDescription.HeaderText = Translation_Runtimeobject.TransGridColumn(DefinitionTreatmentDescription, 18, DefinitionTreatmentDescription.HeaderText);
            DefinitionTreatmentType.HeaderText = Translation_Runtimeobject.TransGridColumn(DefinitionTreatmentType, 77, DefinitionTreatmentType.HeaderText);
            tabPagePlacement.Text = Translation_Runtimeobject.TransTabPage(tabPagePlacement, 28, tabPagePlacement.Text);
            buttonLoadDxf.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonLoadDxf, 29, buttonLoadDxf.Text);
            labelTemplate.Text = Translation_Runtimeobject.InitTranslateTransStatic(labelTemplate, 34, labelTemplate.Text);
            toolStripDefinitionTreatmentDrilling.Text = Translation_Runtimeobject.InitTranslateTransStatic(toolStripDefinitionTreatmentDrilling, 38, toolStripDefinitionTreatmentDrilling.Text);
            toolStripDefinitionTreatmentSlottedHole.Text = Translation_Runtimeobject.InitTranslateTransStatic(toolStripDefinitionTreatmentSlottedHole, 39, toolStripDefinitionTreatmentSlottedHole.Text);
            toolStripDefinitionTreatmentRectangularSlot.Text = Translation_Runtimeobject.InitTranslateTransStatic(toolStripDefinitionTreatmentRectangularSlot, 40, toolStripDefinitionTreatmentRectangularSlot.Text);
            toolStripDefinitionTreatmentConnectionMark.Text = Translation_Runtimeobject.InitTranslateTransStatic(toolStripDefinitionTreatmentConnectionMark, 42, toolStripDefinitionTreatmentConnectionMark.Text);
            toolStripDefinitionTreatmentCut.Text = Translation_Runtimeobject.InitTranslateTransStatic(toolStripDefinitionTreatmentCut, 41, toolStripDefinitionTreatmentCut.Text);
            toolStripDefinitionTreatmentGroup.Text = Translation_Runtimeobject.InitTranslateTransStatic(toolStripDefinitionTreatmentGroup, 43, toolStripDefinitionTreatmentGroup.Text);
            toolStripDefinitionTreatmentAction.Text = Translation_Runtimeobject.InitTranslateTransStatic(toolStripDefinitionTreatmentAction, 44, toolStripDefinitionTreatmentAction.Text);
            toolStripDefinitionTreatmentDelete.Text = Translation_Runtimeobject.InitTranslateTransStatic(toolStripDefinitionTreatmentDelete, 45, toolStripDefinitionTreatmentDelete.Text);
            addDefinitionRotationalMovementProperty.Text = Translation_Runtimeobject.InitTranslateTransStatic(addDefinitionRotationalMovementProperty, 59, addDefinitionRotationalMovementProperty.Text);
            deleteDefinitionMechanicalProperty.Text = Translation_Runtimeobject.InitTranslateTransStatic(deleteDefinitionMechanicalProperty, 60, deleteDefinitionMechanicalProperty.Text);
            tabPageDefinitionGeneralMechanicalProperties.Text = Translation_Runtimeobject.TransTabPage(tabPageDefinitionGeneralMechanicalProperties, 61, tabPageDefinitionGeneralMechanicalProperties.Text);
            // These columns are reached by index, so the grid must already hold at least two
            // columns when Translate runs; otherwise Columns[1] throws
            // ArgumentOutOfRangeException. They also go through InitTranslateTransStatic rather
            // than TransGridColumn.
            dataGridViewDefinitionMechanicalProperties.Columns[0].HeaderText = Translation_Runtimeobject.InitTranslateTransStatic(dataGridViewDefinitionMechanicalProperties.Columns[0], 62, dataGridViewDefinitionMechanicalProperties.Columns[0].HeaderText);
            dataGridViewDefinitionMechanicalProperties.Columns[1].HeaderText = Translation_Runtimeobject.InitTranslateTransStatic(dataGridViewDefinitionMechanicalProperties.Columns[1], 18, dataGridViewDefinitionMechanicalProperties.Columns[1].HeaderText);
            tabPageElements.Text = Translation_Runtimeobject.TransTabPage(tabPageElements, 58, tabPageElements.Text);
            dataGridViewTextBoxColumn13.HeaderText = Translation_Runtimeobject.TransGridColumn(dataGridViewTextBoxColumn13, 46, dataGridViewTextBoxColumn13.HeaderText);
            buttonShowAllElements.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonShowAllElements, 47, buttonShowAllElements.Text);
            buttonHideAllElements.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonHideAllElements, 48, buttonHideAllElements.Text);
            checkBoxCanBeMirrored.Text = Translation_Runtimeobject.InitTranslateTransStatic(checkBoxCanBeMirrored, 49, checkBoxCanBeMirrored.Text);
            checkBoxMirrorMainArticle.Text = Translation_Runtimeobject.InitTranslateTransStatic(checkBoxMirrorMainArticle, 50, checkBoxMirrorMainArticle.Text);
            labelQuatity.Text = Translation_Runtimeobject.InitTranslateTransStatic(labelQuatity, 51, labelQuatity.Text);
            ButtonSelectAlternative.Text = Translation_Runtimeobject.InitTranslateTransStatic(ButtonSelectAlternative, 52, ButtonSelectAlternative.Text);
            DefinitionTreatmentDescription.HeaderText = Translation_Runtimeobject.TransGridColumn(DefinitionTreatmentDescription, 18, DefinitionTreatmentDescription.HeaderText);
            buttonShowAllTreatments.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonShowAllTreatments, 54, buttonShowAllTreatments.Text);
            buttonHideAllTreatments.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonHideAllTreatments, 55, buttonHideAllTreatments.Text);
            buttonShowAllSubArticles.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonShowAllSubArticles, 56, buttonShowAllSubArticles.Text);
            buttonHideAllSubArticles.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonHideAllSubArticles, 57, buttonHideAllSubArticles.Text);
            tabPageGeneral.Text = Translation_Runtimeobject.TransTabPage(tabPageGeneral, 73, tabPageGeneral.Text);
            tabPageDefinitionGeneralProfileConfiguration.Text = Translation_Runtimeobject.TransTabPage(tabPageDefinitionGeneralProfileConfiguration, 64, tabPageDefinitionGeneralProfileConfiguration.Text);
            tabPageDefinitionGeneralProfileReferencePoints.Text = Translation_Runtimeobject.TransTabPage(tabPageDefinitionGeneralProfileReferencePoints, 65, tabPageDefinitionGeneralProfileReferencePoints.Text);
            labelSelectedProfileText.Text = Translation_Runtimeobject.InitTranslateTransStatic(labelSelectedProfileText, 66, labelSelectedProfileText.Text);
            labelProfileId.Text = Translation_Runtimeobject.InitTranslateTransStatic(labelProfileId, 67, labelProfileId.Text);
            labelShowProfile.Text = Translation_Runtimeobject.InitTranslateTransStatic(labelShowProfile, 68, labelShowProfile.Text);
            labelCrossSectionTurnAngle.Text = Translation_Runtimeobject.InitTranslateTransStatic(labelCrossSectionTurnAngle, 69, labelCrossSectionTurnAngle.Text);
            labelProfileConfMirror.Text = Translation_Runtimeobject.InitTranslateTransStatic(labelProfileConfMirror, 70, labelProfileConfMirror.Text);
            labelProfilePosition.Text = Translation_Runtimeobject.InitTranslateTransStatic(labelProfilePosition, 71, labelProfilePosition.Text);
            buttonUpateAllDrawing.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonUpateAllDrawing, 72, buttonUpateAllDrawing.Text);
            buttonDefinition3D_ZoomLimits.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonDefinition3D_ZoomLimits, 78, buttonPlacement3D_ZoomLimits.Text);
            buttonDefinition3D_Hidden.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonDefinition3D_Hidden, 79, buttonDefinition3D_Hidden.Text);
            buttonDefinition3D_CoordSystem.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonDefinition3D_CoordSystem, 80, buttonDefinition3D_CoordSystem.Text);
            buttonDefinition3D_Rotate.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonDefinition3D_Rotate, 81, buttonDefinition3D_Rotate.Text);
            buttonDefinition3D_Translate.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonDefinition3D_Translate, 82, buttonDefinition3D_Translate.Text);
            buttonDefinition3D_ArrowsZoom.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonDefinition3D_ArrowsZoom, 83, buttonDefinition3D_ArrowsZoom.Text);
            buttonDefinition3D_View_Outside.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonDefinition3D_View_Outside, 84, buttonDefinition3D_View_Outside.Text);
            buttonDefinition3D_View_Inside.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonDefinition3D_View_Inside, 85, buttonDefinition3D_View_Inside.Text);
            buttonDefinition3D_View_Top.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonDefinition3D_View_Top, 86, buttonDefinition3D_View_Top.Text);
            buttonDefinition3D_View_Front.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonDefinition3D_View_Front, 87, buttonDefinition3D_View_Front.Text);
            buttonDefinition3D_View_Back.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonDefinition3D_View_Back, 88, buttonDefinition3D_View_Back.Text);
            buttonDefinition3D_ShowOppositeProfile.Text = Translation_Runtimeobject.InitTranslateTransStatic(buttonDefinition3D_ShowOppositeProfile, 89, buttonDefinition3D_ShowOppositeProfile.Text);
            toolStripButtonShowAllViews.Text = Translation_Runtimeobject.InitTranslateTransStatic(toolStripButtonShowAllViews, 90, toolStripButtonShowAllViews.Text);
            // Number 91 is the highest used here. New texts must pick a number that is not already
            // taken, unless the control is meant to share a text.
            toolStripDropDownButtonDefinitionArticleSide.Text = Translation_Runtimeobject.TransToolStripItem(toolStripDropDownButtonDefinitionArticleSide, 91, toolStripDropDownButtonDefinitionArticleSide.Text);
            dataGridViewTextBoxColumn1.HeaderText = Translation_Runtimeobject.TransGridColumn(dataGridViewTextBoxColumn1, 76, dataGridViewTextBoxColumn1.HeaderText);
            dataGridViewTextBoxColumn2.HeaderText = Translation_Runtimeobject.TransGridColumn(dataGridViewTextBoxColumn2, 74, dataGridViewTextBoxColumn2.HeaderText);
            dataGridViewTextBoxColumn3.HeaderText = Translation_Runtimeobject.TransGridColumn(dataGridViewTextBoxColumn3, 75, dataGridViewTextBoxColumn3.HeaderText);
            dataGridViewTextBoxColumn4.HeaderText = Translation_Runtimeobject.TransGridColumn(dataGridViewTextBoxColumn4, 76, dataGridViewTextBoxColumn4.HeaderText);
            dataGridViewTextBoxColumn5.HeaderText = Translation_Runtimeobject.TransGridColumn(dataGridViewTextBoxColumn5, 74, dataGridViewTextBoxColumn5.HeaderText);
            dataGridViewTextBoxColumn6.HeaderText = Translation_Runtimeobject.TransGridColumn(dataGridViewTextBoxColumn6, 75, dataGridViewTextBoxColumn6.HeaderText);
            // This call gets this UserControl's own Controls collection and must come before
            // Dispose, because it still uses the translator.
            Translation_Runtimeobject.InitEventOnTranslationControlsWU(Controls);

            Translation_Runtimeobject.Dispose();
        }
    }

    /// <summary>
    /// Enter fires each time focus moves into the tab control from outside it. The length-article
    /// tree is therefore refilled on every entry, not only once at load.
    /// </summary>
    private void tabControlMain_Enter(object sender, EventArgs e)
    {
        // mise à jour de la liste des articles pour l'intégration d'articles de longueur variable
        FillLengthArticleTreeView();
    }

    private void treeViewDefinitionSubArticles_AfterSelect(object sender, TreeViewEventArgs e)
    {
        // Layout is suspended across both updates so the property grid is laid out once. The
        // selection is updated first so the grid controls reflect the newly selected sub-article.
        propertyGridSubarticle.SuspendLayout();
        UpdateSubarticleSelection();
        UpdateSubPropertyGridControls();
        propertyGridSubarticle.ResumeLayout();
    }

    private void treeViewDefinitionSubArticles_KeyDown(object sender, KeyEventArgs e)
    {
        // Pressing Delete reuses the toolbar handler and passes the KeyEventArgs as plain
        // EventArgs. Any other key is ignored.
        if (e.KeyCode == Keys.Delete)
        {
            toolStripDefinitionSubArticleDelete_Click(sender, e);
        }
    }

    private void treeViewDefinitionSubArticles_AfterCheck(object sender, TreeViewEventArgs e)
    {
        // Every node in this tree must be an HN_TreeNode, because this direct cast throws
        // InvalidCastException for any other TreeNode type.
        HN_TreeNode Node = (HN_TreeNode)e.Node;
        if (Node is not null)
        {
            HN_EditedObject? ObjetEdite = Node.ItemData;
            if (ObjetEdite is not null)
            {
                // An unchecked box means hidden. For example, unchecking a node whose SortId is 3
                // puts 3 in the hidden list, and checking it again takes 3 out.
                if (Node.Checked == false)
                {
                    InsertHiddenDrawingIdToTheList(ObjetEdite.SortId, m_HiddenSubArticleDrawingIDs);
                }
                else
                {
                    RemoveHiddenDrawingIdFromTheList(ObjetEdite.SortId, m_HiddenSubArticleDrawingIDs);
                }

                // The 3D view is redrawn only when the node carries an edited object. Toggling a
                // node without ItemData changes nothing.
                UpdateDefinitionProfileDrawing3D();
            }
        }
    }

    private void toolStripDefinitionSubArticleDelete_Click(object? sender, EventArgs e)
    {
        unsafe
        {
            // Nothing happens unless both the native piece article and its pData exist. In that
            // case the tree is not rebuilt and no redraw occurs.
            if (m_p_HN_PieceArticle.PPieceArticle != null && (*(H_PieceArticle*)m_p_HN_PieceArticle.PPieceArticle).pData != null)
            {
                HN_TreeNode? Node = (HN_TreeNode)treeViewDefinitionSubArticles.SelectedNode;
                if (Node is not null)
                {
                    HN_EditedObject? ObjetEdite = Node.ItemData;
                    if (ObjetEdite is not null)
                    {
                        // The hidden id is dropped before the native lookup. Even when the method
                        // returns early because subContainer is null or no sub-article has that
                        // id, the SortId no longer counts as hidden.
                        RemoveHiddenDrawingIdFromTheList(ObjetEdite.SortId, m_HiddenSubArticleDrawingIDs);
                        if ((*(H_PieceArticle*)m_p_HN_PieceArticle.PPieceArticle).subContainer == null)
                        {
                            return;
                        }
                        // SortId is narrowed to short, so ids must fit in -32768 to 32767. In C#'s
                        // default unchecked context, 32768 would become -32768.
                        H_SubPieceArticle* pSubArticle = (H_SubPieceArticle*)HN_Manager.container_provider.H_SubPieceArticleContainer_GetById((*(H_PieceArticle*)m_p_HN_PieceArticle.PPieceArticle).subContainer, (short)ObjetEdite.SortId);
                        if (pSubArticle == null)
                        {
                            return;
                        }
                        // The sub-article is removed from the native container by pointer. The
                        // tree still shows it until the rebuild that follows.
                        HN_Manager.container_provider.H_SubPieceArticleContainer_RemoveSubPieceArticle((*(H_PieceArticle*)m_p_HN_PieceArticle.PPieceArticle).subContainer, pSubArticle);
                    }
                }

                // The tree is rebuilt from the native data, which also happens when nothing was
                // selected. After the rebuild, the old Node is used only for its Index when
                // reselecting.
                DefinitionSubArticlesTreeView_Initialize();

                if (treeViewDefinitionSubArticles.Nodes.Count == 0)
                {
                    // When the tree is empty, the property grid is cleared so it no longer points
                    // at the removed sub-article.
                    propertyGridSubarticle.SelectedObject = null;
                }
                else
                {
                    // The node at the old Index is reselected if that position still exists;
                    // otherwise the last node is chosen. For example, an Index of 2 with 2 nodes
                    // left gives 2 < 2 false, so Nodes[1] is selected.
                    if (Node is not null && Node.Index < treeViewDefinitionSubArticles.Nodes.Count)
                    {
                        treeViewDefinitionSubArticles.SelectedNode = treeViewDefinitionSubArticles.Nodes[Node.Index];
                    }
                    else
                    {
                        treeViewDefinitionSubArticles.SelectedNode = treeViewDefinitionSubArticles.Nodes[treeViewDefinitionSubArticles.Nodes.Count - 1];
                    }
                    UpdateSubarticleSelection();
                }

                // Redraws after every delete that passes the pData guard, including the early
                // paths that only dropped the hidden id.
                UpdateDefinitionProfileDrawing3D();
            }
        }
    }

    private void toolStripDefinitionSubArticleAdd_Click(object sender, EventArgs e)
    {
        unsafe
        {
            // Unlike delete, add also checks subContainer up front. Without a container, the
            // picker is never shown.
            if (m_p_HN_PieceArticle.PPieceArticle != null && (*(H_PieceArticle*)m_p_HN_PieceArticle.PPieceArticle).pData != null && (*(H_PieceArticle*)m_p_HN_PieceArticle.PPieceArticle).subContainer != null)
            {
                // The wait cursor covers only the picker's construction and tree fill. It is
                // restored before the modal dialog opens, so the user never waits with a busy
                // cursor while choosing.
                Manager.CursorWait();
                H_SubPieceArticle* pSubArticle;
                // The sub-article picker is built with true, while both profile pickers below use
                // false.
                var ArticlePicker = new Dlg_WU_IPA_ArticlePicker(m_pManager, true);
                ArticlePicker.FillArticleTreeView();
                Manager.CursorDefault();

                if (ArticlePicker.ShowDialog() == DialogResult.OK)
                {
                    HN_TreeNode SelectedNode = ArticlePicker.SelNode();
                    if (SelectedNode is not null && SelectedNode.ItemData is not null)
                    {
                        string? pCode = SelectedNode.ItemData.Code;
                        if (pCode is not null)
                        {
                            // A raw block is allocated first, and H_SubPieceArticle_Create returns
                            // the pointer used from then on. A null result at either step skips
                            // the rest silently, but the picker is still closed.
                            pSubArticle = (H_SubPieceArticle*)HN_Manager.Alloc(4368);
                            if (pSubArticle != null)
                            {
                                pSubArticle = (H_SubPieceArticle*)HN_Manager.subarticle_provider.H_SubPieceArticle_Create(new IntPtr(pSubArticle));

                                if (pSubArticle != null)
                                {
                                    // InitSubArticleData must run first, because it fills
                                    // m_pCurrSubArticleData from the chosen code, and SetData then
                                    // hands that pointer to the new sub-article's pData.
                                    InitSubArticleData(pCode);
                                    HN_Manager.subarticle_provider.H_SubPieceArticle_SetData((*(H_SubPieceArticle*)pSubArticle).pData, new IntPtr(m_pCurrSubArticleData));
                                    // Each new sub-article takes a value from GetIpaIdCounter
                                    // before it is added to the container. After that, the tree is
                                    // extended with just this node instead of being rebuilt.
                                    HN_Manager.subarticle_provider.H_SubPieceArticle_SetIpaId(new IntPtr(pSubArticle), GetIpaIdCounter());
                                    HN_Manager.container_provider.H_SubPieceArticleContainer_AddSubPieceArticle((*(H_PieceArticle*)m_p_HN_PieceArticle.PPieceArticle).subContainer, pSubArticle);

                                    HN_TreeNode SubArticleNode = FillDefinitionSubArticleInTree(pSubArticle, null);
                                    if (SubArticleNode is not null)
                                    {
                                        // Selecting the new node brings the property grid and the
                                        // drawing in line through the tree's selection handling.
                                        treeViewDefinitionSubArticles.SelectedNode = SubArticleNode;
                                    }
                                }
                            }
                        }
                    }
                }
                // The picker is closed on every path once the guard has passed, whether the dialog
                // returned OK or not.
                ArticlePicker.Close();
            }
        }
    }

    private void toolStripMenuItemSelectProfile_Click(object sender, EventArgs e)
    {
        // Lets the user pick the main placement profile. The chosen code is passed to
        // InitPlacementProfile with false, and then the placement drawing is rebuilt.
        var frmDlg_WU_IPA_ArticlePicker = new Dlg_WU_IPA_ArticlePicker(m_pManager, false);
        frmDlg_WU_IPA_ArticlePicker.FillArticleTreeView();
        if (frmDlg_WU_IPA_ArticlePicker.ShowDialog() == DialogResult.OK)
        {
            HN_TreeNode SelectedNode = frmDlg_WU_IPA_ArticlePicker.SelNode();
            if (SelectedNode is not null && SelectedNode.ItemData is not null)
            {
                string? pCode = SelectedNode.ItemData.Code;
                if (pCode is not null)
                {
                    // The profile is set up before the drawing is rebuilt, so the new drawing uses
                    // the chosen profile. Cancel or an empty choice leaves both unchanged.
                    InitPlacementProfile(pCode, false);
                    InitPlacementProfileDrawing3D();
                }
            }
        }
        frmDlg_WU_IPA_ArticlePicker.Close();
    }

    private void toolStripMenuItemSelectOppositeProfile_Click(object sender, EventArgs e)
    {
        // Works like the main profile selection, except that the code goes to InitPlacementProfile
        // with true, which chooses the opposite-side profile.
        var frmDlg_WU_IPA_ArticlePicker = new Dlg_WU_IPA_ArticlePicker(m_pManager, false);
        frmDlg_WU_IPA_ArticlePicker.FillArticleTreeView();
        if (frmDlg_WU_IPA_ArticlePicker.ShowDialog() == DialogResult.OK)
        {
            HN_TreeNode mySelectedNode = frmDlg_WU_IPA_ArticlePicker.SelNode();
            if (mySelectedNode is not null && mySelectedNode.ItemData is not null)
            {
                string? pCode = mySelectedNode.ItemData.Code;
                if (pCode is not null)
                {
                    InitPlacementProfile(pCode, true);
                    InitPlacementProfileDrawing3D();
                }
            }
        }
        frmDlg_WU_IPA_ArticlePicker.Close();
    }

    private void PlacementProfileDrawing3D_Click(object sender, EventArgs e)
    {
        // Click also resets the mouse-down flag. With the null-conditional call, these handlers do
        // nothing before the drawing object exists.
        m_PlacementProfileDrawing3D?.SetIsMouseDown(false);
    }

    private void PlacementProfileDrawing3D_MouseUp(object sender, MouseEventArgs e)
    {
        m_PlacementProfileDrawing3D?.SetIsMouseDown(false);
    }

    /// <summary>
    /// Resets the DXF view's mouse-down flag when a button is released. Nothing happens while
    /// m_DefinitionDxf is null.
    /// </summary>
    private void DefinitionDxf_MouseUp(object sender, MouseEventArgs e)
    {
        m_DefinitionDxf?.SetIsMouseDown(false);
    }

    private void buttonPlacementArticleOK_Click(object sender, EventArgs e)
    {
        // OK first writes the controls into the article expression, then reloads the controls from
        // it, and then rebuilds the placement drawing.
        SetArticleExpressionFromControls();
        SetPlacementControlsFromArticleExpression(true);
        InitPlacementProfileDrawing3D();
    }

    private void buttonPlacementArticleCancel_Click(object sender, EventArgs e)
    {
        // Cancel skips the write-back, so the controls return to the stored expression and the
        // drawing is left as it was.
        SetPlacementControlsFromArticleExpression(true);
    }

    private void buttonDefinition3D_ZoomLimits_Click(object sender, EventArgs e)
    {
        // Unlike the placement handlers, this one calls m_DefinitionProfileDrawing3D directly, so
        // the drawing must exist before the toolbar is used.
        m_DefinitionProfileDrawing3D.ResetZoomState();
    }

    private void buttonDefinition3D_Rotate_Click(object sender, EventArgs e)
    {
        // Turning rotate off clears only rotate. Turning it on also clears translate and
        // zoom-window, so at most one of the three modes is set after these handlers switch one
        // on.
        if (m_bDefinitionRotateMode == true)
        {
            m_bDefinitionRotateMode = false;
            buttonDefinition3D_Rotate.Checked = false;
            m_DefinitionProfileDrawing3D.SetInRotateMode(false);
        }
        else
        {
            m_bDefinitionRotateMode = true;
            buttonDefinition3D_Rotate.Checked = true;
            m_DefinitionProfileDrawing3D.SetInRotateMode(true);
            m_bDefinitionTranslateMode = false;
            buttonDefinition3D_Translate.Checked = false;
            m_DefinitionProfileDrawing3D.SetInTranslateMode(false);
            m_bDefinitionZoomWindowMode = false;
            buttonDefinition3D_ZoomWindow.Checked = false;
        }
    }

    private void buttonDefinition3D_ZoomWindow_Click(object sender, EventArgs e)
    {
        // Leaving zoom-window puts the transform status back to modif_type.T. Entering it clears
        // rotate and translate on the drawing, then sets modif_type.ZOOMWINDOW.
        if (m_bDefinitionZoomWindowMode == true)
        {
            m_bDefinitionZoomWindowMode = false;
            buttonDefinition3D_ZoomWindow.Checked = false;
            m_DefinitionProfileDrawing3D.SetTransformStatus(modif_type.T);
        }
        else
        {
            m_bDefinitionZoomWindowMode = true;
            buttonDefinition3D_ZoomWindow.Checked = true;
            m_bDefinitionTranslateMode = false;
            buttonDefinition3D_Translate.Checked = false;
            m_DefinitionProfileDrawing3D.SetInTranslateMode(false);
            m_bDefinitionRotateMode = false;
            buttonDefinition3D_Rotate.Checked = false;
            m_DefinitionProfileDrawing3D.SetInRotateMode(false);
            m_DefinitionProfileDrawing3D.SetTransformStatus(modif_type.ZOOMWINDOW);
        }
    }

    private void buttonDefinition3D_CoordSystem_Click(object sender, EventArgs e)
    {
        // Switches the coordinate-system display. Unlike the mode toggles, this one redraws at
        // once, because the axes are part of the drawing.
        if (m_bDefinitionShowCoordSys == true)
        {
            m_bDefinitionShowCoordSys = false;
            m_DefinitionProfileDrawing3D.SetShowCoordSys(false);
            buttonDefinition3D_CoordSystem.Checked = false;
        }
        else
        {
            m_bDefinitionShowCoordSys = true;
            m_DefinitionProfileDrawing3D.SetShowCoordSys(true);
            buttonDefinition3D_CoordSystem.Checked = true;
        }
        UpdateDefinitionProfileDrawing3D();
    }


    private void buttonDefinition3D_Translate_Click(object sender, EventArgs e)
    {
        // Mirrors the rotate toggle: turning translate on clears rotate and zoom-window, while
        // turning it off leaves the other modes untouched.
        if (m_bDefinitionTranslateMode == true)
        {
            m_bDefinitionTranslateMode = false;
            buttonDefinition3D_Translate.Checked = false;
            m_DefinitionProfileDrawing3D.SetInTranslateMode(false);
        }
        else
        {
            m_bDefinitionTranslateMode = true;
            buttonDefinition3D_Translate.Checked = true;
            m_DefinitionProfileDrawing3D.SetInTranslateMode(true);
            m_bDefinitionRotateMode = false;
            buttonDefinition3D_Rotate.Checked = false;
            m_DefinitionProfileDrawing3D.SetInRotateMode(false);
            m_bDefinitionZoomWindowMode = false;
            buttonDefinition3D_ZoomWindow.Checked = false;
        }
    }

    private void buttonDefinition3D_View_Outside_Click(object sender, EventArgs e)
    {
        // The six view buttons work as a radio group, so each handler checks its own button and
        // clears the other five by hand. A new view button has to be added to all of them.
        buttonDefinition3D_View_Outside.Checked = true;
        buttonDefinition3D_View_Inside.Checked = false;
        buttonDefinition3D_View_Top.Checked = false;
        buttonDefinition3D_View_Bottom.Checked = false;
        buttonDefinition3D_View_Front.Checked = false;
        buttonDefinition3D_View_Back.Checked = false;
        // The view is applied, then the drawing is redrawn, and only then is its Drawing3Ds
        // copied. That order makes the copy show the new orientation.
        DefinitionViewOutside();
        UpdateDefinitionProfileDrawing3D();
        unsafe
        {
            HN_Manager.drawing3Ds_provider.H_Drawing3Ds_Copy(m_DefinitionProfileDrawing3DCoordDrawing, HN_Manager.win_drawing_provider.H_WindDrawing_GetDrawing3Ds(m_pDefinitionProfileDrawing3D));
        }
        // The coordinate-system control repaints from its own copied drawing, so invalidating it
        // without the copy above would show the previous orientation.
        m_DefinitionProfileDrawing3DCoord.Invalidate();
    }

    private void buttonDefinition3D_View_Inside_Click(object sender, EventArgs e)
    {
        buttonDefinition3D_View_Outside.Checked = false;
        buttonDefinition3D_View_Inside.Checked = true;
        buttonDefinition3D_View_Top.Checked = false;
        buttonDefinition3D_View_Bottom.Checked = false;
        buttonDefinition3D_View_Front.Checked = false;
        buttonDefinition3D_View_Back.Checked = false;
        // Same sequence as the outside view, using the inside orientation.
        DefinitionViewInside();
        UpdateDefinitionProfileDrawing3D();
        unsafe
        {
            HN_Manager.drawing3Ds_provider.H_Drawing3Ds_Copy(m_DefinitionProfileDrawing3DCoordDrawing, HN_Manager.win_drawing_provider.H_WindDrawing_GetDrawing3Ds(m_pDefinitionProfileDrawing3D));
        }
        m_DefinitionProfileDrawing3DCoord.Invalidate();
    }

    private void buttonDefinition3D_View_Top_Click(object sender, EventArgs e)
    {
        buttonDefinition3D_View_Outside.Checked = false;
        buttonDefinition3D_View_Inside.Checked = false;
        buttonDefinition3D_View_Top.Checked = true;
        buttonDefinition3D_View_Bottom.Checked = false;
        buttonDefinition3D_View_Front.Checked = false;
        buttonDefinition3D_View_Back.Checked = false;
        // Same sequence, using the top orientation. The copy keeps the coordinate-system control
        // in step with the main view.
        DefinitionViewTop();
        UpdateDefinitionProfileDrawing3D();
        unsafe
        {
            HN_Manager.drawing3Ds_provider.H_Drawing3Ds_Copy(m_DefinitionProfileDrawing3DCoordDrawing, HN_Manager.win_drawing_provider.H_WindDrawing_GetDrawing3Ds(m_pDefinitionProfileDrawing3D));
        }
        m_DefinitionProfileDrawing3DCoord.Invalidate();
    }

    private void buttonDefinition3D_View_Bottom_Click(object sender, EventArgs e)
    {
        buttonDefinition3D_View_Outside.Checked = false;
        buttonDefinition3D_View_Inside.Checked = false;
        buttonDefinition3D_View_Top.Checked = false;
        buttonDefinition3D_View_Bottom.Checked = true;
        buttonDefinition3D_View_Front.Checked = false;
        buttonDefinition3D_View_Back.Checked = false;
        // Same sequence, using the bottom orientation.
        DefinitionViewBottom();
        UpdateDefinitionProfileDrawing3D();
        unsafe
        {
            HN_Manager.drawing3Ds_provider.H_Drawing3Ds_Copy(m_DefinitionProfileDrawing3DCoordDrawing, HN_Manager.win_drawing_provider.H_WindDrawing_GetDrawing3Ds(m_pDefinitionProfileDrawing3D));
        }
        m_DefinitionProfileDrawing3DCoord.Invalidate();
    }

    private void buttonDefinition3D_View_Front_Click(object sender, EventArgs e)
    {
        buttonDefinition3D_View_Outside.Checked = false;
        buttonDefinition3D_View_Inside.Checked = false;
        buttonDefinition3D_View_Top.Checked = false;
        buttonDefinition3D_View_Bottom.Checked = false;
        buttonDefinition3D_View_Front.Checked = true;
        buttonDefinition3D_View_Back.Checked = false;
        // Same sequence, using the front orientation. The copy into
        // m_DefinitionProfileDrawing3DCoordDrawing again comes after the redraw so the coordinate
        // drawing matches.
        DefinitionViewFront();
        UpdateDefinitionProfileDrawing3D();
        unsafe
        {
            HN_Manager.drawing3Ds_provider.H_Drawing3Ds_Copy(m_DefinitionProfileDrawing3DCoordDrawing, HN_Manager.win_drawing_provider.H_WindDrawing_GetDrawing3Ds(m_pDefinitionProfileDrawing3D));
        }
        m_DefinitionProfileDrawing3DCoord.Invalidate();
    }
}
