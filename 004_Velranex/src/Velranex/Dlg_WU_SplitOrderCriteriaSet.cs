/*
 * Edits one split-order criteria set reached through a native pointer, and shows it in a user
 * control placed on a tab page. The control has an editable description that is copied into the
 * tab's title, a checked list of article types, and two grids bound to in-memory tables: one for
 * article exclusions and one for suppliers. Each grid row keeps its HN_ListObject in a hidden
 * first column, and the remove handlers read it back from there. The constructor must call
 * Translate before any row insert, because Translate creates the icon images that the insert
 * helpers put into the rows.
 */
using Welnevan.FrameworkCore;
using ParametricBlocks;
using Presentation.Winforms.CustomControls;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace Velranex
{
	public partial class Dlg_WU_SplitOrderCriteriaSet : UserControl
	{
		/// <summary>
		/// Supplies the icon list and the permanent data that Translate uses to pick each row icon.
		/// </summary>
		private unsafe HN_Manager m_pManager;

		/// <summary>
		/// Native set that the add handlers pass on through Module1 and that
		/// GetSplitOrderCriteriaItemSet returns unchanged.
		/// </summary>
		private unsafe H_SplitOrderCriteriaItemSet* m_SplitOrderCriteriaItemSet;

		private TabPage m_rTabPage;

		/// <summary>
		/// Created by Translate as a clone; every row of the matching type refers to this one
		/// instance.
		/// </summary>
		private Image m_ImagePieceArticle;

		private Image m_ImageLengthArticle;

		private Image m_ImageGlassTable;

		private Image m_ImageSupplier;

		private DataGridViewTextBoxColumn DGV_ObjectArticleColumn;

		private DataGridViewImageColumn DGV_ImageArticleColumn;

		private DataGridViewTextBoxColumn DGV_ArticleColumn;

		private DataGridViewTextBoxColumn DGV_DescriptionArticleColumn;

		private DataGridViewTextBoxColumn DGV_ObjectSupplier;

		private DataGridViewImageColumn DGV_ImageSupplier;

		private DataGridViewTextBoxColumn DGV_SupplierColumn;

		private DataGridViewTextBoxColumn DGV_DescriptionSupplierColumn;

		private Label LBL_ArticleTypeSelection;

		private Label LBL_ArticleExclusion;

		private Label LBL_ToSupplier;

		private EditableLabel TXT_Description;

		private CheckedListBox CLB_ArticleType;

		private SplitContainer SP_ArticleSupplier;

		private DataSet dataSupplier;

		private DataTable TableSupplier;

		private SplitContainer SC_General;

		private DataSet dataArticle;

		private DataTable TableArticle;

		private Button BTN_AddLengthArticle;

		private Button BTN_AddPieceArticle;

		private Button BTN_AddGlassTable;

		private Button BTN_AddSupplier;

		private ToolTip toolTip1;

		private Button BTN_RemoveSupplier;

		private Button BTN_RemoveArticle;

		private DataColumn DS_ObjectArticleColumn;

		private DataColumn DS_ImageArticleColumn;

		private DataColumn DS_ArticleColumn;

		private DataColumn DS_DescriptionArticleColumn;

		private DataColumn DS_ObjectSupplier;

		private DataColumn DS_ImageSupplier;

		private DataColumn DS_SupplierColumn;

		private DataColumn DS_DescriptionSupplierColumn;

		private DataGridView DGV_Article;

		private DataGridView DGV_Supplier;

		private Panel panel3;

		private Panel panel1;

		private Panel panel2;

		private IContainer components;

		private void Translate()
		{
			// The numbers passed to the Trans calls are entry IDs. Each call also gets the current
			// text, which it can fall back on.
			HN_Translation cHN_Translation = new HN_Translation("WF_SPLITOR");
			cHN_Translation.InitEventOnTranslationControlsWU(Controls);
			DGV_ImageArticleColumn.HeaderText = cHN_Translation.TransImageColumn(DGV_ImageArticleColumn, 3, DGV_ImageArticleColumn.HeaderText);
			DGV_ArticleColumn.HeaderText = cHN_Translation.TransGridColumn(DGV_ArticleColumn, 4, DGV_ArticleColumn.HeaderText);
			DGV_DescriptionArticleColumn.HeaderText = cHN_Translation.TransGridColumn(DGV_DescriptionArticleColumn, 5, DGV_DescriptionArticleColumn.HeaderText);
			DGV_ImageSupplier.HeaderText = cHN_Translation.TransImageColumn(DGV_ImageSupplier, 3, DGV_ImageSupplier.HeaderText);
			DGV_SupplierColumn.HeaderText = cHN_Translation.TransGridColumn(DGV_SupplierColumn, 6, DGV_SupplierColumn.HeaderText);
			DGV_DescriptionSupplierColumn.HeaderText = cHN_Translation.TransGridColumn(DGV_DescriptionSupplierColumn, 5, DGV_DescriptionSupplierColumn.HeaderText);
			// m_rTabPage is already set when this runs, so the TextChanged handler also copies the
			// translated description into the tab title.
			TXT_Description.Text = cHN_Translation.TransTextBoxText(TXT_Description, 5, TXT_Description.Text);
			LBL_ArticleTypeSelection.Text = cHN_Translation.InitTranslateTransStatic(LBL_ArticleTypeSelection, 7, LBL_ArticleTypeSelection.Text);
			LBL_ArticleExclusion.Text = cHN_Translation.InitTranslateTransStatic(LBL_ArticleExclusion, 8, LBL_ArticleExclusion.Text);
			LBL_ToSupplier.Text = cHN_Translation.InitTranslateTransStatic(LBL_ToSupplier, 9, LBL_ToSupplier.Text);
			toolTip1.SetToolTip(BTN_AddLengthArticle, cHN_Translation.TransStatic(10, "__Add length article"));
			toolTip1.SetToolTip(BTN_AddPieceArticle, cHN_Translation.TransStatic(11, "__Add piece article"));
			toolTip1.SetToolTip(BTN_AddGlassTable, cHN_Translation.TransStatic(12, "__Add glass table"));
			toolTip1.SetToolTip(BTN_AddSupplier, cHN_Translation.TransStatic(13, "__Add supplier"));
			toolTip1.SetToolTip(BTN_RemoveArticle, cHN_Translation.TransStatic(14, "__Remove current article"));
			toolTip1.SetToolTip(BTN_RemoveSupplier, cHN_Translation.TransStatic(15, "__Remove current supplier"));
			// Cloning gives this control its own images, separate from the manager's shared icon
			// list.
			m_ImagePieceArticle = (Image)m_pManager.PermanentDataIconList[m_pManager.PermanentData.IconByID(VELRANEX_pt_type.VELRANEX_ARTICLE_PIECE)].Clone();
			m_ImageLengthArticle = (Image)m_pManager.PermanentDataIconList[m_pManager.PermanentData.IconByID(VELRANEX_pt_type.VELRANEX_ARTICLE_LENGTH)].Clone();
			m_ImageGlassTable = (Image)m_pManager.PermanentDataIconList[m_pManager.PermanentData.IconByID(VELRANEX_pt_type.VELRANEX_SUPPLIER_GLASS)].Clone();
			m_ImageSupplier = (Image)m_pManager.PermanentDataIconList[m_pManager.PermanentData.IconByID(VELRANEX_pt_type.VELRANEX_SUPPLIER_COMPANY)].Clone();
			if (cHN_Translation != null)
			{
				cHN_Translation.Dispose();
			}
		}

		/// <summary>
		/// Fills the four columns of the article table. A type outside the three cases leaves the
		/// image cell empty. For example, a VELRANEX_SUPPLIER_COMPANY object gets a row with no
		/// icon.
		/// </summary>
		private void InsertObjectArticle(DataTable rTable, HN_ListObject rListObject)
		{
			DataRow dataRow = rTable.NewRow();
			switch (rListObject.Type)
			{
			case VELRANEX_pt_type.VELRANEX_ARTICLE_LENGTH:
				dataRow["DS_ImageArticleColumn"] = m_ImageLengthArticle;
				break;
			case VELRANEX_pt_type.VELRANEX_ARTICLE_PIECE:
				dataRow["DS_ImageArticleColumn"] = m_ImagePieceArticle;
				break;
			case VELRANEX_pt_type.VELRANEX_SUPPLIER_GLASS:
				dataRow["DS_ImageArticleColumn"] = m_ImageGlassTable;
				break;
			}
			// The column names here must match the DataColumn names and the grid's
			// DataPropertyName values set in InitializeComponent.
			dataRow["DS_ObjectArticleColumn"] = rListObject;
			dataRow["DS_ArticleColumn"] = rListObject.Code;
			dataRow["DS_DescriptionArticleColumn"] = rListObject.Description;
			rTable.Rows.Add(dataRow);
		}

		/// <summary>
		/// Every supplier row gets the company icon, whatever the object's Type is.
		/// </summary>
		private void InsertObjectSupplier(DataTable rTable, HN_ListObject rListObject)
		{
			DataRow dataRow = rTable.NewRow();
			dataRow["DS_ImageSupplier"] = m_ImageSupplier;
			dataRow["DS_ObjectSupplier"] = rListObject;
			dataRow["DS_SupplierColumn"] = rListObject.Code;
			dataRow["DS_DescriptionSupplierColumn"] = rListObject.Description;
			rTable.Rows.Add(dataRow);
		}

		/// <summary>
		/// Each data set holds a single table, so Tables[0] is the table the grid shows. If the
		/// table is empty, nothing is selected. Otherwise row 0 is selected and the grid scrolls
		/// back to the top.
		/// </summary>
		private void CheckFirstRow(DataSet aDataSet, DataGridView aGrid)
		{
			if (aDataSet.Tables[0].DefaultView.Count > 0)
			{
				aGrid.Rows[0].Selected = true;
				aGrid.FirstDisplayedScrollingRowIndex = 0;
			}
		}

		private void BTN_RemoveSupplier_Click(object sender, EventArgs e)
		{
			// MultiSelect is off, so this count is either 0 or 1. With nothing selected the click
			// does nothing.
			if (DGV_Supplier.SelectedRows.Count == 1)
			{
				// Cell 0 is the hidden object column, because it is added first in the grid's
				// column range.
				HN_ListObject rDelObj = (HN_ListObject)DGV_Supplier.CurrentRow.Cells[0].Value;
				DeleteCurrentRow(TableSupplier, rDelObj, "DS_ObjectSupplier");
				// Moves the selection back to the first remaining row after the deletion.
				CheckFirstRow(dataSupplier, DGV_Supplier);
			}
		}

		private unsafe void BTN_AddSupplier_Click(object sender, EventArgs e)
		{
			// Suppliers use the mjl result, while the three article buttons use mjk.
			AddNewData(VELRANEX_pt_type.VELRANEX_SUPPLIER_COMPANY, global::Module1.mjl(m_SplitOrderCriteriaItemSet));
		}

		private void BTN_RemoveArticle_Click(object sender, EventArgs e)
		{
			if (DGV_Article.SelectedRows.Count == 1)
			{
				HN_ListObject rDelObj = (HN_ListObject)DGV_Article.CurrentRow.Cells[0].Value;
				DeleteCurrentRow(TableArticle, rDelObj, "DS_ObjectArticleColumn");
				CheckFirstRow(dataArticle, DGV_Article);
			}
		}

		private unsafe void BTN_AddGlassTable_Click(object sender, EventArgs e)
		{
			AddNewData(VELRANEX_pt_type.VELRANEX_SUPPLIER_GLASS, global::Module1.mjk(m_SplitOrderCriteriaItemSet));
		}

		private unsafe void BTN_AddPieceArticle_Click(object sender, EventArgs e)
		{
			AddNewData(VELRANEX_pt_type.VELRANEX_ARTICLE_PIECE, global::Module1.mjk(m_SplitOrderCriteriaItemSet));
		}

		private unsafe void BTN_AddLengthArticle_Click(object sender, EventArgs e)
		{
			AddNewData(VELRANEX_pt_type.VELRANEX_ARTICLE_LENGTH, global::Module1.mjk(m_SplitOrderCriteriaItemSet));
		}

		private void TXT_Description_TextChanged(object sender, EventArgs e)
		{
			// Stays null until the constructor sets it, so text changes made inside
			// InitializeComponent do not reach a tab.
			if (m_rTabPage != null)
			{
				m_rTabPage.Text = TXT_Description.Text;
			}
		}

		public unsafe Dlg_WU_SplitOrderCriteriaSet(H_SplitOrderCriteriaItemSet* rSplitOrderCriteriaItemSet, TabPage rTabPage, HN_Manager aManager)
		{
			// If any step throws, the finally block disposes the control's base before the
			// exception continues to the caller.
			bool succeeded = false;
			try
			{
				InitializeComponent();
				m_pManager = aManager;
				m_SplitOrderCriteriaItemSet = rSplitOrderCriteriaItemSet;
	            m_rTabPage = rTabPage;
	            // Replaces the Font scaling mode that InitializeComponent sets.
	            AutoScaleMode = AutoScaleMode.Dpi;
				Translate();
				InitControlsFromObject();
				succeeded = true;
			}
			finally
			{
				if (!succeeded)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Returns the same pointer that was passed to the constructor.
		/// </summary>
		public unsafe H_SplitOrderCriteriaItemSet* GetSplitOrderCriteriaItemSet()
		{
			return m_SplitOrderCriteriaItemSet;
		}

		/// <summary>
		/// AutoGenerateColumns is false, so each grid shows only its four declared columns, linked
		/// by DataPropertyName. The tooltip texts set here are later replaced by Translate.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WU_SplitOrderCriteriaSet));
			this.SC_General = new System.Windows.Forms.SplitContainer();
			this.LBL_ArticleTypeSelection = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.CLB_ArticleType = new System.Windows.Forms.CheckedListBox();
			this.SP_ArticleSupplier = new System.Windows.Forms.SplitContainer();
			this.LBL_ArticleExclusion = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.BTN_RemoveArticle = new System.Windows.Forms.Button();
			this.BTN_AddLengthArticle = new System.Windows.Forms.Button();
			this.BTN_AddPieceArticle = new System.Windows.Forms.Button();
			this.BTN_AddGlassTable = new System.Windows.Forms.Button();
			this.DGV_Article = new System.Windows.Forms.DataGridView();
			this.DGV_ObjectArticleColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGV_ImageArticleColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this.DGV_ArticleColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGV_DescriptionArticleColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataArticle = new System.Data.DataSet();
			this.TableArticle = new System.Data.DataTable();
			this.DS_ArticleColumn = new System.Data.DataColumn();
			this.DS_DescriptionArticleColumn = new System.Data.DataColumn();
			this.DS_ObjectArticleColumn = new System.Data.DataColumn();
			this.DS_ImageArticleColumn = new System.Data.DataColumn();
			this.LBL_ToSupplier = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.BTN_RemoveSupplier = new System.Windows.Forms.Button();
			this.BTN_AddSupplier = new System.Windows.Forms.Button();
			this.DGV_Supplier = new System.Windows.Forms.DataGridView();
			this.DGV_ObjectSupplier = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGV_ImageSupplier = new System.Windows.Forms.DataGridViewImageColumn();
			this.DGV_SupplierColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGV_DescriptionSupplierColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataSupplier = new System.Data.DataSet();
			this.TableSupplier = new System.Data.DataTable();
			this.DS_SupplierColumn = new System.Data.DataColumn();
			this.DS_DescriptionSupplierColumn = new System.Data.DataColumn();
			this.DS_ObjectSupplier = new System.Data.DataColumn();
			this.DS_ImageSupplier = new System.Data.DataColumn();
			this.TXT_Description = new Presentation.Winforms.CustomControls.EditableLabel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.SC_General)).BeginInit();
			this.SC_General.Panel1.SuspendLayout();
			this.SC_General.Panel2.SuspendLayout();
			this.SC_General.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SP_ArticleSupplier)).BeginInit();
			this.SP_ArticleSupplier.Panel1.SuspendLayout();
			this.SP_ArticleSupplier.Panel2.SuspendLayout();
			this.SP_ArticleSupplier.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DGV_Article)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataArticle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TableArticle)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DGV_Supplier)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSupplier)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TableSupplier)).BeginInit();
			base.SuspendLayout();
			this.SC_General.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.SC_General.Location = new System.Drawing.Point(3, 33);
			this.SC_General.Name = "SC_General";
			this.SC_General.Panel1.Controls.Add(this.LBL_ArticleTypeSelection);
			this.SC_General.Panel1.Controls.Add(this.panel3);
			this.SC_General.Panel1.Controls.Add(this.CLB_ArticleType);
			this.SC_General.Panel2.Controls.Add(this.SP_ArticleSupplier);
			this.SC_General.Size = new System.Drawing.Size(779, 290);
			this.SC_General.SplitterDistance = 256;
			this.SC_General.TabIndex = 5;
			this.LBL_ArticleTypeSelection.AutoSize = true;
			this.LBL_ArticleTypeSelection.Location = new System.Drawing.Point(3, 5);
			this.LBL_ArticleTypeSelection.Name = "LBL_ArticleTypeSelection";
			this.LBL_ArticleTypeSelection.Size = new System.Drawing.Size(116, 13);
			this.LBL_ArticleTypeSelection.TabIndex = 2;
			this.LBL_ArticleTypeSelection.Text = "__Article type selection";
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 260);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(256, 30);
			this.panel3.TabIndex = 1;
			this.CLB_ArticleType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.CLB_ArticleType.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.CLB_ArticleType.FormattingEnabled = true;
			this.CLB_ArticleType.Location = new System.Drawing.Point(2, 25);
			this.CLB_ArticleType.Name = "CLB_ArticleType";
			this.CLB_ArticleType.ScrollAlwaysVisible = true;
			this.CLB_ArticleType.Size = new System.Drawing.Size(252, 225);
			this.CLB_ArticleType.TabIndex = 0;
			this.SP_ArticleSupplier.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SP_ArticleSupplier.Location = new System.Drawing.Point(0, 0);
			this.SP_ArticleSupplier.Name = "SP_ArticleSupplier";
			this.SP_ArticleSupplier.Panel1.Controls.Add(this.LBL_ArticleExclusion);
			this.SP_ArticleSupplier.Panel1.Controls.Add(this.panel1);
			this.SP_ArticleSupplier.Panel1.Controls.Add(this.DGV_Article);
			this.SP_ArticleSupplier.Panel2.Controls.Add(this.LBL_ToSupplier);
			this.SP_ArticleSupplier.Panel2.Controls.Add(this.panel2);
			this.SP_ArticleSupplier.Panel2.Controls.Add(this.DGV_Supplier);
			this.SP_ArticleSupplier.Size = new System.Drawing.Size(519, 290);
			this.SP_ArticleSupplier.SplitterDistance = 252;
			this.SP_ArticleSupplier.TabIndex = 0;
			this.LBL_ArticleExclusion.AutoSize = true;
			this.LBL_ArticleExclusion.Location = new System.Drawing.Point(3, 5);
			this.LBL_ArticleExclusion.Name = "LBL_ArticleExclusion";
			this.LBL_ArticleExclusion.Size = new System.Drawing.Size(95, 13);
			this.LBL_ArticleExclusion.TabIndex = 3;
			this.LBL_ArticleExclusion.Text = "__Article exclusion";
			this.panel1.Controls.Add(this.BTN_RemoveArticle);
			this.panel1.Controls.Add(this.BTN_AddLengthArticle);
			this.panel1.Controls.Add(this.BTN_AddPieceArticle);
			this.panel1.Controls.Add(this.BTN_AddGlassTable);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 260);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(252, 30);
			this.panel1.TabIndex = 1;
			this.BTN_RemoveArticle.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BTN_RemoveArticle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.BTN_RemoveArticle.BackColor = System.Drawing.Color.Transparent;
			this.BTN_RemoveArticle.FlatAppearance.BorderSize = 0;
			this.BTN_RemoveArticle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.BTN_RemoveArticle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.BTN_RemoveArticle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.BTN_RemoveArticle.Image = (System.Drawing.Image)resources.GetObject("BTN_RemoveArticle.Image");
			this.BTN_RemoveArticle.Location = new System.Drawing.Point(217, 4);
			this.BTN_RemoveArticle.Name = "BTN_RemoveArticle";
			this.BTN_RemoveArticle.Size = new System.Drawing.Size(32, 20);
			this.BTN_RemoveArticle.TabIndex = 77;
			this.BTN_RemoveArticle.TabStop = false;
			this.toolTip1.SetToolTip(this.BTN_RemoveArticle, "__Remove current article");
			this.BTN_RemoveArticle.UseVisualStyleBackColor = false;
			this.BTN_RemoveArticle.Click += new System.EventHandler(BTN_RemoveArticle_Click);
			this.BTN_AddLengthArticle.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BTN_AddLengthArticle.BackColor = System.Drawing.Color.Transparent;
			this.BTN_AddLengthArticle.FlatAppearance.BorderSize = 0;
			this.BTN_AddLengthArticle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.BTN_AddLengthArticle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.BTN_AddLengthArticle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.BTN_AddLengthArticle.Image = (System.Drawing.Image)resources.GetObject("BTN_AddLengthArticle.Image");
			this.BTN_AddLengthArticle.Location = new System.Drawing.Point(3, 4);
			this.BTN_AddLengthArticle.Name = "BTN_AddLengthArticle";
			this.BTN_AddLengthArticle.Size = new System.Drawing.Size(22, 20);
			this.BTN_AddLengthArticle.TabIndex = 71;
			this.BTN_AddLengthArticle.TabStop = false;
			this.toolTip1.SetToolTip(this.BTN_AddLengthArticle, "__Add new length article exclusion");
			this.BTN_AddLengthArticle.UseVisualStyleBackColor = false;
			this.BTN_AddLengthArticle.Click += new System.EventHandler(BTN_AddLengthArticle_Click);
			this.BTN_AddPieceArticle.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BTN_AddPieceArticle.BackColor = System.Drawing.Color.Transparent;
			this.BTN_AddPieceArticle.FlatAppearance.BorderSize = 0;
			this.BTN_AddPieceArticle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.BTN_AddPieceArticle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.BTN_AddPieceArticle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.BTN_AddPieceArticle.Image = (System.Drawing.Image)resources.GetObject("BTN_AddPieceArticle.Image");
			this.BTN_AddPieceArticle.Location = new System.Drawing.Point(31, 4);
			this.BTN_AddPieceArticle.Name = "BTN_AddPieceArticle";
			this.BTN_AddPieceArticle.Size = new System.Drawing.Size(22, 20);
			this.BTN_AddPieceArticle.TabIndex = 72;
			this.BTN_AddPieceArticle.TabStop = false;
			this.toolTip1.SetToolTip(this.BTN_AddPieceArticle, "__Add new piece article exclusion");
			this.BTN_AddPieceArticle.UseVisualStyleBackColor = false;
			this.BTN_AddPieceArticle.Click += new System.EventHandler(BTN_AddPieceArticle_Click);
			this.BTN_AddGlassTable.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BTN_AddGlassTable.BackColor = System.Drawing.Color.Transparent;
			this.BTN_AddGlassTable.FlatAppearance.BorderSize = 0;
			this.BTN_AddGlassTable.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.BTN_AddGlassTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.BTN_AddGlassTable.ForeColor = System.Drawing.SystemColors.WindowText;
			this.BTN_AddGlassTable.Image = (System.Drawing.Image)resources.GetObject("BTN_AddGlassTable.Image");
			this.BTN_AddGlassTable.Location = new System.Drawing.Point(59, 4);
			this.BTN_AddGlassTable.Name = "BTN_AddGlassTable";
			this.BTN_AddGlassTable.Size = new System.Drawing.Size(22, 20);
			this.BTN_AddGlassTable.TabIndex = 73;
			this.BTN_AddGlassTable.TabStop = false;
			this.toolTip1.SetToolTip(this.BTN_AddGlassTable, "__Add new glass table exclusion");
			this.BTN_AddGlassTable.UseVisualStyleBackColor = false;
			this.BTN_AddGlassTable.Click += new System.EventHandler(BTN_AddGlassTable_Click);
			this.DGV_Article.AllowUserToAddRows = false;
			this.DGV_Article.AllowUserToDeleteRows = false;
			this.DGV_Article.AllowUserToResizeRows = false;
			this.DGV_Article.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.DGV_Article.AutoGenerateColumns = false;
			this.DGV_Article.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.DGV_Article.BackgroundColor = System.Drawing.SystemColors.Window;
			this.DGV_Article.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.DGV_Article.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.DGV_Article.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			this.DGV_Article.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.DGV_Article.Columns.AddRange(this.DGV_ObjectArticleColumn, this.DGV_ImageArticleColumn, this.DGV_ArticleColumn, this.DGV_DescriptionArticleColumn);
			this.DGV_Article.DataMember = "TableArticle";
			this.DGV_Article.DataSource = this.dataArticle;
			this.DGV_Article.GridColor = System.Drawing.SystemColors.WindowText;
			this.DGV_Article.Location = new System.Drawing.Point(2, 25);
			this.DGV_Article.MultiSelect = false;
			this.DGV_Article.Name = "DGV_Article";
			this.DGV_Article.RowHeadersVisible = false;
			this.DGV_Article.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.DGV_Article.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.DGV_Article.Size = new System.Drawing.Size(248, 229);
			this.DGV_Article.TabIndex = 0;
			this.DGV_ObjectArticleColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.DGV_ObjectArticleColumn.DataPropertyName = "DS_ObjectArticleColumn";
			this.DGV_ObjectArticleColumn.Frozen = true;
			this.DGV_ObjectArticleColumn.HeaderText = "DS_ObjectArticleColumn";
			this.DGV_ObjectArticleColumn.Name = "DGV_ObjectArticleColumn";
			this.DGV_ObjectArticleColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.DGV_ObjectArticleColumn.Visible = false;
			this.DGV_ImageArticleColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.DGV_ImageArticleColumn.DataPropertyName = "DS_ImageArticleColumn";
			this.DGV_ImageArticleColumn.Frozen = true;
			this.DGV_ImageArticleColumn.HeaderText = "DS_ImageArticleColumn";
			this.DGV_ImageArticleColumn.Name = "DGV_ImageArticleColumn";
			this.DGV_ImageArticleColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.DGV_ImageArticleColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.DGV_ImageArticleColumn.Width = 20;
			this.DGV_ArticleColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.DGV_ArticleColumn.DataPropertyName = "DS_ArticleColumn";
			this.DGV_ArticleColumn.HeaderText = "DS_ArticleColumn";
			this.DGV_ArticleColumn.Name = "DGV_ArticleColumn";
			this.DGV_ArticleColumn.Width = 117;
			this.DGV_DescriptionArticleColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.DGV_DescriptionArticleColumn.DataPropertyName = "DS_DescriptionArticleColumn";
			this.DGV_DescriptionArticleColumn.HeaderText = "DS_DescriptionArticleColumn";
			this.DGV_DescriptionArticleColumn.Name = "DGV_DescriptionArticleColumn";
			this.dataArticle.DataSetName = "dataSetArticle";
			this.dataArticle.Tables.AddRange(new System.Data.DataTable[1]
			{
				this.TableArticle
			});
			this.TableArticle.Columns.AddRange(new System.Data.DataColumn[4]
			{
				this.DS_ArticleColumn,
				this.DS_DescriptionArticleColumn,
				this.DS_ObjectArticleColumn,
				this.DS_ImageArticleColumn
			});
			this.TableArticle.TableName = "TableArticle";
			this.DS_ArticleColumn.Caption = "Article";
			this.DS_ArticleColumn.ColumnName = "DS_ArticleColumn";
			this.DS_DescriptionArticleColumn.Caption = "Description";
			this.DS_DescriptionArticleColumn.ColumnName = "DS_DescriptionArticleColumn";
			this.DS_ObjectArticleColumn.Caption = "ObjectArticle";
			this.DS_ObjectArticleColumn.ColumnMapping = System.Data.MappingType.Hidden;
			this.DS_ObjectArticleColumn.ColumnName = "DS_ObjectArticleColumn";
			this.DS_ObjectArticleColumn.DataType = typeof(object);
			this.DS_ImageArticleColumn.Caption = "ImageArticle";
			this.DS_ImageArticleColumn.ColumnName = "DS_ImageArticleColumn";
			this.DS_ImageArticleColumn.DataType = typeof(object);
			this.LBL_ToSupplier.AutoSize = true;
			this.LBL_ToSupplier.Location = new System.Drawing.Point(3, 5);
			this.LBL_ToSupplier.Name = "LBL_ToSupplier";
			this.LBL_ToSupplier.Size = new System.Drawing.Size(71, 13);
			this.LBL_ToSupplier.TabIndex = 3;
			this.LBL_ToSupplier.Text = "__To supplier";
			this.panel2.Controls.Add(this.BTN_RemoveSupplier);
			this.panel2.Controls.Add(this.BTN_AddSupplier);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 260);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(263, 30);
			this.panel2.TabIndex = 2;
			this.BTN_RemoveSupplier.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BTN_RemoveSupplier.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.BTN_RemoveSupplier.BackColor = System.Drawing.Color.Transparent;
			this.BTN_RemoveSupplier.FlatAppearance.BorderSize = 0;
			this.BTN_RemoveSupplier.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.BTN_RemoveSupplier.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.BTN_RemoveSupplier.ForeColor = System.Drawing.SystemColors.WindowText;
			this.BTN_RemoveSupplier.Image = (System.Drawing.Image)resources.GetObject("BTN_RemoveSupplier.Image");
			this.BTN_RemoveSupplier.Location = new System.Drawing.Point(226, 4);
			this.BTN_RemoveSupplier.Name = "BTN_RemoveSupplier";
			this.BTN_RemoveSupplier.Size = new System.Drawing.Size(34, 20);
			this.BTN_RemoveSupplier.TabIndex = 76;
			this.BTN_RemoveSupplier.TabStop = false;
			this.toolTip1.SetToolTip(this.BTN_RemoveSupplier, "__Remove current supplier");
			this.BTN_RemoveSupplier.UseVisualStyleBackColor = false;
			this.BTN_RemoveSupplier.Click += new System.EventHandler(BTN_RemoveSupplier_Click);
			this.BTN_AddSupplier.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BTN_AddSupplier.BackColor = System.Drawing.Color.Transparent;
			this.BTN_AddSupplier.FlatAppearance.BorderSize = 0;
			this.BTN_AddSupplier.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.BTN_AddSupplier.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.BTN_AddSupplier.ForeColor = System.Drawing.SystemColors.WindowText;
			this.BTN_AddSupplier.Image = (System.Drawing.Image)resources.GetObject("BTN_AddSupplier.Image");
			this.BTN_AddSupplier.Location = new System.Drawing.Point(3, 4);
			this.BTN_AddSupplier.Name = "BTN_AddSupplier";
			this.BTN_AddSupplier.Size = new System.Drawing.Size(22, 20);
			this.BTN_AddSupplier.TabIndex = 74;
			this.BTN_AddSupplier.TabStop = false;
			this.toolTip1.SetToolTip(this.BTN_AddSupplier, "__Add new supplier");
			this.BTN_AddSupplier.UseVisualStyleBackColor = false;
			this.BTN_AddSupplier.Click += new System.EventHandler(BTN_AddSupplier_Click);
			this.DGV_Supplier.AllowUserToAddRows = false;
			this.DGV_Supplier.AllowUserToDeleteRows = false;
			this.DGV_Supplier.AllowUserToResizeRows = false;
			this.DGV_Supplier.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.DGV_Supplier.AutoGenerateColumns = false;
			this.DGV_Supplier.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.DGV_Supplier.BackgroundColor = System.Drawing.SystemColors.Window;
			this.DGV_Supplier.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.DGV_Supplier.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.DGV_Supplier.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			this.DGV_Supplier.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.DGV_Supplier.Columns.AddRange(this.DGV_ObjectSupplier, this.DGV_ImageSupplier, this.DGV_SupplierColumn, this.DGV_DescriptionSupplierColumn);
			this.DGV_Supplier.DataMember = "TableSupplier";
			this.DGV_Supplier.DataSource = this.dataSupplier;
			this.DGV_Supplier.GridColor = System.Drawing.SystemColors.WindowText;
			this.DGV_Supplier.Location = new System.Drawing.Point(2, 25);
			this.DGV_Supplier.MultiSelect = false;
			this.DGV_Supplier.Name = "DGV_Supplier";
			this.DGV_Supplier.RowHeadersVisible = false;
			this.DGV_Supplier.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.DGV_Supplier.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.DGV_Supplier.Size = new System.Drawing.Size(259, 229);
			this.DGV_Supplier.TabIndex = 0;
			this.DGV_ObjectSupplier.DataPropertyName = "DS_ObjectSupplier";
			this.DGV_ObjectSupplier.Frozen = true;
			this.DGV_ObjectSupplier.HeaderText = "DS_ObjectSupplier";
			this.DGV_ObjectSupplier.Name = "DGV_ObjectSupplier";
			this.DGV_ObjectSupplier.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.DGV_ObjectSupplier.Visible = false;
			this.DGV_ImageSupplier.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.DGV_ImageSupplier.DataPropertyName = "DS_ImageSupplier";
			this.DGV_ImageSupplier.Frozen = true;
			this.DGV_ImageSupplier.HeaderText = "DS_ImageSupplier";
			this.DGV_ImageSupplier.Name = "DGV_ImageSupplier";
			this.DGV_ImageSupplier.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.DGV_ImageSupplier.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.DGV_ImageSupplier.Width = 20;
			this.DGV_SupplierColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.DGV_SupplierColumn.DataPropertyName = "DS_SupplierColumn";
			this.DGV_SupplierColumn.HeaderText = "DS_SupplierColumn";
			this.DGV_SupplierColumn.Name = "DGV_SupplierColumn";
			this.DGV_SupplierColumn.Width = 126;
			this.DGV_DescriptionSupplierColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.DGV_DescriptionSupplierColumn.DataPropertyName = "DS_DescriptionSupplierColumn";
			this.DGV_DescriptionSupplierColumn.HeaderText = "DS_DescriptionSupplierColumn";
			this.DGV_DescriptionSupplierColumn.Name = "DGV_DescriptionSupplierColumn";
			this.dataSupplier.DataSetName = "dataSupplier";
			this.dataSupplier.Tables.AddRange(new System.Data.DataTable[1]
			{
				this.TableSupplier
			});
			this.TableSupplier.Columns.AddRange(new System.Data.DataColumn[4]
			{
				this.DS_SupplierColumn,
				this.DS_DescriptionSupplierColumn,
				this.DS_ObjectSupplier,
				this.DS_ImageSupplier
			});
			this.TableSupplier.TableName = "TableSupplier";
			this.DS_SupplierColumn.Caption = "Supplier";
			this.DS_SupplierColumn.ColumnName = "DS_SupplierColumn";
			this.DS_DescriptionSupplierColumn.Caption = "Description";
			this.DS_DescriptionSupplierColumn.ColumnName = "DS_DescriptionSupplierColumn";
			this.DS_ObjectSupplier.Caption = "ObjectSupplier";
			this.DS_ObjectSupplier.ColumnMapping = System.Data.MappingType.Hidden;
			this.DS_ObjectSupplier.ColumnName = "DS_ObjectSupplier";
			this.DS_ObjectSupplier.DataType = typeof(object);
			this.DS_ImageSupplier.Caption = "ImageSupplier";
			this.DS_ImageSupplier.ColumnName = "DS_ImageSupplier";
			this.DS_ImageSupplier.DataType = typeof(object);
			this.TXT_Description.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.TXT_Description.Editable = true;
			this.TXT_Description.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TXT_Description.ForeColor = System.Drawing.Color.FromArgb(33, 33, 33);
			this.TXT_Description.Location = new System.Drawing.Point(3, 3);
			this.TXT_Description.Name = "TXT_Description";
			this.TXT_Description.Size = new System.Drawing.Size(779, 24);
			this.TXT_Description.TabIndex = 59;
			this.TXT_Description.Text = "__Criteria description";
			this.TXT_Description.TextChanged += new System.EventHandler(this.TXT_Description_TextChanged);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.TXT_Description);
			base.Controls.Add(this.SC_General);
			base.Margin = new System.Windows.Forms.Padding(0);
			base.Name = "Dlg_WU_SplitOrderCriteriaSet";
			base.Size = new System.Drawing.Size(785, 324);
			this.SC_General.Panel1.ResumeLayout(false);
			this.SC_General.Panel1.PerformLayout();
			this.SC_General.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SC_General)).EndInit();
			this.SC_General.ResumeLayout(false);
			this.SP_ArticleSupplier.Panel1.ResumeLayout(false);
			this.SP_ArticleSupplier.Panel1.PerformLayout();
			this.SP_ArticleSupplier.Panel2.ResumeLayout(false);
			this.SP_ArticleSupplier.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.SP_ArticleSupplier)).EndInit();
			this.SP_ArticleSupplier.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DGV_Article)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataArticle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TableArticle)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DGV_Supplier)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSupplier)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TableSupplier)).EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// With disposing true, managed cleanup runs first, and the finally block makes sure the
		/// base is disposed even if that cleanup throws. With false, only DisposeUnmanaged runs
		/// before the base is disposed.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing) {
				try {
					DisposeManaged();
				}
				finally {
					base.Dispose(true);
				}
			}
			else {
				try {
					DisposeUnmanaged();
				}
				finally {
					base.Dispose(false);
				}
			}
		}

		private void DisposeManaged()
		{
			// The container owns toolTip1, so disposing the container also releases the tooltip.
			IContainer container = components;
			if (container != null)
			{
				container.Dispose();
			}
			// Calling this here means DisposeUnmanaged runs on both disposal paths.
			DisposeUnmanaged();
		}

		private void DisposeUnmanaged()
		{
		}
	}
}
