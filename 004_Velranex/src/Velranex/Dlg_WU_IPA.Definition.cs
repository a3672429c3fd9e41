/*
 * Fills the machining editor's controls from the kernel's piece article and writes each edit back
 * through Module1 calls. InitControlsFromObject is the entry point: it fills the definition tab,
 * then sets the placement controls from the article, and only then draws the placement, since that
 * drawing reads the side list and rotations just set. Grid rows and tree nodes carry the kernel
 * element they show (a pointer in the row's Tag, a sort id in the node), so deletes, selections
 * and writes reach the same element. The current treatment, property and sub-article pointers and
 * the hidden sub-article ids are shared between the list handlers and the drawing, which the
 * kernel redraws from them after each change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Velranex
{
    /// <summary>
    /// The machining (IPA) editor of a piece article, on a tab of the article's editor: the
    /// article's definition (the variables that position its elements, its treatments, the
    /// sub-articles placed on it, its mechanical properties and its profile) with its drawings, its
    /// placement on profiles, all its elements, and the template its machining comes from. What is
    /// edited goes straight into the kernel's article.
    /// </summary>
    public partial class Dlg_WU_IPA
    {
        private readonly HN_PieceArticleRoot m_p_HN_PieceArticle;
        private readonly HN_Manager m_pManager;
        // The ids of the machining elements are counted on the template: an article that is no
        // template counts none.
        private readonly HN_PieceArticleTemplate m_pieceArticleTemplateObject;
        /// <summary>
        /// False while the controls are being filled, true once they show the article; both init
        /// paths reset it around their work.
        /// </summary>
        private bool m_bIsInitialized;
        /// <summary>
        /// Cleared, with m_textTemplate set to the loaded text, each time the general properties
        /// are read from the article.
        /// </summary>
        private bool m_textTemplateChanged;
        private string m_textTemplate;
        /// <summary>
        /// Sort ids of the sub-articles left out of the definition drawing; each id is held once,
        /// and the tree shows these entries unchecked.
        /// </summary>
        private readonly List<int> m_HiddenSubArticleDrawingIDs = new List<int>();
        private List<string> m_IPAChoiceListDefinitions = new List<string>();
        private HN_IPATreatmentProperties m_treatmentProperties;
        private HN_IPAMechanicalProperties m_mechanicalProperties;
        /// <summary>
        /// The treatment and mechanical property selected in their grids; each is reset to null
        /// before its rows are deleted or its grid is rebuilt, so it does not keep pointing at a
        /// removed element.
        /// </summary>
        private unsafe H_SubTreatment* m_pCurrSubTreatment;
        private unsafe H_SubMechanicalProperty* m_pCurrSubMechanicalProperty;
        private unsafe H_SubPieceArticle* m_pCurrSubArticle;
        /// <summary>
        /// Allocated on the first sub-article added and reused afterwards, with only its code
        /// rewritten.
        /// </summary>
        private unsafe H_SubPieceArticleData* m_pCurrSubArticleData;
        /// <summary>
        /// The kernel window drawing behind the definition view, and below it the separate drawing
        /// of its axes; both are created together on first use and kept.
        /// </summary>
        private unsafe H_WindDrawing* m_pDefinitionProfileDrawing3D;
        private unsafe H_Drawing3Ds* m_DefinitionProfileDrawing3DCoordDrawing;
        /// <summary>
        /// The placement view's drawing, created on the first draw and kept.
        /// </summary>
        private unsafe H_Drawing3Ds* m_pPlacementDrawing;
        /// <summary>
        /// The side (1 to 6) the definition is drawn from; it is side 1 until another is chosen.
        /// </summary>
        private int m_DefinitionArticleInsertSide = 1;
        private bool m_bDefinitionRotateMode;
        private bool m_bDefinitionTranslateMode;
        private bool m_bDefinitionZoomWindowMode;
        private bool m_bDefinitionShowCoordSys;
        private bool m_bDefinitionShowArrowsZoom;
        private bool m_bShowAllViews;
        private bool m_bPlacementRotateMode;
        private bool m_bPlacementTranslateMode;
        private bool m_bPlacementZoomWindowMode;
        private bool m_bPlacementShowOppositeLengthArticle;
        /// <summary>
        /// The article's rotations on its profile and on the opposite one;
        /// SetArticleExpressionFromControls writes these fields back, and reloading them from the
        /// article is optional.
        /// </summary>
        private double m_PlacementArticleRotation;
        private double m_PlacementOppositeArticleRotation;
        /// <summary>
        /// Profile codes the placement is drawn on; null until one is chosen.
        /// </summary>
        private string m_PlacementProfileCode;
        private string m_PlacementOppositeProfileCode;

        public Dlg_WU_IPA(HN_PieceArticleRoot pieceArticle, HN_Manager manager)
        {
            m_p_HN_PieceArticle = pieceArticle;
            m_pManager = manager;
            // Null for an article that is no template; the controls are built and translated only
            // after all three fields are set.
            m_pieceArticleTemplateObject = pieceArticle as HN_PieceArticleTemplate;
            InitializeComponent();
            Translate();
        }

        private HN_Manager Manager => m_pManager;

        /// <summary>
        /// Null when no article is given; InitControlsFromObject returns early on it, and the
        /// drawing update tests it.
        /// </summary>
        private unsafe HP_PieceArticleRoot* PPieceArticle => m_p_HN_PieceArticle == null ? null : m_p_HN_PieceArticle.PPieceArticle;

        private unsafe H_PieceArticleData* Definition => global::Module1.mee(PPieceArticle);

        /// <summary>Shows the article's machining: its definition, then its placement.</summary>
        public unsafe void InitControlsFromObject()
        {
            // Without an article nothing is filled, and m_bIsInitialized keeps its value.
            if (PPieceArticle == null)
            {
                return;
            }
            m_bIsInitialized = false;
            H_Error error;
            // The error is a local whose address is handed on; its content is not read here.
            InitializeDefinitionTabPageElements(&error);
            InitializePlacementTabPageElements();
            // The side and rotations are set from the article before the placement is drawn, since
            // that drawing reads the side list and both rotation fields.
            SetPlacementControlsFromArticleExpression(true);
            InitPlacementProfileDrawing3D();
            m_bIsInitialized = true;
        }

        /// <summary>The article takes the machining elements of the template, and the editor shows them.</summary>
        private unsafe void InitializeIpaElements(string template, string previousTemplate)
        {
            // The kernel changes the elements first, then only the definition tab is filled again;
            // the placement controls keep what they show.
            global::Module1.PieceArticle_InitializeIpaElements(PPieceArticle, template, previousTemplate);
            m_bIsInitialized = false;
            H_Error error;
            InitializeDefinitionTabPageElements(&error);
            m_bIsInitialized = true;
        }

        #region The definition

        private unsafe int CheckForNecessaryIPAPermanentData(H_Error* E)
        {
            return global::Module1.Ipa_CheckPermanentData(E);
        }

        /// <summary>The side menu shows each side (1 to 6) of the article in the colour the drawings give it.</summary>
        private void InitializeDefinitionDirectionColors()
        {
            ToolStripMenuItem[] sides = { toolStripMenuItem1, toolStripMenuItem2, toolStripMenuItem3, toolStripMenuItem4, toolStripMenuItem5, toolStripMenuItem6 };
            for (int i = 0; i < sides.Length; i++)
            {
                // Side numbers start at 1 while the menu items start at 0; a colour of 0 leaves
                // the item's default back colour.
                int argb = global::Module1.Ipa_DirectionColor(i + 1);
                if (argb != 0)
                {
                    sides[i].BackColor = Color.FromArgb(argb);
                }
            }
        }

        private unsafe void InitializeGeneralProperties()
        {
            textBoxTemplate.Text = global::Module1.PieceArticle_IpaTemplate(PPieceArticle);
            // Kept so that the loaded text can be told apart from later typing; the change flag
            // starts cleared.
            m_textTemplate = textBoxTemplate.Text;
            m_textTemplateChanged = false;
            checkBoxCanBeMirrored.Checked = global::Module1.Ipa_Value<bool>(Definition, "canBeMirrored");
            checkBoxMirrorMainArticle.Checked = global::Module1.Ipa_Value<bool>(Definition, "mirrorMainArticle");
        }

        private void InitializeChoiceListDefinitions()
        {
            // A new list is built from the kernel's result, so the editor's list shares no storage
            // with it.
            m_IPAChoiceListDefinitions = new List<string>(global::Module1.Ipa_ChoiceListDefinitions());
        }

        private unsafe void InitializeDefinitionSystemVariableExpressions()
        {
            // The system-variables grid has three columns, so its rows get name, expression and
            // value only.
            InitializeDefinitionGridViewFromVariables(dataGridViewDefinitionSystemVariables, global::Module1.Ipa_SystemVariables(Definition));
        }

        /// <summary>One row a variable: its name, expression, value and, where the grid has it, how many elements use it.</summary>
        private unsafe void InitializeDefinitionGridViewFromVariables(DataGridView grid, HG_List* variables)
        {
            grid.Rows.Clear();
            string[] fields = { "name", "expression", "value", "uses" };
            foreach (IntPtr item in global::Module1.Ipa_Items(variables))
            {
                H_VariableExpression* variable = (H_VariableExpression*)item;
                // Fields are taken up to the grid's column count: a 3-column grid gets name,
                // expression and value, while the 4-column definition grid also gets uses.
                object[] values = fields.Take(grid.ColumnCount).Select(field => (object)global::Module1.VariableExpr_Value(variable, field)).ToArray();
                // The row keeps the variable's pointer, which WriteVariables reuses instead of
                // making a new variable.
                grid.Rows[grid.Rows.Add(values)].Tag = item;
            }
        }

        /// <summary>The variables as the grids now hold them go back to the definition, and the drawing follows them.</summary>
        private unsafe void DefinitionDxfOrUserVariableValueChanged()
        {
            // The DXF variables go to the list lvw gives and the user variables to the list mbx
            // gives, before the drawing is redrawn from them.
            WriteVariables(dataGridViewDxfDefinitionVariables, global::Module1.lvw(Definition));
            WriteVariables(dataGridViewDefinitionVariables, global::Module1.mbx(Definition));
            UpdateDefinitionProfileDrawing3D();
        }

        private unsafe void WriteVariables(DataGridView grid, HG_List* variables)
        {
            // The list is emptied and rebuilt from the grid, so it ends up holding exactly the
            // grid's rows, in grid order; a row removed from the grid drops its variable from the
            // list.
            global::Module1.Ipa_Clear(variables);
            foreach (DataGridViewRow row in grid.Rows)
            {
                // The empty row kept for typing a new entry holds no variable.
                if (row.IsNewRow)
                {
                    continue;
                }
                // A row the user added has no pointer yet and gets a new variable. Only the name
                // (column 0) and the expression (column 1) are written; the value column is
                // read-only.
                H_VariableExpression* variable = row.Tag is IntPtr item ? (H_VariableExpression*)item : global::Module1.Ipa_NewVariable();
                global::Module1.VariableExpr_SetValue(variable, "name", Convert.ToString(row.Cells[0].Value));
                global::Module1.VariableExpr_SetValue(variable, "expression", Convert.ToString(row.Cells[1].Value));
                global::Module1.Ipa_Add(variables, variable);
                // The pointer is stored so that the next write reuses this variable instead of
                // making another.
                row.Tag = (IntPtr)variable;
            }
        }

        /// <summary>The names the expressions of the treatments and properties may use.</summary>
        private unsafe List<string> VariableList()
        {
            List<string> names = new List<string>();
            H_PieceArticleData* definition = Definition;
            // Names come in this order: the lvw list, the mbx list, then the system variables; a
            // name found in two lists appears twice.
            foreach (IntPtr list in new[] { (IntPtr)global::Module1.lvw(definition), (IntPtr)global::Module1.mbx(definition), (IntPtr)global::Module1.Ipa_SystemVariables(definition) })
            {
                foreach (IntPtr variable in global::Module1.Ipa_Items((void*)list))
                {
                    names.Add(global::Module1.VariableExpr_Value((H_VariableExpression*)variable, "name"));
                }
            }
            return names;
        }

        /// <summary>The profiles of the definition, and the reference points of the article's profile.</summary>
        private unsafe int InitializeDefinitionProfileInformationList(H_Error* E)
        {
            // The kernel's result is returned as is, and the list box is refilled whatever that
            // result was.
            int result = global::Module1.Ipa_InitProfileInformationList(Definition, E);
            listBoxProfileReferencePoints.Items.Clear();
            // Index 1 is the article's own profile; without reference points the list stays empty.
            listBoxProfileReferencePoints.Items.AddRange(global::Module1.Ipa_Value<string[]>(GetDefinitionProfileInformation(1), "referencePoints") ?? new string[0]);
            // The opposite-profile button follows the show flag of profile 2.
            buttonDefinition3D_ShowOppositeProfile.Checked = global::Module1.Ipa_Value<bool>(GetDefinitionProfileInformation(2), "show");
            return result;
        }

        /// <summary>A profile of the definition: 1 the article's own, 2 the opposite one.</summary>
        private unsafe H_ProfileInformation* GetDefinitionProfileInformation(int index)
        {
            return global::Module1.Ipa_ProfileInformation(Definition, index);
        }

        private unsafe void InitializeProfileConfigurationControls()
        {
            H_ProfileInformation* profile = GetDefinitionProfileInformation(1);
            // Missing strings are shown as empty text.
            labelSelectedProfile.Text = global::Module1.Ipa_Value<string>(profile, "code") ?? "";
            textBoxProfileId.Text = global::Module1.Ipa_Value<string>(profile, "id") ?? "";
            checkBoxShowProfile.Checked = global::Module1.Ipa_Value<bool>(profile, "show");
            // The angle is shown in the current culture's number format.
            textBoxCrossSectionTurnAngle.Text = global::Module1.Ipa_Value<double>(profile, "turnAngle").ToString();
            checkBoxProfileConfMirror.Checked = global::Module1.Ipa_Value<bool>(profile, "mirror");
            textBoxProfilePosition.Text = global::Module1.Ipa_Value<string>(profile, "position") ?? "";
        }

        /// <summary>The kernel's drawing of the definition and the copy its axes view shows; the first view looks from outside.</summary>
        private unsafe void InitializeDefinitionProfileDrawing3DView()
        {
            // Both drawings are created only once, and the outside view is set only here on
            // creation, so later calls keep the view the user chose.
            if (m_pDefinitionProfileDrawing3D == null)
            {
                m_pDefinitionProfileDrawing3D = HN_Manager.win_drawing_provider.H_WindDrawing_Create();
                m_DefinitionProfileDrawing3DCoordDrawing = HN_Manager.drawing3Ds_provider.H_Drawing3Ds_Create();
                // The main view draws the kernel window drawing's own Drawing3Ds, while the axes
                // view gets the separate drawing made above.
                m_DefinitionProfileDrawing3D.SetDrawing(HN_Manager.win_drawing_provider.H_WindDrawing_GetDrawing3Ds(m_pDefinitionProfileDrawing3D));
                m_DefinitionProfileDrawing3DCoord.SetDrawing(m_DefinitionProfileDrawing3DCoordDrawing);
                buttonDefinition3D_View_Outside.Checked = true;
                DefinitionViewOutside();
            }
        }

        /// <summary>The kernel draws the definition seen from the insert side, without the hidden sub-articles.</summary>
        private unsafe void UpdateDefinitionProfileDrawing3D()
        {
            // Does nothing before the view is created or without an article, so it may be called
            // before the view exists.
            if (m_pDefinitionProfileDrawing3D == null || PPieceArticle == null)
            {
                return;
            }
            // A copy of the hidden ids is passed; the reference-point index is -1 when none is
            // selected.
            global::Module1.WindDrawing_DrawDefinition(m_pDefinitionProfileDrawing3D, PPieceArticle, m_DefinitionArticleInsertSide, m_HiddenSubArticleDrawingIDs.ToArray(), listBoxProfileReferencePoints.SelectedIndex, m_bShowAllViews, m_bDefinitionShowCoordSys, m_bDefinitionShowArrowsZoom);
            m_DefinitionProfileDrawing3D.Invalidate();
        }

        private unsafe void InitializeDxfDrawing()
        {
            m_DefinitionDxf.SetDrawing(global::Module1.PieceArticle_DxfDrawing(PPieceArticle));
        }

        private static void UpdateSubPropertyGridControl(AdvPropertyGrid grid)
        {
            grid.RefreshPropertyValues();
        }

        #endregion

        #region Treatments, mechanical properties and sub-articles

        /// <summary>The treatments in their grid, the sub-articles in their tree, and both in the grid of all elements.</summary>
        private unsafe void DefinitionGridViewFromPieceArticleElements_Initialize()
        {
            // The current treatment and its property grid are cleared first, since the rows that
            // held them are about to go.
            m_pCurrSubTreatment = null;
            m_treatmentProperties = null;
            propertyGridTreatment.SelectedObject = null;
            dataGridViewDefinitionTreatments.Rows.Clear();
            // Treatments come from the list mdy gives on mef of the article, not from Definition
            // as the mechanical properties do.
            foreach (IntPtr treatment in global::Module1.Ipa_Items(global::Module1.mdy(global::Module1.mef(PPieceArticle))))
            {
                DataGridViewDefinitionTreatments_AddRow((H_SubTreatment*)treatment);
            }
            DefinitionSubArticlesTreeView_Initialize();
            // The elements grid lists the treatments first, then the top-level sub-article
            // entries; nested nodes are not listed.
            dataGridViewPieceArticleElements.Rows.Clear();
            foreach (DataGridViewRow row in dataGridViewDefinitionTreatments.Rows)
            {
                string name = Convert.ToString(row.Cells[1].Value);
                // An unnamed treatment shows the text of its type column instead; a null name
                // reads as empty here.
                dataGridViewPieceArticleElements.Rows.Add(name.Length == 0 ? row.Cells[0].Value : name);
            }
            foreach (TreeNode node in treeViewDefinitionSubArticles.Nodes)
            {
                dataGridViewPieceArticleElements.Rows.Add(node.Text);
            }
        }

        /// <summary>A row of the treatment: its kind, name and description; the row keeps the treatment.</summary>
        private unsafe void DataGridViewDefinitionTreatments_AddRow(H_SubTreatment* treatment)
        {
            // The kind's prefix is cut off, so a kind printed as NodeTreatmentType_X shows as X.
            string type = global::Module1.lyl(treatment).ToString().Replace("NodeTreatmentType_", "");
            int row = dataGridViewDefinitionTreatments.Rows.Add(type, global::Module1.Ipa_Value<string>(treatment, "Name"), global::Module1.Ipa_Value<string>(treatment, "Description"));
            // The row keeps the treatment, which selection and deletion use.
            dataGridViewDefinitionTreatments.Rows[row].Tag = (IntPtr)treatment;
        }

        /// <summary>The selected treatments leave the definition and the grid.</summary>
        private unsafe void DataGridViewDefinitionTreatments_DeleteRows()
        {
            HG_List* treatments = global::Module1.mdy(global::Module1.mef(PPieceArticle));
            // The current treatment is dropped before the rows go, since it may be one of them.
            m_pCurrSubTreatment = null;
            m_treatmentProperties = null;
            propertyGridTreatment.SelectedObject = null;
            foreach (DataGridViewRow row in SelectedRows(dataGridViewDefinitionTreatments))
            {
                // Each treatment leaves the kernel list and then the grid, in row order.
                global::Module1.Ipa_Remove(treatments, (void*)(IntPtr)row.Tag);
                dataGridViewDefinitionTreatments.Rows.Remove(row);
            }
            UpdateDefinitionProfileDrawing3D();
        }

        /// <summary>A cell that is selected shows the treatment of its row in the property grid.</summary>
        private unsafe void dataGridViewDefinitionTreatments_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            // Only a cell that has just become selected counts, and only on a row that holds a
            // treatment.
            if (e.StateChanged == DataGridViewElementStates.Selected && e.Cell.Selected && e.Cell.OwningRow.Tag is IntPtr treatment)
            {
                SetCurrentSubTreatment((H_SubTreatment*)treatment);
            }
        }

        private unsafe void DefinitionGridViewFromMechanicalProperties_Initialize()
        {
            // Same pattern as the treatments: rows keep their property's pointer, and the current
            // one is reset on rebuild and on delete.
            m_pCurrSubMechanicalProperty = null;
            m_mechanicalProperties = null;
            propertyGridMechanicalProperties.SelectedObject = null;
            dataGridViewDefinitionMechanicalProperties.Rows.Clear();
            foreach (IntPtr property in global::Module1.Ipa_Items(global::Module1.lyt(Definition)))
            {
                DataGridViewDefinitionMechanicalProperties_AddRow((H_SubMechanicalProperty*)property);
            }
        }

        private unsafe void DataGridViewDefinitionMechanicalProperties_AddRow(H_SubMechanicalProperty* property)
        {
            // The prefix is cut off as for treatments, here MechanicalPropertyType_.
            string type = global::Module1.lyu(property).ToString().Replace("MechanicalPropertyType_", "");
            int row = dataGridViewDefinitionMechanicalProperties.Rows.Add(type, global::Module1.Ipa_Value<string>(property, "Description"));
            dataGridViewDefinitionMechanicalProperties.Rows[row].Tag = (IntPtr)property;
        }

        private unsafe void DataGridViewDefinitionMechanicalProperties_DeleteRows()
        {
            HG_List* properties = global::Module1.lyt(Definition);
            // Dropped before the rows go, since the current property may be one of them.
            m_pCurrSubMechanicalProperty = null;
            m_mechanicalProperties = null;
            propertyGridMechanicalProperties.SelectedObject = null;
            foreach (DataGridViewRow row in SelectedRows(dataGridViewDefinitionMechanicalProperties))
            {
                global::Module1.Ipa_Remove(properties, (void*)(IntPtr)row.Tag);
                dataGridViewDefinitionMechanicalProperties.Rows.Remove(row);
            }
            UpdateDefinitionProfileDrawing3D();
        }

        private unsafe void dataGridViewDefinitionMechanicalProperties_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            if (e.StateChanged == DataGridViewElementStates.Selected && e.Cell.Selected && e.Cell.OwningRow.Tag is IntPtr property)
            {
                SetCurrentMechanicalProperty((H_SubMechanicalProperty*)property);
            }
        }

        /// <summary>The rows of the selected cells that hold an element.</summary>
        private static List<DataGridViewRow> SelectedRows(DataGridView grid)
        {
            // Several selected cells on one row give that row only once, and rows without a
            // pointer, such as the typing row, are left out. The result is a separate list in row
            // order, so the callers can remove grid rows while walking it.
            return grid.SelectedCells.Cast<DataGridViewCell>().Select(cell => cell.OwningRow).Where(row => row.Tag is IntPtr).Distinct().OrderBy(row => row.Index).ToList();
        }

        private unsafe void DefinitionSubArticlesTreeView_Initialize()
        {
            // Updates are held back until the tree is rebuilt, so it repaints once.
            treeViewDefinitionSubArticles.BeginUpdate();
            treeViewDefinitionSubArticles.Nodes.Clear();
            H_PieceArticle* article = (H_PieceArticle*)PPieceArticle;
            // An article without a sub-article container shows an empty tree.
            if (article->subContainer != null)
            {
                foreach (IntPtr subArticle in global::Module1.Ipa_Items(article->subContainer))
                {
                    // Every sub-article becomes a top-level entry.
                    FillDefinitionSubArticleInTree((H_SubPieceArticle*)subArticle, null);
                }
            }
            treeViewDefinitionSubArticles.EndUpdate();
        }

        /// <summary>The entry of the sub-article (the article it places, sorted by its id), checked when it is drawn.</summary>
        private unsafe HN_TreeNode FillDefinitionSubArticleInTree(H_SubPieceArticle* subArticle, HN_TreeNode parent)
        {
            // A sub-article whose data has no code gets an empty name.
            HN_EditedObject item = new HN_EditedObject(global::Module1.Ipa_Value<string>(subArticle->pData, "code") ?? "", "", VELRANEX_pt_type.VELRANEX_ARTICLE_PIECE, m_pManager);
            // The sort id is the sub-article's id, which UpdateSubarticleSelection uses to find it
            // again and which the hidden list stores.
            item.SortId = global::Module1.SubPieceArticle_IpaId(subArticle);
            HN_TreeNode node = new HN_TreeNode(item);
            // An entry is checked unless its id is in the hidden list, so hiding survives a
            // rebuild of the tree.
            node.Checked = !m_HiddenSubArticleDrawingIDs.Contains(item.SortId);
            (parent == null ? treeViewDefinitionSubArticles.Nodes : parent.Nodes).Add(node);
            return node;
        }

        /// <summary>The data of the sub-article about to be added: the article it places.</summary>
        private unsafe void InitSubArticleData(string code)
        {
            // Allocated with the kernel's allocator on the first call only; later calls only
            // overwrite its code.
            if (m_pCurrSubArticleData == null)
            {
                m_pCurrSubArticleData = (H_SubPieceArticleData*)global::Module1.@new((ulong)sizeof(H_SubPieceArticleData));
            }
            global::Module1.Ipa_SetValue(m_pCurrSubArticleData, "code", code);
        }

        /// <summary>The sub-article of the selected entry becomes the current one; its entry shows in the property grid.</summary>
        private unsafe void UpdateSubarticleSelection()
        {
            HN_TreeNode node = treeViewDefinitionSubArticles.SelectedNode as HN_TreeNode;
            H_PieceArticle* article = (H_PieceArticle*)PPieceArticle;
            // With no selection, no article or no container there is no current sub-article;
            // otherwise it is looked up in the container by the entry's sort id, taken as a short.
            m_pCurrSubArticle = node == null || article == null || article->subContainer == null ? null : (H_SubPieceArticle*)HN_Manager.container_provider.H_SubPieceArticleContainer_GetById(article->subContainer, (short)node.ItemData.SortId);
            // The property grid shows the entry's edited object only when the lookup found a
            // sub-article.
            propertyGridSubarticle.SelectedObject = m_pCurrSubArticle == null ? null : node.ItemData;
        }

        private static void InsertHiddenDrawingIdToTheList(int id, List<int> ids)
        {
            // An id is added only once, so hiding an entry that is already hidden changes nothing.
            if (!ids.Contains(id))
            {
                ids.Add(id);
            }
        }

        private static void RemoveHiddenDrawingIdFromTheList(int id, List<int> ids)
        {
            // Removing an id that is not in the list does nothing.
            ids.Remove(id);
        }

        #endregion

        #region The placement

        /// <summary>The length articles of the permanent data, to place the article on.</summary>
        private void FillLengthArticleTreeView()
        {
            Dlg_WU_IPA_ArticlePicker.FillArticles(treeViewLengthArticles, m_pManager, false);
        }

        /// <summary>The profile the preview places the article on (the opposite one with opposite).</summary>
        private void InitPlacementProfile(string code, bool opposite)
        {
            // Only the stored code changes; the drawing shows it on its next redraw.
            if (opposite)
            {
                m_PlacementOppositeProfileCode = code;
            }
            else
            {
                m_PlacementProfileCode = code;
            }
        }

        /// <summary>The kernel draws the article on its profile, rotated, and on the opposite profile when that is shown.</summary>
        private unsafe void InitPlacementProfileDrawing3D()
        {
            if (m_pPlacementDrawing == null)
            {
                // Created once and kept for later redraws.
                m_pPlacementDrawing = HN_Manager.drawing3Ds_provider.H_Drawing3Ds_Create();
                m_PlacementProfileDrawing3D.SetDrawing(m_pPlacementDrawing);
            }
            // The side is the list index plus one, so index 2 draws side 3; the opposite profile
            // is passed only while it is shown, otherwise null.
            global::Module1.Drawing3Ds_DrawPlacement(m_pPlacementDrawing, PPieceArticle, comboBoxPlacementSide.SelectedIndex + 1, m_PlacementProfileCode, m_PlacementArticleRotation, m_bPlacementShowOppositeLengthArticle ? m_PlacementOppositeProfileCode : null, m_PlacementOppositeArticleRotation);
            m_PlacementProfileDrawing3D.Invalidate();
        }

        /// <summary>The placement the controls show goes into the article: its side and its rotations on both profiles.</summary>
        private unsafe void SetArticleExpressionFromControls()
        {
            H_PieceArticleData* definition = Definition;
            // Stored 1-based like the sides, so list index 0 is side 1; the rotations come from
            // the fields, not from controls.
            global::Module1.Ipa_SetValue(definition, "placementSide", comboBoxPlacementSide.SelectedIndex + 1);
            global::Module1.Ipa_SetValue(definition, "placementRotation", m_PlacementArticleRotation);
            global::Module1.Ipa_SetValue(definition, "placementOppositeRotation", m_PlacementOppositeArticleRotation);
        }

        /// <summary>The controls show the article's placement; withRotations takes its rotations back too.</summary>
        private unsafe void SetPlacementControlsFromArticleExpression(bool withRotations)
        {
            H_PieceArticleData* definition = Definition;
            int side = global::Module1.Ipa_Value<int>(definition, "placementSide");
            // A side outside 1 to the list's count, such as 0 or 7 with six entries, selects the
            // first entry; side 3 selects index 2.
            comboBoxPlacementSide.SelectedIndex = side >= 1 && side <= comboBoxPlacementSide.Items.Count ? side - 1 : 0;
            // Without rotations, the ones being edited stay as they are.
            if (withRotations)
            {
                m_PlacementArticleRotation = global::Module1.Ipa_Value<double>(definition, "placementRotation");
                m_PlacementOppositeArticleRotation = global::Module1.Ipa_Value<double>(definition, "placementOppositeRotation");
            }
        }

        /// <summary>A side of the article in the list: its image and its number.</summary>
        private void ComboBoxSide_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            ComboBox box = (ComboBox)sender;
            // Index -1 comes when no item is to be drawn; then only the background and the focus
            // rectangle are painted.
            if (e.Index >= 0 && e.Index < box.Items.Count)
            {
                int left = e.Bounds.Left;
                // An item without an image is drawn as text only, at the left edge.
                if (e.Index < imageList1.Images.Count)
                {
                    e.Graphics.DrawImage(imageList1.Images[e.Index], left, e.Bounds.Top);
                    // The text moves past the image plus 2 pixels, which is 18 with the 16-pixel
                    // images.
                    left += imageList1.ImageSize.Width + 2;
                }
                TextRenderer.DrawText(e.Graphics, Convert.ToString(box.Items[e.Index]), e.Font, new Point(left, e.Bounds.Top), e.ForeColor);
            }
            e.DrawFocusRectangle();
        }

        #endregion
    }
}
