namespace HDialogs.CommonControls
{
    partial class Dlg_WU_PalettePriceTable
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            this.GBX_Prices = new System.Windows.Forms.GroupBox();
            this.DGV_PalettePricesList = new System.Windows.Forms.DataGridView();
            this.palette = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.bindingSourcePriceTableComboBoxPalette = new System.Windows.Forms.BindingSource(this.components);
            this.dataSet1 = new System.Data.DataSet();
            this.MainDtTable = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn11 = new System.Data.DataColumn();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn25 = new System.Data.DataColumn();
            this.dataColumn32 = new System.Data.DataColumn();
            this.dataColumn49 = new System.Data.DataColumn();
            this.dataColumn50 = new System.Data.DataColumn();
            this.dataColumn51 = new System.Data.DataColumn();
            this.dataColumn52 = new System.Data.DataColumn();
            this.dataColumn55 = new System.Data.DataColumn();
            this.dataColumnIDText = new System.Data.DataColumn();
            this.languageColumn = new System.Data.DataColumn();
            this.StandTxtxDescription = new System.Data.DataColumn();
            this.dataColumnSeriesCode = new System.Data.DataColumn();
            this.dataColumnTotalWeight = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.subArticleTypeMain = new System.Data.DataColumn();
            this.priceTable = new System.Data.DataTable();
            this.dataColumn14 = new System.Data.DataColumn();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn44 = new System.Data.DataColumn();
            this.dataColumn34 = new System.Data.DataColumn();
            this.timeTable = new System.Data.DataTable();
            this.NrColumn = new System.Data.DataColumn();
            this.dataColumn17 = new System.Data.DataColumn();
            this.dataColumn18 = new System.Data.DataColumn();
            this.dataColumn45 = new System.Data.DataColumn();
            this.dataColumn35 = new System.Data.DataColumn();
            this.dataDescriptionColumn = new System.Data.DataColumn();
            this.materialTable = new System.Data.DataTable();
            this.dataColumn19 = new System.Data.DataColumn();
            this.dataColumn20 = new System.Data.DataColumn();
            this.dataColumn33 = new System.Data.DataColumn();
            this.dataColumn46 = new System.Data.DataColumn();
            this.dataColumn36 = new System.Data.DataColumn();
            this.unitsCBOTable = new System.Data.DataTable();
            this.dataColumn24 = new System.Data.DataColumn();
            this.dataColumn47 = new System.Data.DataColumn();
            this.dataTable_CboDefaultSurface = new System.Data.DataTable();
            this.dataColumn_CboDefaultSurface_Prefix = new System.Data.DataColumn();
            this.dataTable_CboSupplier = new System.Data.DataTable();
            this.dataColumn_CboSupplier_Prefix = new System.Data.DataColumn();
            this.currencyCBOTable = new System.Data.DataTable();
            this.dataColumn30 = new System.Data.DataColumn();
            this.dataColumn31 = new System.Data.DataColumn();
            this.dataColumndbid = new System.Data.DataColumn();
            this.dataTable2 = new System.Data.DataTable();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dataColumn37 = new System.Data.DataColumn();
            this.dataTable3 = new System.Data.DataTable();
            this.dataColumn38 = new System.Data.DataColumn();
            this.dataColumn39 = new System.Data.DataColumn();
            this.dataTable4 = new System.Data.DataTable();
            this.dataColumn41 = new System.Data.DataColumn();
            this.dataColumn48 = new System.Data.DataColumn();
            this.prPaletteCBOTab = new System.Data.DataTable();
            this.dataColumn42 = new System.Data.DataColumn();
            this.dataColumn43 = new System.Data.DataColumn();
            this.TechnicalTable = new System.Data.DataTable();
            this.artIDTechColumn = new System.Data.DataColumn();
            this.langTechColumn = new System.Data.DataColumn();
            this.TextTechColumn = new System.Data.DataColumn();
            this.subArticleType = new System.Data.DataTable();
            this.itemNumberColumn = new System.Data.DataColumn();
            this.itemTextColumn = new System.Data.DataColumn();
            this.dataGridViewTextBoxColumnPrice_PU1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSourcePriceTable = new System.Windows.Forms.BindingSource(this.components);
            this.contextMenuStripPriceTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripPricePaletteAppend = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripPricePaletteRepeat = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripPricePaletteDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripPricePackageUnitAppend = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripPricePackageUnitEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripPricePackageUnitDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.GBX_Prices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_PalettePricesList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourcePriceTableComboBoxPalette)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainDtTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.priceTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.materialTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitsCBOTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable_CboDefaultSurface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable_CboSupplier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.currencyCBOTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.prPaletteCBOTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TechnicalTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subArticleType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourcePriceTable)).BeginInit();
            this.contextMenuStripPriceTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // GBX_Prices
            // 
            this.GBX_Prices.BackColor = System.Drawing.Color.Transparent;
            this.GBX_Prices.Controls.Add(this.DGV_PalettePricesList);
            this.GBX_Prices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GBX_Prices.Location = new System.Drawing.Point(0, 0);
            this.GBX_Prices.Name = "GBX_Prices";
            this.GBX_Prices.Size = new System.Drawing.Size(464, 387);
            this.GBX_Prices.TabIndex = 6;
            this.GBX_Prices.TabStop = false;
            this.GBX_Prices.Text = "_Price in €/Piece";
            // 
            // DGV_PalettePricesList
            // 
            this.DGV_PalettePricesList.AllowUserToAddRows = false;
            this.DGV_PalettePricesList.AllowUserToResizeRows = false;
            this.DGV_PalettePricesList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DGV_PalettePricesList.BackgroundColor = System.Drawing.SystemColors.Window;
            this.DGV_PalettePricesList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DGV_PalettePricesList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DGV_PalettePricesList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.DGV_PalettePricesList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DGV_PalettePricesList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.palette,
            this.dataGridViewTextBoxColumnPrice_PU1});
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DGV_PalettePricesList.DefaultCellStyle = dataGridViewCellStyle9;
            this.DGV_PalettePricesList.GridColor = System.Drawing.SystemColors.WindowText;
            this.DGV_PalettePricesList.Location = new System.Drawing.Point(3, 19);
            this.DGV_PalettePricesList.MultiSelect = false;
            this.DGV_PalettePricesList.Name = "DGV_PalettePricesList";
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.Format = "N2";
            dataGridViewCellStyle10.NullValue = "0,00";
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DGV_PalettePricesList.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.DGV_PalettePricesList.RowHeadersVisible = false;
            this.DGV_PalettePricesList.RowHeadersWidth = 20;
            this.DGV_PalettePricesList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.DGV_PalettePricesList.RowTemplate.DividerHeight = 1;
            this.DGV_PalettePricesList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.DGV_PalettePricesList.Size = new System.Drawing.Size(453, 361);
            this.DGV_PalettePricesList.TabIndex = 0;
            this.DGV_PalettePricesList.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGV_PalettePricesList_CellValidated);
            this.DGV_PalettePricesList.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.DGV_PalettePricesList_CellValidating);
            this.DGV_PalettePricesList.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.DGV_PalettePricesList_DataError);
            this.DGV_PalettePricesList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DGV_PalettePricesList_MouseDown);
            // 
            // palette
            // 
            this.palette.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.palette.DataPropertyName = "paletteID";
            this.palette.DataSource = this.bindingSourcePriceTableComboBoxPalette;
            this.palette.DisplayMember = "text";
            this.palette.DisplayStyleForCurrentCellOnly = true;
            this.palette.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.palette.HeaderText = "_Palette/PU";
            this.palette.Name = "palette";
            this.palette.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.palette.ValueMember = "number";
            // 
            // bindingSourcePriceTableComboBoxPalette
            // 
            this.bindingSourcePriceTableComboBoxPalette.DataMember = "pricePaletteCBOTable";
            this.bindingSourcePriceTableComboBoxPalette.DataSource = this.dataSet1;
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Relations.AddRange(new System.Data.DataRelation[] {
            new System.Data.DataRelation("TimeRelation", "MainDataTable", "timeTable", new string[] {
                        "artID"}, new string[] {
                        "artID"}, false),
            new System.Data.DataRelation("MaterialRelation", "MainDataTable", "materialtable", new string[] {
                        "artID"}, new string[] {
                        "artID"}, false)});
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.MainDtTable,
            this.priceTable,
            this.timeTable,
            this.materialTable,
            this.unitsCBOTable,
            this.dataTable_CboDefaultSurface,
            this.dataTable_CboSupplier,
            this.currencyCBOTable,
            this.dataTable2,
            this.dataTable3,
            this.dataTable4,
            this.prPaletteCBOTab,
            this.TechnicalTable,
            this.subArticleType});
            // 
            // MainDtTable
            // 
            this.MainDtTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn8,
            this.dataColumn9,
            this.dataColumn10,
            this.dataColumn11,
            this.dataColumn12,
            this.dataColumn25,
            this.dataColumn32,
            this.dataColumn49,
            this.dataColumn50,
            this.dataColumn51,
            this.dataColumn52,
            this.dataColumn55,
            this.dataColumnIDText,
            this.languageColumn,
            this.StandTxtxDescription,
            this.dataColumnSeriesCode,
            this.dataColumnTotalWeight,
            this.dataColumn7,
            this.subArticleTypeMain});
            this.MainDtTable.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                            "artID"}, false)});
            this.MainDtTable.TableName = "MainDataTable";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Description";
            this.dataColumn1.ColumnName = "description";
            this.dataColumn1.DefaultValue = " ";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "ArticleID";
            this.dataColumn2.ColumnName = "artID";
            this.dataColumn2.DefaultValue = "";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Order number";
            this.dataColumn3.ColumnName = "orderNr";
            this.dataColumn3.DefaultValue = " ";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Calculation number";
            this.dataColumn4.ColumnName = "calcNr";
            this.dataColumn4.DefaultValue = " ";
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "Unit";
            this.dataColumn5.ColumnName = "unit";
            this.dataColumn5.DataType = typeof(byte);
            this.dataColumn5.DefaultValue = ((byte)(0));
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "currencyID";
            this.dataColumn6.ColumnName = "currencyID";
            this.dataColumn6.DefaultValue = " ";
            // 
            // dataColumn8
            // 
            this.dataColumn8.Caption = "Standarad";
            this.dataColumn8.ColumnName = "standart";
            this.dataColumn8.DefaultValue = " ";
            // 
            // dataColumn9
            // 
            this.dataColumn9.Caption = "Supplier";
            this.dataColumn9.ColumnName = "supplier";
            this.dataColumn9.DefaultValue = " ";
            // 
            // dataColumn10
            // 
            this.dataColumn10.ColumnName = "suffixVE";
            this.dataColumn10.DataType = typeof(bool);
            this.dataColumn10.DefaultValue = false;
            // 
            // dataColumn11
            // 
            this.dataColumn11.ColumnName = "suffixColor";
            this.dataColumn11.DataType = typeof(bool);
            this.dataColumn11.DefaultValue = false;
            // 
            // dataColumn12
            // 
            this.dataColumn12.ColumnName = "artkeyoutput";
            this.dataColumn12.DataType = typeof(bool);
            this.dataColumn12.DefaultValue = false;
            // 
            // dataColumn25
            // 
            this.dataColumn25.ColumnName = "Techdata";
            this.dataColumn25.DefaultValue = " ";
            // 
            // dataColumn32
            // 
            this.dataColumn32.ColumnName = "image";
            this.dataColumn32.DataType = typeof(byte[]);
            // 
            // dataColumn49
            // 
            this.dataColumn49.ColumnName = "costtype";
            this.dataColumn49.DefaultValue = " ";
            // 
            // dataColumn50
            // 
            this.dataColumn50.ColumnName = "fabricator";
            this.dataColumn50.DefaultValue = " ";
            // 
            // dataColumn51
            // 
            this.dataColumn51.ColumnName = "supplierName";
            this.dataColumn51.DefaultValue = " ";
            // 
            // dataColumn52
            // 
            this.dataColumn52.ColumnName = "calcvar";
            this.dataColumn52.DefaultValue = " ";
            // 
            // dataColumn55
            // 
            this.dataColumn55.ColumnName = "standartText";
            this.dataColumn55.DefaultValue = " ";
            // 
            // dataColumnIDText
            // 
            this.dataColumnIDText.ColumnName = "idastext";
            this.dataColumnIDText.DefaultValue = " ";
            // 
            // languageColumn
            // 
            this.languageColumn.Caption = "language";
            this.languageColumn.ColumnName = "language";
            this.languageColumn.DataType = typeof(int);
            // 
            // StandTxtxDescription
            // 
            this.StandTxtxDescription.Caption = "standartTextDesc";
            this.StandTxtxDescription.ColumnName = "standartTextDesc";
            this.StandTxtxDescription.DefaultValue = " ";
            // 
            // dataColumnSeriesCode
            // 
            this.dataColumnSeriesCode.ColumnName = "SeriesCode";
            this.dataColumnSeriesCode.DefaultValue = " ";
            // 
            // dataColumnTotalWeight
            // 
            this.dataColumnTotalWeight.Caption = "TotalWeight";
            this.dataColumnTotalWeight.ColumnName = "TotalWeight";
            this.dataColumnTotalWeight.DataType = typeof(double);
            // 
            // dataColumn7
            // 
            this.dataColumn7.Caption = "standartTextOrderCode";
            this.dataColumn7.ColumnName = "standartTextOrderCode";
            this.dataColumn7.DefaultValue = "";
            // 
            // subArticleTypeMain
            // 
            this.subArticleTypeMain.Caption = "articleSubType";
            this.subArticleTypeMain.ColumnName = "articleSubType";
            this.subArticleTypeMain.DataType = typeof(int);
            // 
            // priceTable
            // 
            this.priceTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn14,
            this.dataColumn15,
            this.dataColumn44,
            this.dataColumn34});
            this.priceTable.TableName = "pricetable";
            // 
            // dataColumn14
            // 
            this.dataColumn14.ColumnName = "palette";
            this.dataColumn14.DefaultValue = " ";
            // 
            // dataColumn15
            // 
            this.dataColumn15.ColumnName = "1";
            // 
            // dataColumn44
            // 
            this.dataColumn44.ColumnName = "paletteID";
            this.dataColumn44.DefaultValue = " ";
            // 
            // dataColumn34
            // 
            this.dataColumn34.ColumnName = "artID";
            this.dataColumn34.DefaultValue = " ";
            // 
            // timeTable
            // 
            this.timeTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.NrColumn,
            this.dataColumn17,
            this.dataColumn18,
            this.dataColumn45,
            this.dataColumn35,
            this.dataDescriptionColumn});
            this.timeTable.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.ForeignKeyConstraint("TimeRelation", "MainDataTable", new string[] {
                            "artID"}, new string[] {
                            "artID"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade)});
            this.timeTable.TableName = "timeTable";
            // 
            // NrColumn
            // 
            this.NrColumn.AllowDBNull = false;
            this.NrColumn.AutoIncrement = true;
            this.NrColumn.AutoIncrementSeed = 1;
            this.NrColumn.ColumnName = "Nr";
            this.NrColumn.DataType = typeof(int);
            this.NrColumn.ReadOnly = true;
            // 
            // dataColumn17
            // 
            this.dataColumn17.ColumnName = "calcvar";
            this.dataColumn17.DefaultValue = " ";
            // 
            // dataColumn18
            // 
            this.dataColumn18.ColumnName = "time";
            // 
            // dataColumn45
            // 
            this.dataColumn45.ColumnName = "timeID";
            this.dataColumn45.DefaultValue = " ";
            // 
            // dataColumn35
            // 
            this.dataColumn35.AllowDBNull = false;
            this.dataColumn35.ColumnName = "artID";
            this.dataColumn35.DefaultValue = " ";
            // 
            // dataDescriptionColumn
            // 
            this.dataDescriptionColumn.ColumnName = "description";
            this.dataDescriptionColumn.DefaultValue = " ";
            // 
            // materialTable
            // 
            this.materialTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn19,
            this.dataColumn20,
            this.dataColumn33,
            this.dataColumn46,
            this.dataColumn36});
            this.materialTable.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.ForeignKeyConstraint("MaterialRelation", "MainDataTable", new string[] {
                            "artID"}, new string[] {
                            "artID"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade)});
            this.materialTable.TableName = "materialtable";
            // 
            // dataColumn19
            // 
            this.dataColumn19.ColumnName = "material";
            this.dataColumn19.DefaultValue = " ";
            // 
            // dataColumn20
            // 
            this.dataColumn20.ColumnName = "weight";
            // 
            // dataColumn33
            // 
            this.dataColumn33.ColumnName = "Sum";
            this.dataColumn33.ReadOnly = true;
            // 
            // dataColumn46
            // 
            this.dataColumn46.ColumnName = "aIndex";
            this.dataColumn46.DataType = typeof(int);
            // 
            // dataColumn36
            // 
            this.dataColumn36.AllowDBNull = false;
            this.dataColumn36.ColumnName = "artID";
            this.dataColumn36.DefaultValue = " ";
            // 
            // unitsCBOTable
            // 
            this.unitsCBOTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn24,
            this.dataColumn47});
            this.unitsCBOTable.TableName = "unitstable";
            // 
            // dataColumn24
            // 
            this.dataColumn24.ColumnName = "units";
            this.dataColumn24.DefaultValue = " ";
            // 
            // dataColumn47
            // 
            this.dataColumn47.ColumnName = "unitsNumber";
            this.dataColumn47.DataType = typeof(byte);
            this.dataColumn47.DefaultValue = ((byte)(0));
            // 
            // dataTable_CboDefaultSurface
            // 
            this.dataTable_CboDefaultSurface.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn_CboDefaultSurface_Prefix});
            this.dataTable_CboDefaultSurface.TableName = "CboDefaultSurface";
            // 
            // dataColumn_CboDefaultSurface_Prefix
            // 
            this.dataColumn_CboDefaultSurface_Prefix.Caption = "Prefix";
            this.dataColumn_CboDefaultSurface_Prefix.ColumnName = "Prefix";
            this.dataColumn_CboDefaultSurface_Prefix.DefaultValue = " ";
            // 
            // dataTable_CboSupplier
            // 
            this.dataTable_CboSupplier.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn_CboSupplier_Prefix});
            this.dataTable_CboSupplier.TableName = "CboSupplier";
            // 
            // dataColumn_CboSupplier_Prefix
            // 
            this.dataColumn_CboSupplier_Prefix.Caption = "Prefix";
            this.dataColumn_CboSupplier_Prefix.ColumnName = "Prefix";
            this.dataColumn_CboSupplier_Prefix.DefaultValue = " ";
            // 
            // currencyCBOTable
            // 
            this.currencyCBOTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn30,
            this.dataColumn31,
            this.dataColumndbid});
            this.currencyCBOTable.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                            "dbid"}, true)});
            this.currencyCBOTable.PrimaryKey = new System.Data.DataColumn[] {
        this.dataColumndbid};
            this.currencyCBOTable.TableName = "currencyT";
            // 
            // dataColumn30
            // 
            this.dataColumn30.Caption = "id";
            this.dataColumn30.ColumnName = "id";
            this.dataColumn30.DefaultValue = " ";
            // 
            // dataColumn31
            // 
            this.dataColumn31.Caption = "text";
            this.dataColumn31.ColumnName = "text";
            this.dataColumn31.DefaultValue = " ";
            // 
            // dataColumndbid
            // 
            this.dataColumndbid.AllowDBNull = false;
            this.dataColumndbid.Caption = "dbid";
            this.dataColumndbid.ColumnName = "dbid";
            this.dataColumndbid.DefaultValue = " ";
            // 
            // dataTable2
            // 
            this.dataTable2.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn16,
            this.dataColumn37});
            this.dataTable2.TableName = "MaterialSelectionCBOTable";
            // 
            // dataColumn16
            // 
            this.dataColumn16.ColumnName = "number";
            this.dataColumn16.DataType = typeof(int);
            // 
            // dataColumn37
            // 
            this.dataColumn37.ColumnName = "text";
            this.dataColumn37.DefaultValue = " ";
            // 
            // dataTable3
            // 
            this.dataTable3.CaseSensitive = true;
            this.dataTable3.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn38,
            this.dataColumn39});
            this.dataTable3.TableName = "calcVarTimeCBO";
            // 
            // dataColumn38
            // 
            this.dataColumn38.ColumnName = "number";
            this.dataColumn38.DefaultValue = " ";
            // 
            // dataColumn39
            // 
            this.dataColumn39.ColumnName = "text";
            this.dataColumn39.DefaultValue = " ";
            // 
            // dataTable4
            // 
            this.dataTable4.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn41,
            this.dataColumn48});
            this.dataTable4.TableName = "calvarPATable";
            // 
            // dataColumn41
            // 
            this.dataColumn41.ColumnName = "text";
            this.dataColumn41.DefaultValue = " ";
            // 
            // dataColumn48
            // 
            this.dataColumn48.ColumnName = "itemData";
            this.dataColumn48.DefaultValue = " ";
            // 
            // prPaletteCBOTab
            // 
            this.prPaletteCBOTab.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn42,
            this.dataColumn43});
            this.prPaletteCBOTab.TableName = "pricePaletteCBOTable";
            // 
            // dataColumn42
            // 
            this.dataColumn42.ColumnName = "number";
            this.dataColumn42.DefaultValue = " ";
            // 
            // dataColumn43
            // 
            this.dataColumn43.ColumnName = "text";
            this.dataColumn43.DefaultValue = " ";
            // 
            // TechnicalTable
            // 
            this.TechnicalTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.artIDTechColumn,
            this.langTechColumn,
            this.TextTechColumn});
            this.TechnicalTable.TableName = "TechnicalTable";
            // 
            // artIDTechColumn
            // 
            this.artIDTechColumn.ColumnName = "artID";
            this.artIDTechColumn.DefaultValue = " ";
            // 
            // langTechColumn
            // 
            this.langTechColumn.ColumnName = "language";
            this.langTechColumn.DataType = typeof(int);
            // 
            // TextTechColumn
            // 
            this.TextTechColumn.ColumnName = "text";
            this.TextTechColumn.DefaultValue = " ";
            // 
            // subArticleType
            // 
            this.subArticleType.Columns.AddRange(new System.Data.DataColumn[] {
            this.itemNumberColumn,
            this.itemTextColumn});
            this.subArticleType.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                            "itemNumber"}, false)});
            this.subArticleType.TableName = "subArticleType";
            // 
            // itemNumberColumn
            // 
            this.itemNumberColumn.ColumnName = "itemNumber";
            this.itemNumberColumn.DataType = typeof(int);
            // 
            // itemTextColumn
            // 
            this.itemTextColumn.ColumnName = "itemText";
            // 
            // dataGridViewTextBoxColumnPrice_PU1
            // 
            this.dataGridViewTextBoxColumnPrice_PU1.HeaderText = "1";
            this.dataGridViewTextBoxColumnPrice_PU1.Name = "dataGridViewTextBoxColumnPrice_PU1";
            this.dataGridViewTextBoxColumnPrice_PU1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // contextMenuStripPriceTable
            // 
            this.contextMenuStripPriceTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripPricePaletteAppend,
            this.toolStripPricePaletteRepeat,
            this.toolStripPricePaletteDelete,
            this.toolStripPricePackageUnitAppend,
            this.toolStripPricePackageUnitEdit,
            this.toolStripPricePackageUnitDelete});
            this.contextMenuStripPriceTable.Name = "contextMenuStripPreis";
            this.contextMenuStripPriceTable.Size = new System.Drawing.Size(149, 136);
            // 
            // toolStripPricePaletteAppend
            // 
            this.toolStripPricePaletteAppend.Name = "toolStripPricePaletteAppend";
            this.toolStripPricePaletteAppend.Size = new System.Drawing.Size(148, 22);
            this.toolStripPricePaletteAppend.Text = "Append palette";
            this.toolStripPricePaletteAppend.Click += new System.EventHandler(this.toolStripPricePaletteAppend_Click);
            // 
            // toolStripPricePaletteRepeat
            // 
            this.toolStripPricePaletteRepeat.Name = "toolStripPricePaletteRepeat";
            this.toolStripPricePaletteRepeat.Size = new System.Drawing.Size(148, 22);
            this.toolStripPricePaletteRepeat.Text = "Repeat palette";
            this.toolStripPricePaletteRepeat.Click += new System.EventHandler(this.toolStripPricePaletteRepeat_Click);
            // 
            // toolStripPricePaletteDelete
            // 
            this.toolStripPricePaletteDelete.Name = "toolStripPricePaletteDelete";
            this.toolStripPricePaletteDelete.Size = new System.Drawing.Size(148, 22);
            this.toolStripPricePaletteDelete.Text = "Delete palette";
            this.toolStripPricePaletteDelete.Click += new System.EventHandler(this.toolStripPricePaletteDelete_Click);
            // 
            // toolStripPricePackageUnitAppend
            // 
            this.toolStripPricePackageUnitAppend.Name = "toolStripPricePackageUnitAppend";
            this.toolStripPricePackageUnitAppend.Size = new System.Drawing.Size(148, 22);
            this.toolStripPricePackageUnitAppend.Text = "Append unit";
            this.toolStripPricePackageUnitAppend.Click += new System.EventHandler(this.toolStripPricePackageUnitAppend_Click);
            // 
            // toolStripPricePackageUnitEdit
            // 
            this.toolStripPricePackageUnitEdit.Name = "toolStripPricePackageUnitEdit";
            this.toolStripPricePackageUnitEdit.Size = new System.Drawing.Size(148, 22);
            this.toolStripPricePackageUnitEdit.Text = "Edit Unit";
            this.toolStripPricePackageUnitEdit.Click += new System.EventHandler(this.toolStripPricePackageUnitEdit_Click);
            // 
            // toolStripPricePackageUnitDelete
            // 
            this.toolStripPricePackageUnitDelete.Name = "toolStripPricePackageUnitDelete";
            this.toolStripPricePackageUnitDelete.Size = new System.Drawing.Size(148, 22);
            this.toolStripPricePackageUnitDelete.Text = "Delete unit";
            this.toolStripPricePackageUnitDelete.Click += new System.EventHandler(this.toolStripPricePackageUnitDelete_Click);
            // 
            // Dlg_WU_PalettePriceTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GBX_Prices);
            this.Name = "Dlg_WU_PalettePriceTable";
            this.Size = new System.Drawing.Size(464, 387);
            this.Load += new System.EventHandler(this.Dlg_WU_PalettePriceTable_Load);
            this.GBX_Prices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DGV_PalettePricesList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourcePriceTableComboBoxPalette)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainDtTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.priceTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.materialTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitsCBOTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable_CboDefaultSurface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable_CboSupplier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.currencyCBOTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.prPaletteCBOTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TechnicalTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subArticleType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourcePriceTable)).EndInit();
            this.contextMenuStripPriceTable.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox GBX_Prices;
        private System.Windows.Forms.DataGridView DGV_PalettePricesList;
        public System.Data.DataSet dataSet1;
        private System.Data.DataTable MainDtTable;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataColumn dataColumn11;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataColumn dataColumn25;
        private System.Data.DataColumn dataColumn32;
        private System.Data.DataColumn dataColumn49;
        private System.Data.DataColumn dataColumn50;
        private System.Data.DataColumn dataColumn51;
        private System.Data.DataColumn dataColumn52;
        private System.Data.DataColumn dataColumn55;
        private System.Data.DataColumn dataColumnIDText;
        private System.Data.DataColumn languageColumn;
        private System.Data.DataColumn StandTxtxDescription;
        private System.Data.DataColumn dataColumnSeriesCode;
        private System.Data.DataColumn dataColumnTotalWeight;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn subArticleTypeMain;
        private System.Data.DataTable priceTable;
        private System.Data.DataColumn dataColumn14;
        private System.Data.DataColumn dataColumn15;
        private System.Data.DataColumn dataColumn44;
        private System.Data.DataColumn dataColumn34;
        private System.Data.DataTable timeTable;
        private System.Data.DataColumn NrColumn;
        private System.Data.DataColumn dataColumn17;
        private System.Data.DataColumn dataColumn18;
        private System.Data.DataColumn dataColumn45;
        private System.Data.DataColumn dataColumn35;
        private System.Data.DataColumn dataDescriptionColumn;
        private System.Data.DataTable materialTable;
        private System.Data.DataColumn dataColumn19;
        private System.Data.DataColumn dataColumn20;
        private System.Data.DataColumn dataColumn33;
        private System.Data.DataColumn dataColumn46;
        private System.Data.DataColumn dataColumn36;
        private System.Data.DataTable unitsCBOTable;
        private System.Data.DataColumn dataColumn24;
        private System.Data.DataColumn dataColumn47;
        private System.Data.DataTable dataTable_CboDefaultSurface;
        private System.Data.DataColumn dataColumn_CboDefaultSurface_Prefix;
        private System.Data.DataTable dataTable_CboSupplier;
        private System.Data.DataColumn dataColumn_CboSupplier_Prefix;
        private System.Data.DataTable currencyCBOTable;
        private System.Data.DataColumn dataColumn30;
        private System.Data.DataColumn dataColumn31;
        private System.Data.DataColumn dataColumndbid;
        private System.Data.DataTable dataTable2;
        private System.Data.DataColumn dataColumn16;
        private System.Data.DataColumn dataColumn37;
        private System.Data.DataTable dataTable3;
        private System.Data.DataColumn dataColumn38;
        private System.Data.DataColumn dataColumn39;
        private System.Data.DataTable dataTable4;
        private System.Data.DataColumn dataColumn41;
        private System.Data.DataColumn dataColumn48;
        private System.Data.DataTable prPaletteCBOTab;
        private System.Data.DataColumn dataColumn42;
        private System.Data.DataColumn dataColumn43;
        private System.Data.DataTable TechnicalTable;
        private System.Data.DataColumn artIDTechColumn;
        private System.Data.DataColumn langTechColumn;
        private System.Data.DataColumn TextTechColumn;
        private System.Data.DataTable subArticleType;
        private System.Data.DataColumn itemNumberColumn;
        private System.Data.DataColumn itemTextColumn;
        private System.Windows.Forms.BindingSource bindingSourcePriceTable;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripPriceTable;
        private System.Windows.Forms.ToolStripMenuItem toolStripPricePaletteAppend;
        private System.Windows.Forms.ToolStripMenuItem toolStripPricePaletteRepeat;
        private System.Windows.Forms.ToolStripMenuItem toolStripPricePaletteDelete;
        private System.Windows.Forms.ToolStripMenuItem toolStripPricePackageUnitAppend;
        private System.Windows.Forms.ToolStripMenuItem toolStripPricePackageUnitEdit;
        private System.Windows.Forms.ToolStripMenuItem toolStripPricePackageUnitDelete;
        private System.Windows.Forms.BindingSource bindingSourcePriceTableComboBoxPalette;
        private System.Windows.Forms.DataGridViewComboBoxColumn palette;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnPrice_PU1;
    }
}
