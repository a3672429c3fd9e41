using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// The editor of a piece article (or a template), embedded in the main window or in a window
    /// of its own: its main data, technical texts per language, prices per palette and packaging
    /// unit, times, materials, image and the DXF drawings of its views. The data live in the
    /// tables of its data set; the kernel's article fills them and takes them back.
    /// </summary>
    public partial class Dlg_WU_PieceArticleTabsCtrl
    {
        private readonly HN_PieceArticleRoot m_pPieceArticle;
        private readonly HN_Manager m_pManager;
        private readonly unsafe H_SpecificArticlePiece* m_pSpecificArticle;
        private System.ComponentModel.IContainer components;
        // Laid out by the designer's second part only.
        private ContextMenuStrip TSMDefSurfFinish = new ContextMenuStrip();
        private ContextMenuStrip TSML3 = new ContextMenuStrip();
        private ContextMenuStrip helpContextMenu = new ContextMenuStrip();
        private TableLayoutPanel tLPmain = new TableLayoutPanel();
        private BindingSource ssHelp = new BindingSource();
        private Panel m_psplitContainer;
        private bool m_bNoEventOnList;
        private bool m_bInit;

        /// <summary>The editor the permission editor of 021 would make has no article; the program passes its article.</summary>
        public unsafe Dlg_WU_PieceArticleTabsCtrl(HN_PieceArticleRoot pieceArticle, HN_Manager manager, long specificArticle)
            : this(pieceArticle, manager, (H_SpecificArticlePiece*)specificArticle)
        {
        }

        public unsafe Dlg_WU_PieceArticleTabsCtrl(HN_PieceArticleRoot pieceArticle, HN_Manager manager, H_SpecificArticlePiece* specificArticle)
        {
            m_pPieceArticle = pieceArticle;
            m_pManager = manager;
            m_pSpecificArticle = specificArticle;
            InitializeComponent();
            // The times and materials of the article follow its main row.
            bindingSource1.DataSource = dataSet1;
            bindingSource1.DataMember = MainDtTable.TableName;
            bindingSourceTimeTable.DataSource = bindingSource1;
            bindingSourceMaterialTable.DataSource = bindingSource1;
        }

        /// <summary>True once the user changed the article in the editor.</summary>
        public bool Modified { get; private set; }

        /// <summary>The editor in a window of its own keeps the size the window gives it.</summary>
        public bool NoOverrideSplitContainerSize { get; set; }

        public int CurrentTabIndex
        {
            get { return tabControl2.SelectedIndex; }
            set { tabControl2.SelectedIndex = Math.Max(0, Math.Min(value, tabControl2.TabCount - 1)); }
        }

        private DataRow MainRow => MainDtTable.Rows.Count == 0 ? null : MainDtTable.Rows[0];

        private string ArticleId => MainRow == null ? m_pPieceArticle.Code : Convert.ToString(MainRow["artID"]);

        #region IDlg_WU_ManagedAncestorEdit

        /// <summary>The article's tables from the kernel, and the controls that are not bound to them.</summary>
        public virtual unsafe void InitControlsFromObject()
        {
            m_bInit = true;
            HP_PieceArticleRoot* article = m_pPieceArticle.PPieceArticle;
            foreach (DataTable table in new[] { MainDtTable, priceTable, timeTable, materialTable, TechnicalTable })
            {
                table.Rows.Clear();
                foreach (object[] row in global::Module1.PieceArticle_Rows(article, table.TableName))
                {
                    table.Rows.Add(row);
                }
            }
            if (MainRow == null)
            {
                DataRow row = MainDtTable.NewRow();
                row["artID"] = m_pPieceArticle.Code;
                row["description"] = m_pPieceArticle.Description;
                MainDtTable.Rows.Add(row);
            }
            TXT_ArticleNumber.Text = ArticleId;
            TXT_Description.Text = Convert.ToString(MainRow["description"]);
            TXT_OrderNumber.Text = Convert.ToString(MainRow["orderNr"]);
            TXT_SeriesCode.Text = Convert.ToString(MainRow["SeriesCode"]);
            TXT_SupplierCode.Text = Convert.ToString(MainRow["supplier"]);
            LBL_SupllierDescription.Text = Convert.ToString(MainRow["supplierName"]);
            TXT_Weight.Text = Convert.ToString(MainRow["TotalWeight"]);
            CKB_IsTemplate.Checked = MainRow["isTemplate"] is bool isTemplate && isTemplate;
            DRW_SmalPicture.Image = ImageOf(MainRow["image"]);
            SelectTechnicalLanguage(0);
            ShowDxfViews();
            m_bInit = false;
            Modified = false;
        }

        /// <summary>The controls into the main row, and all tables back to the kernel's article.</summary>
        public virtual unsafe void SaveControlsToObjects()
        {
            DataRow row = MainRow;
            row["description"] = TXT_Description.Text;
            row["orderNr"] = TXT_OrderNumber.Text;
            row["SeriesCode"] = TXT_SeriesCode.Text;
            row["supplier"] = TXT_SupplierCode.Text;
            row["supplierName"] = LBL_SupllierDescription.Text;
            row["TotalWeight"] = TXT_Weight.GetNumericValue();
            row["isTemplate"] = CKB_IsTemplate.Checked;
            bindingSourceTechnicalData.EndEdit();
            m_pPieceArticle.Description = TXT_Description.Text;
            HP_PieceArticleRoot* article = m_pPieceArticle.PPieceArticle;
            foreach (DataTable table in new[] { MainDtTable, priceTable, timeTable, materialTable, TechnicalTable })
            {
                System.Collections.Generic.List<object[]> rows = new System.Collections.Generic.List<object[]>();
                foreach (DataRow tableRow in table.Rows)
                {
                    rows.Add(tableRow.ItemArray);
                }
                global::Module1.PieceArticle_SetRows(article, table.TableName, rows);
            }
        }

        /// <summary>An article needs its number and its description.</summary>
        public virtual bool CheckValidityOfDialogInputData()
        {
            bool valid = TXT_ArticleNumber.Text.Trim().Length != 0 && TXT_Description.Text.Trim().Length != 0;
            if (!valid)
            {
                HN_Translation translation = new HN_Translation("WU_PIECEAR");
                MessageBox.Show(this, translation.TransStatic(100, "__The article needs a number and a description."), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                translation.Dispose();
            }
            return valid;
        }

        /// <summary>Editing is allowed or not; the article number, the key of the kernel's article, stays read only.</summary>
        public void EnabledDisabledControls(bool aEnabled)
        {
            foreach (Control control in Controls)
            {
                control.Enabled = aEnabled;
            }
            TXT_ArticleNumber.ReadOnly = true;
        }

        public virtual void InsertFormInPanel()
        {
            Panel panel = m_pManager.PanelEditListContainer;
            if (panel != m_psplitContainer && m_psplitContainer != null)
            {
                m_psplitContainer.Controls.Clear();
            }
            m_psplitContainer = panel;
            if (m_psplitContainer != null)
            {
                m_psplitContainer.Controls.Clear();
                m_psplitContainer.Controls.Add(this);
                Dock = DockStyle.Fill;
            }
        }

        // The piece article editor is not a list: the list members give fixed empty answers.
        public virtual bool FindRecord(string aCode, bool bStartBeging, bool bCompleteCode, bool bSearchByCode)
        {
            return false;
        }

        public virtual void RebuildList(HN_List pCurrentList)
        {
        }

        public virtual void RefreshList(HN_EditedObject selectedObject)
        {
        }

        public virtual void InsertObject(HN_EditedObject currentObject)
        {
        }

        public virtual void DeleteRow(HN_EditedObject selectedObject)
        {
        }

        public virtual int SelectedRowCount()
        {
            return 0;
        }

        public virtual DataGridViewSelectedRowCollection SelectedRow()
        {
            return null;
        }

        public virtual DataGridView GetListView()
        {
            return null;
        }

        public virtual bool IsList => false;

        public virtual bool NoEventOnList
        {
            get { return m_bNoEventOnList; }
            set { m_bNoEventOnList = value; }
        }

        #endregion

        #region Changes

        private void PieceArticleChanged(object sender, EventArgs e)
        {
            if (!m_bInit)
            {
                Modified = true;
            }
        }

        private void Dlg_WU_PieceArticleTabsCtrl_Resize(object sender, EventArgs e)
        {
            if (!NoOverrideSplitContainerSize && m_psplitContainer != null && Parent == m_psplitContainer)
            {
                Size = m_psplitContainer.Size;
            }
        }

        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_pManager != null && !m_bInit)
            {
                m_pManager.CurrentTabIndexPieceArticleDialog = tabControl2.SelectedIndex;
            }
        }

        private void CBX_SubArticleType_SelectedIndexChanged(object sender, EventArgs e)
        {
            PieceArticleChanged(sender, e);
        }

        private void comboBoxCalcVar_SelectedIndexChanged(object sender, EventArgs e)
        {
            PieceArticleChanged(sender, e);
        }

        private void comboBoxCurrency_SelectedIndexChanged(object sender, EventArgs e)
        {
            PieceArticleChanged(sender, e);
        }

        private void comboBoxSupplierCode1_SelectedIndexChanged(object sender, EventArgs e)
        {
            PieceArticleChanged(sender, e);
        }

        private void textBoxSupplierCode2_Changed(object sender, EventArgs e)
        {
            PieceArticleChanged(sender, e);
        }

        /// <summary>The calculation variable of the article is its prefix and suffix.</summary>
        private void TXT_CalculationVariableSufix_TextChanged(object sender, EventArgs e)
        {
            if (MainRow != null && !m_bInit)
            {
                MainRow["calcvar"] = TXT_CalculationVariablePrefix.Text + TXT_CalculationVariableSufix.Text;
                Modified = true;
            }
        }

        private void GBX_SurfaceFinish_Enter(object sender, EventArgs e)
        {
        }

        private void dataGridViewTime_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            PieceArticleChanged(sender, e);
        }

        private void dataGridViewPrice_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            PieceArticleChanged(sender, e);
        }

        /// <summary>The weight of the article is the sum of its materials' weights.</summary>
        private void dataGridViewMaterial_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            double weight = 0;
            foreach (DataRow row in materialTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted && double.TryParse(Convert.ToString(row["weight"]), out double material))
                {
                    weight += material;
                }
            }
            TXT_Weight.Text = weight.ToString();
            PieceArticleChanged(sender, e);
        }

        /// <summary>Numbers only, in every column but the first of the time, material and price grids.</summary>
        private void CheckNumericCell(object sender, DataGridViewCellValidatingEventArgs e)
        {
            string text = Convert.ToString(e.FormattedValue);
            if (e.ColumnIndex > 0 && text.Length != 0 && !double.TryParse(text, out _) && ((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewTextBoxColumn)
            {
                e.Cancel = true;
            }
        }

        private void dataGridViewX1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            CheckNumericCell(sender, e);
        }

        private void dataGridViewX2_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            CheckNumericCell(sender, e);
        }

        private void dataGridViewX3_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            CheckNumericCell(sender, e);
        }

        // A value the grids cannot show (a palette or material no longer listed) is left empty.
        private void dataGridViewX1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        private void dataGridViewX2_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        private void dataGridViewX3_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        private void DGV_PalettePricesList_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            PieceArticleChanged(sender, e);
        }

        /// <summary>A right click selects the row the price menu acts on.</summary>
        private void DGV_PalettePricesList_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = DGV_PalettePricesList.HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Right && hit.RowIndex >= 0)
            {
                DGV_PalettePricesList.CurrentCell = DGV_PalettePricesList.Rows[hit.RowIndex].Cells[Math.Max(hit.ColumnIndex, 0)];
            }
        }

        #endregion

        #region Rows of the price, time and material tables

        /// <summary>A new row of the table for this article, at the end or before the row at the index.</summary>
        private void AddRow(DataTable table, int index)
        {
            DataRow row = table.NewRow();
            row["artID"] = ArticleId;
            if (index < 0 || index >= table.Rows.Count)
            {
                table.Rows.Add(row);
            }
            else
            {
                table.Rows.InsertAt(row, index);
            }
            Modified = true;
        }

        private static int CurrentIndex(BindingSource source)
        {
            return source.Current is DataRowView view ? view.Row.Table.Rows.IndexOf(view.Row) : -1;
        }

        private void RemoveCurrent(BindingSource source)
        {
            if (source.Current != null)
            {
                source.RemoveCurrent();
                Modified = true;
            }
        }

        /// <summary>A copy of the current row, after it.</summary>
        private void CopyCurrent(BindingSource source, DataTable table)
        {
            if (source.Current is DataRowView view)
            {
                DataRow copy = table.NewRow();
                copy.ItemArray = (object[])view.Row.ItemArray.Clone();
                table.Rows.InsertAt(copy, table.Rows.IndexOf(view.Row) + 1);
                Modified = true;
            }
        }

        private void toolStripPricePaletteAppend_Click(object sender, EventArgs e)
        {
            AddRow(priceTable, -1);
        }

        private void toolStripPricePaletteDelete_Click(object sender, EventArgs e)
        {
            RemoveCurrent(bindingSourcePriceTable);
        }

        private void toolStripPricePaletteRepeat_Click(object sender, EventArgs e)
        {
            CopyCurrent(bindingSourcePriceTable, priceTable);
        }

        /// <summary>A packaging unit is a price column ("1", "2", ...), one quantity per palette row.</summary>
        private void toolStripPricePackageUnitAppend_Click(object sender, EventArgs e)
        {
            int unit = 1;
            while (priceTable.Columns.Contains(unit.ToString()))
            {
                unit++;
            }
            priceTable.Columns.Add(unit.ToString());
            Modified = true;
        }

        private void toolStripPricePackageUnitDelete_Click(object sender, EventArgs e)
        {
            int unit = 1;
            while (priceTable.Columns.Contains((unit + 1).ToString()))
            {
                unit++;
            }
            // The first packaging unit stays.
            if (unit > 1)
            {
                priceTable.Columns.Remove(unit.ToString());
                Modified = true;
            }
        }

        private void toolStripPricePackageUnitEdit_Click(object sender, EventArgs e)
        {
            DGV_PalettePricesList.BeginEdit(true);
        }

        private void toolStripTimeAppend_Click(object sender, EventArgs e)
        {
            AddRow(timeTable, -1);
        }

        private void toolStripTimeInsert_Click(object sender, EventArgs e)
        {
            AddRow(timeTable, CurrentIndex(bindingSourceTimeTable));
        }

        private void toolStripTimeDelete_Click(object sender, EventArgs e)
        {
            RemoveCurrent(bindingSourceTimeTable);
        }

        private void toolStripTimeCopy_Click(object sender, EventArgs e)
        {
            CopyCurrent(bindingSourceTimeTable, timeTable);
        }

        private void toolStripMaterialAppend_Click(object sender, EventArgs e)
        {
            AddRow(materialTable, -1);
        }

        private void toolStripMaterialInsert_Click(object sender, EventArgs e)
        {
            AddRow(materialTable, CurrentIndex(bindingSourceMaterialTable));
        }

        private void toolStripMaterialDelete_Click(object sender, EventArgs e)
        {
            RemoveCurrent(bindingSourceMaterialTable);
            dataGridViewMaterial_CellValueChanged(sender, null);
        }

        #endregion

        #region Technical texts

        /// <summary>The technical text in the language of the index (one row per language), made when missing.</summary>
        private void SelectTechnicalLanguage(int language)
        {
            bindingSourceTechnicalData.EndEdit();
            int index = TechnicalLanguageIndex(language);
            if (index < 0)
            {
                DataRow row = TechnicalTable.NewRow();
                row["artID"] = ArticleId;
                row["language"] = language;
                TechnicalTable.Rows.Add(row);
                index = TechnicalLanguageIndex(language);
            }
            bindingSourceTechnicalData.Position = index;
        }

        private int TechnicalLanguageIndex(int language)
        {
            for (int i = 0; i < bindingSourceTechnicalData.Count; i++)
            {
                if (bindingSourceTechnicalData.List[i] is DataRowView view && Convert.ToString(view["language"]) == language.ToString())
                {
                    return i;
                }
            }
            return -1;
        }

        private void TechnicalDataRelationBindingSource_PositionChanged(object sender, EventArgs e)
        {
            int position = bindingSourceTechnicalData.Position;
            if (position >= 0 && position < bindingSourceTechnicalData.Count && bindingSourceTechnicalData.List[position] is DataRowView view)
            {
                TXT_TechnicalData.Text = Convert.ToString(view["language"]);
            }
        }

        private void RT_Technical_Leave(object sender, EventArgs e)
        {
            if (!m_bInit && RT_Technical.Focused)
            {
                Modified = true;
            }
        }

        private void SetTechnicalFontStyle(FontStyle style)
        {
            Font font = RT_Technical.SelectionFont ?? RT_Technical.Font;
            RT_Technical.SelectionFont = new Font(font, font.Style ^ style);
            Modified = true;
        }

        private void SetTechnicalFont(string family, float size)
        {
            Font font = RT_Technical.SelectionFont ?? RT_Technical.Font;
            RT_Technical.SelectionFont = new Font(family ?? font.FontFamily.Name, size > 0 ? size : font.Size, font.Style);
            Modified = true;
        }

        private void toolStripTechBold_Click(object sender, EventArgs e) => SetTechnicalFontStyle(FontStyle.Bold);
        private void toolStripTechItalic_Click(object sender, EventArgs e) => SetTechnicalFontStyle(FontStyle.Italic);
        private void toolStripTechUnderlined_Click(object sender, EventArgs e) => SetTechnicalFontStyle(FontStyle.Underline);
        private void toolStripTechCrossline_Click(object sender, EventArgs e) => SetTechnicalFontStyle(FontStyle.Strikeout);
        // The standard fonts of the technical texts.
        private void toolStripTechFontStandart1_Click(object sender, EventArgs e) => SetTechnicalFont(FontFamily.GenericSansSerif.Name, 0);
        private void toolStripTechFontStandart2_Click(object sender, EventArgs e) => SetTechnicalFont(FontFamily.GenericSerif.Name, 0);
        private void toolStripTechFontStandart3_Click(object sender, EventArgs e) => SetTechnicalFont(FontFamily.GenericMonospace.Name, 0);
        private void toolStripTechFontStandart4_Click(object sender, EventArgs e) => SetTechnicalFont(RT_Technical.Font.FontFamily.Name, 0);
        // The heights the menu names: 9, 12, 16 and 20 points.
        private void toolStripTechHeight1_Click(object sender, EventArgs e) => SetTechnicalFont(null, 9);
        private void toolStripTechHeight2_Click(object sender, EventArgs e) => SetTechnicalFont(null, 12);
        private void toolStripTechHeight3_Click(object sender, EventArgs e) => SetTechnicalFont(null, 16);
        private void toolStripTechHeight4_Click(object sender, EventArgs e) => SetTechnicalFont(null, 20);
        private void toolStripTechCut_Click(object sender, EventArgs e) => RT_Technical.Cut();
        private void toolStripCopy_Click(object sender, EventArgs e) => RT_Technical.Copy();
        private void toolStripPaste_Click(object sender, EventArgs e) => RT_Technical.Paste();
        private void toolStripTechUndo_Click(object sender, EventArgs e) => RT_Technical.Undo();
        private void toolStripTechRedo_Click(object sender, EventArgs e) => RT_Technical.Redo();
        private void toolStripTechSelectAll_Click(object sender, EventArgs e) => RT_Technical.SelectAll();
        private void toolStripTechClear_Click(object sender, EventArgs e) => RT_Technical.Clear();

        private void toolStripTechFont_Click(object sender, EventArgs e)
        {
            using (FontDialog dialog = new FontDialog { Font = RT_Technical.SelectionFont ?? RT_Technical.Font })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    RT_Technical.SelectionFont = dialog.Font;
                    Modified = true;
                }
            }
        }

        private void toolStripTechForColor_Click(object sender, EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog { Color = RT_Technical.SelectionColor })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    RT_Technical.SelectionColor = dialog.Color;
                    Modified = true;
                }
            }
        }

        private void toolStripTechSaveToFile_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "*.rtf|*.rtf" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    RT_Technical.SaveFile(dialog.FileName);
                }
            }
        }

        private void toolStripTechLoadFromFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "*.rtf|*.rtf|*.txt|*.txt" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    RT_Technical.LoadFile(dialog.FileName, dialog.FileName.EndsWith(".rtf", StringComparison.OrdinalIgnoreCase) ? RichTextBoxStreamType.RichText : RichTextBoxStreamType.PlainText);
                    Modified = true;
                }
            }
        }

        // The languages of the technical texts, as the menu lists them.
        private void toolStripTechLanguage0_Click(object sender, EventArgs e) => SelectTechnicalLanguage(0);
        private void toolStripTechLanguage1_Click(object sender, EventArgs e) => SelectTechnicalLanguage(1);
        private void toolStripTechLanguage2_Click(object sender, EventArgs e) => SelectTechnicalLanguage(2);
        private void toolStripTechLanguage3_Click(object sender, EventArgs e) => SelectTechnicalLanguage(3);
        private void toolStripTechLanguage4_Click(object sender, EventArgs e) => SelectTechnicalLanguage(4);
        private void toolStripTechLanguage5_Click(object sender, EventArgs e) => SelectTechnicalLanguage(5);
        private void toolStripTechLanguage6_Click(object sender, EventArgs e) => SelectTechnicalLanguage(6);
        private void toolStripTechLanguage7_Click(object sender, EventArgs e) => SelectTechnicalLanguage(7);
        private void toolStripTechLanguage8_Click(object sender, EventArgs e) => SelectTechnicalLanguage(8);
        private void toolStripTechLanguage9_Click(object sender, EventArgs e) => SelectTechnicalLanguage(9);
        private void toolStripTechLanguage10_Click(object sender, EventArgs e) => SelectTechnicalLanguage(10);
        private void toolStripTechLanguage11_Click(object sender, EventArgs e) => SelectTechnicalLanguage(11);
        private void toolStripTechLanguage12_Click(object sender, EventArgs e) => SelectTechnicalLanguage(12);
        private void toolStripTechLanguage13_Click(object sender, EventArgs e) => SelectTechnicalLanguage(13);
        private void toolStripTechLanguage14_Click(object sender, EventArgs e) => SelectTechnicalLanguage(14);
        private void toolStripTechLanguage15_Click(object sender, EventArgs e) => SelectTechnicalLanguage(15);
        private void toolStripTechLanguage16_Click(object sender, EventArgs e) => SelectTechnicalLanguage(16);
        private void toolStripTechLanguage17_Click(object sender, EventArgs e) => SelectTechnicalLanguage(17);
        private void toolStripTechLanguage18_Click(object sender, EventArgs e) => SelectTechnicalLanguage(18);
        private void toolStripTechLanguage19_Click(object sender, EventArgs e) => SelectTechnicalLanguage(19);
        private void toolStripTechLanguage20_Click(object sender, EventArgs e) => SelectTechnicalLanguage(20);
        private void toolStripTechLanguage21_Click(object sender, EventArgs e) => SelectTechnicalLanguage(21);
        private void toolStripTechLanguage22_Click(object sender, EventArgs e) => SelectTechnicalLanguage(22);
        private void toolStripTechLanguage23_Click(object sender, EventArgs e) => SelectTechnicalLanguage(23);
        private void toolStripTechLanguage24_Click(object sender, EventArgs e) => SelectTechnicalLanguage(24);
        private void toolStripTechLanguage26_Click(object sender, EventArgs e) => SelectTechnicalLanguage(26);

        /// <summary>The flag button shows the technical text of the next language.</summary>
        private void btnCountryFlag_Click(object sender, EventArgs e)
        {
            int position = bindingSourceTechnicalData.Position;
            int language = position >= 0 && position < bindingSourceTechnicalData.Count && bindingSourceTechnicalData.List[position] is DataRowView view && int.TryParse(Convert.ToString(view["language"]), out int current) ? current + 1 : 0;
            SelectTechnicalLanguage(language > 26 ? 0 : language);
        }

        #endregion

        #region Description, supplier, surface finish, image

        /// <summary>The description is edited in its box.</summary>
        private void btnEditDescription_Click(object sender, EventArgs e)
        {
            TXT_Description.ReadOnly = false;
            TXT_Description.Focus();
        }

        /// <summary>Who changed the article when.</summary>
        private unsafe void btnHistory_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, string.Join(Environment.NewLine, global::Module1.PieceArticle_History(m_pPieceArticle.PPieceArticle)), btnHistory.Text);
        }

        private void buttonSelectSupplier_Click(object sender, EventArgs e)
        {
            string code = HN_CodePicker.Pick(this, LBL_SupllierDescription.Text, global::Module1.Supplier_Codes());
            if (code != null)
            {
                TXT_SupplierCode.Text = code;
                LBL_SupllierDescription.Text = code;
            }
        }

        private void buttonEditSupplier_Click(object sender, EventArgs e)
        {
            TXT_SupplierCode.ReadOnly = false;
            TXT_SupplierCode.Focus();
        }

        private void buttonSelectSurfaceFinish_Click(object sender, EventArgs e)
        {
            string code = HN_CodePicker.Pick(this, TXT_SurfaceDescription.Text, global::Module1.PermanentData_Codes((int)VELRANEX_pt_type.VELRANEX_pt_surface_finish));
            if (code != null)
            {
                TXT_SurfaceFinishIDCode.Text = code;
                Modified = true;
            }
        }

        /// <summary>The order codes the supplier uses for the surface finishes.</summary>
        private unsafe void BTN_SurfaceFinishMatchingTable_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, string.Join(Environment.NewLine, global::Module1.PieceArticle_SurfaceFinishOrderCodes(m_pPieceArticle.PPieceArticle)), TXT_SurfaceFinishOrderCode.Text);
        }

        /// <summary>The article's data from the supplier's catalogue (its PLM).</summary>
        private void BTN_ComAluInfo_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, TXT_SupplierCode.Text + " " + TXT_SeriesCode.Text, BTN_ComAluInfo.Text);
        }

        private void buttonTemplateTypeTree_Click(object sender, EventArgs e)
        {
            CBX_TemplateType.DroppedDown = true;
        }

        private static Image ImageOf(object value)
        {
            return value is byte[] bytes && bytes.Length != 0 ? Image.FromStream(new MemoryStream(bytes)) : null;
        }

        private void btnLoadImage_Click(object sender, EventArgs e)
        {
            openFileDialog.Filter = "*.png;*.jpg;*.bmp|*.png;*.jpg;*.bmp";
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                byte[] bytes = File.ReadAllBytes(openFileDialog.FileName);
                MainRow["image"] = bytes;
                DRW_SmalPicture.Image = ImageOf(bytes);
                Modified = true;
            }
        }

        private void btnRemoveImage_Click(object sender, EventArgs e)
        {
            MainRow["image"] = DBNull.Value;
            DRW_SmalPicture.Image = null;
            Modified = true;
        }

        private void btnOpenImagePreview_Click(object sender, EventArgs e)
        {
            if (DRW_SmalPicture.Image == null)
            {
                return;
            }
            using (Form preview = new Form { Text = TXT_Description.Text, ClientSize = DRW_SmalPicture.Image.Size, StartPosition = FormStartPosition.CenterParent })
            {
                preview.Controls.Add(new PictureBox { Dock = DockStyle.Fill, Image = DRW_SmalPicture.Image, SizeMode = PictureBoxSizeMode.Zoom });
                preview.ShowDialog(this);
            }
        }

        private void DRW_SmalPicture_DoubleClick(object sender, EventArgs e)
        {
            btnOpenImagePreview_Click(sender, e);
        }

        #endregion

        #region DXF views

        /// <summary>The views that have their DXF file.</summary>
        private unsafe void ShowDxfViews()
        {
            CBX_Dxf.Items.Clear();
            HP_PieceArticleRoot* article = m_pPieceArticle.PPieceArticle;
            for (int view = 0; view < 6; view++)
            {
                if (article != null && VelranexPiecePathView.GetVelranexFileStateOfView(article->pmkVelranexPiecePathData, view))
                {
                    CBX_Dxf.Items.Add(CBX_DxfViewSelection.Items.Count > view ? CBX_DxfViewSelection.Items[view] : view);
                }
            }
        }

        private void SelectView(int view)
        {
            if (view < CBX_DxfViewSelection.Items.Count)
            {
                CBX_DxfViewSelection.SelectedIndex = view;
            }
        }

        private void toolStripLookupFront_Click(object sender, EventArgs e) => SelectView(0);
        private void toolStripLookupBack_Click(object sender, EventArgs e) => SelectView(1);
        private void toolStripLookupRight_Click(object sender, EventArgs e) => SelectView(2);
        private void toolStripLookupLeft_Click(object sender, EventArgs e) => SelectView(3);
        private void toolStripLookupTop_Click(object sender, EventArgs e) => SelectView(4);
        private void toolStripLookupBottom_Click(object sender, EventArgs e) => SelectView(5);

        private void comboBoxDxfViewSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonRemoveCurrentView.Enabled = CBX_DxfViewSelection.SelectedIndex >= 0;
        }

        /// <summary>The DXF files of the views, imported in the import dialog.</summary>
        private unsafe void buttonEditLoadDxf_Click(object sender, EventArgs e)
        {
            using (Dlg_WF_PieceArticleDXFImport import = new Dlg_WF_PieceArticleDXFImport(m_pPieceArticle.PPieceArticle))
            {
                if (import.ShowDialog(this) == DialogResult.OK)
                {
                    ShowDxfViews();
                    Modified = true;
                }
            }
        }

        private unsafe void buttonRemoveCurrentView_Click(object sender, EventArgs e)
        {
            if (CBX_DxfViewSelection.SelectedIndex >= 0)
            {
                global::Module1.PieceArticle_RemoveDxfView(m_pPieceArticle.PPieceArticle, CBX_DxfViewSelection.SelectedIndex);
                ShowDxfViews();
                Modified = true;
            }
        }

        /// <summary>Moves, rotates or mirrors the drawing of the view chosen.</summary>
        private unsafe void TransformView(string transformation, double first, double second)
        {
            if (CBX_DxfViewSelection.SelectedIndex >= 0)
            {
                global::Module1.PieceArticle_TransformDxfView(m_pPieceArticle.PPieceArticle, CBX_DxfViewSelection.SelectedIndex, transformation, first, second);
                Modified = true;
            }
        }

        private static double Number(TextBox box)
        {
            return double.TryParse(box.Text, out double value) ? value : 0;
        }

        private void velranexButtonTrans_Click(object sender, EventArgs e) => TransformView("Translate", Number(TXT_TranslationX), Number(TXT_TranslationY));
        private void velranexButtonRotate_Click(object sender, EventArgs e) => TransformView("Rotate", Number(TXT_RotateAxis), 0);
        private void velranexButtonMirrorX_Click(object sender, EventArgs e) => TransformView("MirrorX", 0, 0);
        private void velranexButtonMirrorY_Click(object sender, EventArgs e) => TransformView("MirrorY", 0, 0);

        #endregion
    }
}
