using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;
using EvnoroComponents;
using HDialogs.CommonControls;
using HGraphicsViewer;

namespace HDialogs.GlassPanelTable
{
    public partial class Dlg_WU_GlassPanelTable
    {
        /// <summary>
        /// Creates the controls and lays out the basic data group and the head of the commercial
        /// data page; InitializeComponentPart2 to Part5 lay out the rest, in that order, and resume
        /// the layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbBasic = new GroupBox();
            this.tableLayoutPanel7 = new TableLayoutPanel();
            this.lDescription = new VelranexLabel();
            this.bEditDescription = new VelranexButton();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.rbPanel = new VelranexRadioButton();
            this.rbGlass = new VelranexRadioButton();
            this.rbDoorPanel = new VelranexRadioButton();
            this.rbAluminiumSheet = new VelranexRadioButton();
            this.lDataType = new VelranexLabel();
            this.picturePanel = new Panel();
            this.tpCommercialData = new TabPage();
            this.tableLayoutPanel11 = new TableLayoutPanel();
            this.tableLayoutPanel10 = new TableLayoutPanel();
            this.gbSupplier = new GroupBox();
            this.dbSupplierPicker = new DbPickerControl();
            this.gbCalculationVariable = new GroupBox();
            this.tplCalVar = new TableLayoutPanel();
            this.ctWeight = new Dlg_WU_CostType();
            this.ctPerimeter = new Dlg_WU_CostType();
            this.ctSurface = new Dlg_WU_CostType();
            this.lPerimeter = new VelranexLabel();
            this.lSurface = new VelranexLabel();
            this.lCost = new VelranexLabel();
            this.lWeight = new VelranexLabel();
            this.ctCost = new Dlg_WU_CostType();
            this.lSurchIrregShapedGlass = new VelranexLabel();
            this.lSurchOnSurface = new VelranexLabel();
            this.lSurchHWRatio = new VelranexLabel();
            this.ctSurchShapedGlass = new Dlg_WU_CostType();
            this.ctSurchSurface = new Dlg_WU_CostType();
            this.ctSurchHWRatio = new Dlg_WU_CostType();
            this.gbPriceTable = new GroupBox();
            this.tableLayoutPanel18 = new TableLayoutPanel();
            this.tableLayoutPanel19 = new TableLayoutPanel();
            this.priceSymbol6 = new VelranexLabel();
            this.rbPricePerSquare = new VelranexRadioButton();
            this.rbPriceTable = new VelranexRadioButton();
            this.bUpdatePrices = new VelranexButton();
            this.dtbPriceMeterSquare = new VelranexDecimalTextBox();
            this.dgvPriceTable = new VelranexDataGridView();
            this.tbDefinition = new TabPage();
            this.spGeneral = new SplitContainer();
            this.tlpGeneralPanel = new TableLayoutPanel();
            this.gbGeneral = new GroupBox();
            this.tlGeneral = new TableLayoutPanel();
            this.velranexLabel18 = new VelranexLabel();
            this.lGenWeight = new VelranexLabel();
            this.lMaxHWRatio = new VelranexLabel();
            this.lMaxWidthUnit = new VelranexLabel();
            this.lMaxHeightUnit = new VelranexLabel();
            this.lMinSurfaceUnit = new VelranexLabel();
            this.lMaxSurface = new VelranexLabel();
            this.lMaxHeight = new VelranexLabel();
            this.lMaxWidth = new VelranexLabel();
            this.lMinSurface = new VelranexLabel();
            this.lMaxSurfaceUnit = new VelranexLabel();
            this.tlpMaxHWRatio = new TableLayoutPanel();
            this.tbWRatio = new VelranexTextBox();
            this.lMaxHWRComma = new VelranexLabel();
            this.tbHRatio = new VelranexTextBox();
            this.lAmountOfPanes = new VelranexLabel();
            this.ntbAmount = new VelranexNumericTextBox();
            this.dtbWeight = new VelranexDecimalTextBox();
            this.dtbMinSurface = new VelranexDecimalTextBox();
            this.dtbMaxHeight = new VelranexDecimalTextBox();
            this.dtbMaxWidth = new VelranexDecimalTextBox();
            this.dtbMaxSurface = new VelranexDecimalTextBox();
            this.lTotalThickness = new VelranexLabel();
            this.dtbTotalThickness = new VelranexDecimalTextBox();
            this.lTotalThicknessV = new VelranexLabel();
            this.tlTotalThickness = new TableLayoutPanel();
            this.bCalculateThickness = new VelranexButton();
            this.tbTotalThicknessInput = new VelranexTextBox();
            this.gbGeneralView = new GroupBox();
            this.gvGeneralView = new HGraphicsViewerControl();
            this.tableLayoutPanel12 = new TableLayoutPanel();
            this.lOutside = new Label();
            this.tCompositions = new DevComponents.AdvTree.AdvTree();
            this.chName = new DevComponents.AdvTree.ColumnHeader();
            this.chThickness = new DevComponents.AdvTree.ColumnHeader();
            this.chMaterial = new DevComponents.AdvTree.ColumnHeader();
            this.chWeight = new DevComponents.AdvTree.ColumnHeader();
            this.chColor = new DevComponents.AdvTree.ColumnHeader();
            this.nodeConnector1 = new NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.lInsade = new Label();
            this.tbMain = new TabControl();
            this.tpTechnicalData = new TabPage();
            this.tlpTechnicalData = new TableLayoutPanel();
            this.gbSolarFactorUw = new GroupBox();
            this.dlgSolarFactorUw = new Dlg_WU_SolarFactorUv();
            this.pRightTechnicalData = new Panel();
            this.gbColor = new GroupBox();
            this.rbFromTableForGlass = new VelranexRadioButton();
            this.dbColorIdFromTable = new DbPickerControl();
            this.rbFromSystemForGlass = new VelranexRadioButton();
            this.tableLayoutPanel29 = new TableLayoutPanel();
            this.bColorChooserForGlass = new VelranexButton();
            this.colorPreviewForGlass = new Label();
            this.gbSurfaceFinishOnly = new GroupBox();
            this.gbPanel = new GroupBox();
            this.tableLayoutPanel30 = new TableLayoutPanel();
            this.cbSpacerPanel = new ComboBox();
            this.lGroove = new VelranexLabel();
            this.tbGroove = new VelranexTextBox();
            this.gbGlass = new GroupBox();
            this.tableLayoutPanel27 = new TableLayoutPanel();
            this.cbLowEmission = new VelranexCheckBox();
            this.lArmourType = new VelranexLabel();
            this.lSpacer = new VelranexLabel();
            this.cbArmored = new ComboBox();
            this.cbBreathingGlass = new VelranexCheckBox();
            this.cbSpacerGlass = new ComboBox();
            this.gbStatics = new GroupBox();
            this.tableLayoutPanel31 = new TableLayoutPanel();
            this.dtbDeflectionAbsolute = new VelranexDecimalTextBox();
            this.lLValue = new VelranexLabel();
            this.velranexLabel20 = new VelranexLabel();
            this.dtbDeflectionRelative = new VelranexDecimalTextBox();
            this.velranexLabel12 = new VelranexLabel();
            this.lEdgeDeflection = new VelranexLabel();
            this.tbDesigner = new TabPage();
            this.tsDesigner = new ToolStrip();
            this.tsbAddOutsideImage = new ToolStripButton();
            this.tsbAddInsideImage = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tsbRotateRearImage = new ToolStripButton();
            this.tsbMirrorRearImage = new ToolStripButton();
            this.tsbRemoveSelectedImage = new ToolStripButton();
            this.sHorizontalSpliter = new SplitContainer();
            this.gvPanelsViewer = new HGraphicsViewerControl();
            this.gvPanelsVerticalViewer = new HGraphicsViewerControl();
            this.tableLayoutPanel15 = new TableLayoutPanel();
            this.tlCommercialDataCurrency = new TableLayoutPanel();
            this.lStep = new VelranexLabel();
            this.lStepUnit = new VelranexLabel();
            this.tbStep = new VelranexTextBox();
            this.lPricePerSquare = new VelranexLabel();
            this.lCurrency = new VelranexLabel();
            this.cbCurrency = new ComboBox();
            this.lPrice = new VelranexLabel();
            this.rbPriceTypeSurface = new VelranexRadioButton();
            this.rbPriceTypePiece = new VelranexRadioButton();
            this.priceSymbol7 = new VelranexLabel();
            this.dtbPricePerSquare = new VelranexDecimalTextBox();
            this.gbAdditionalPrices = new GroupBox();
            this.tableLayoutPanel14 = new TableLayoutPanel();
            this.priceSymbol5 = new VelranexLabel();
            this.priceSymbol4 = new VelranexLabel();
            this.priceSymbol3 = new VelranexLabel();
            this.priceSymbol2 = new VelranexLabel();
            this.lAdditionalPriceM = new VelranexLabel();
            this.lAdditionalPriceKg = new VelranexLabel();
            this.lAdditionalPriceM2 = new VelranexLabel();
            this.lAdditionalPricePiece = new VelranexLabel();
            this.dtbComprehensivePrice = new VelranexDecimalTextBox();
            this.dtbAdditionalPricePerPiece = new VelranexDecimalTextBox();
            this.dtbAdditionalPricePerSquare = new VelranexDecimalTextBox();
            this.dtbAdditionalPricePerWeight = new VelranexDecimalTextBox();
            this.dtbAdditionalPricePerM = new VelranexDecimalTextBox();
            this.gbIrregularShapedGlass = new GroupBox();
            this.dbIrrShapePicker = new DbPickerControl();
            this.gbSurcharges = new GroupBox();
            this.slSurfaceSurcharge = new Dlg_WU_SurchargeLevel();
            this.slWHSurcharges = new Dlg_WU_SurchargeLevel();
            this.tbSurcharges = new TabControl();
            this.tpSurface = new TabPage();
            this.tpHeightWidthRatio = new TabPage();
            this.lSpacerType = new VelranexLabel();
            this.columnHeader1 = new DevComponents.AdvTree.ColumnHeader();
            this.cmColumnEdit = new ContextMenuStrip(this.components);
            this.tsAppendColumn = new ToolStripMenuItem();
            this.tsInserColumn = new ToolStripMenuItem();
            this.tlDeleteColumn = new ToolStripMenuItem();
            this.tsEditColumn = new ToolStripMenuItem();
            this.columnHeader2 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader3 = new DevComponents.AdvTree.ColumnHeader();
            this.cmAddColumnRow = new ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripMenuItem();
            this.columnHeader4 = new DevComponents.AdvTree.ColumnHeader();
            this.errorProvider = new ErrorProvider(this.components);
            this.columnHeader5 = new DevComponents.AdvTree.ColumnHeader();
            this.cmRowEdit = new ContextMenuStrip(this.components);
            this.tlAppendLine = new ToolStripMenuItem();
            this.tsInsertLine = new ToolStripMenuItem();
            this.tsNewLine = new ToolStripMenuItem();
            this.tsDeleteLine = new ToolStripMenuItem();
            this.tsRepeatLine = new ToolStripMenuItem();
            this.tsEditLine = new ToolStripMenuItem();
            this.compoundTreePopupMenu = new ContextMenuStrip(this.components);
            this.openFileDialog = new OpenFileDialog();
            this.chExtended = new DevComponents.AdvTree.ColumnHeader();
            this.lTotalThicknessVOutside = new VelranexLabel();
            this.tbTotalThicknessInputOutside = new VelranexTextBox();
            this.tbTotalThicknessInputInside = new VelranexTextBox();
            this.lTotalThicknessVInside = new VelranexLabel();
            this.lTotalThicknessVInsulation = new VelranexLabel();
            this.tbTotalThicknessInputInsulation = new VelranexTextBox();
            this.tbTotalThicknessOutput = new VelranexTextBox();
            this.tbTotalThicknessOutputOutside = new VelranexTextBox();
            this.tbTotalThicknessOutputInsulation = new VelranexTextBox();
            this.tbTotalThicknessOutputInside = new VelranexTextBox();
            this.ptPalettePriceTable = new Dlg_WU_PalettePriceTable();
            this.dbSurfaceFinish = new Dlg_WU_VariableOrSurfacePicker();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tbDescription = new VelranexTextBox();
            this.bEditor = new VelranexButton();
            this.bInformation = new VelranexButton();
            this.gbSurfaceFinishAndColor = new GroupBox();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.dbSurfaceFinishFromTable = new Dlg_WU_VariableOrSurfacePicker();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.bColorChooser = new VelranexButton();
            this.colorPreview = new Label();
            this.rbFromTable = new VelranexRadioButton();
            this.rbFromSystem = new VelranexRadioButton();
            this.toolTip = new ToolTip(this.components);
            this.tlCPrice = new TableLayoutPanel();
            this.dtbMinSurfaceToBeInvoiced = new VelranexDecimalTextBox();
            this.priceSymbol8 = new VelranexLabel();
            this.priceSymbol1 = new VelranexLabel();
            this.bComalu = new VelranexButton();
            this.rbMinSurfaceToBeInvoiced = new RadioButton();
            this.rbComprehensivePrice = new RadioButton();
            this.gbSummary = new GroupBox();
            this.tlpSummary = new TableLayoutPanel();
            this.lSummaryGlass = new Label();
            this.lSummaryTypeOfGlass = new Label();
            this.GRBOX_SwapingDimension = new GroupBox();
            this.CHK_Swaping = new CheckBox();
            this.radioButtonDummy = new RadioButton();
            this.label1 = new Label();
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.tableLayoutPanel8 = new TableLayoutPanel();
            this.tlCommercialDataCurrency1 = new TableLayoutPanel();
            this.tableLayoutPanel16 = new TableLayoutPanel();
            this.tableLayoutPanel20 = new TableLayoutPanel();
            this.tableLayoutPanel21 = new TableLayoutPanel();
            this.cbNumberPaintedFaces = new ComboBox();
            this.lNumberPaintedFaces = new VelranexLabel();
            this.pLeftTechnicalData = new TableLayoutPanel();
            this.tlOrderNumber = new TableLayoutPanel();
            this.IOrderNumber = new VelranexLabel();
            this.tbOrderNumber = new VelranexTextBox();
            this.gbBasic.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tpCommercialData.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            this.tableLayoutPanel15.SuspendLayout();
            this.tlCommercialDataCurrency.SuspendLayout();
            this.tlCommercialDataCurrency1.SuspendLayout();
            this.tableLayoutPanel16.SuspendLayout();
            this.tableLayoutPanel20.SuspendLayout();
            this.tableLayoutPanel21.SuspendLayout();
            this.tlCPrice.SuspendLayout();
            this.gbAdditionalPrices.SuspendLayout();
            this.tableLayoutPanel14.SuspendLayout();
            this.gbIrregularShapedGlass.SuspendLayout();
            this.gbSurcharges.SuspendLayout();
            this.tbSurcharges.SuspendLayout();
            this.tpSurface.SuspendLayout();
            this.tpHeightWidthRatio.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            this.gbSupplier.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.tlOrderNumber.SuspendLayout();
            this.gbCalculationVariable.SuspendLayout();
            this.tplCalVar.SuspendLayout();
            this.gbPriceTable.SuspendLayout();
            this.tableLayoutPanel18.SuspendLayout();
            this.tableLayoutPanel19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPriceTable)).BeginInit();
            this.cmAddColumnRow.SuspendLayout();
            this.tbDefinition.SuspendLayout();
            this.spGeneral.Panel1.SuspendLayout();
            this.spGeneral.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spGeneral)).BeginInit();
            this.spGeneral.SuspendLayout();
            this.tlpGeneralPanel.SuspendLayout();
            this.GRBOX_SwapingDimension.SuspendLayout();
            this.gbGeneral.SuspendLayout();
            this.tlGeneral.SuspendLayout();
            this.tlpMaxHWRatio.SuspendLayout();
            this.tlTotalThickness.SuspendLayout();
            this.gbGeneralView.SuspendLayout();
            this.gbSummary.SuspendLayout();
            this.tlpSummary.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tCompositions)).BeginInit();
            this.tbMain.SuspendLayout();
            this.tpTechnicalData.SuspendLayout();
            this.tlpTechnicalData.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.gbSurfaceFinishAndColor.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.gbColor.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel29.SuspendLayout();
            this.gbPanel.SuspendLayout();
            this.tableLayoutPanel30.SuspendLayout();
            this.gbSurfaceFinishOnly.SuspendLayout();
            this.gbGlass.SuspendLayout();
            this.tableLayoutPanel27.SuspendLayout();
            this.pLeftTechnicalData.SuspendLayout();
            this.gbSolarFactorUw.SuspendLayout();
            this.gbStatics.SuspendLayout();
            this.tableLayoutPanel31.SuspendLayout();
            this.tbDesigner.SuspendLayout();
            this.sHorizontalSpliter.Panel1.SuspendLayout();
            this.sHorizontalSpliter.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sHorizontalSpliter)).BeginInit();
            this.sHorizontalSpliter.SuspendLayout();
            this.tsDesigner.SuspendLayout();
            this.cmColumnEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.cmRowEdit.SuspendLayout();
            this.SuspendLayout();
            //
            // gbBasic
            //
            this.gbBasic.Controls.Add(this.tableLayoutPanel7);
            this.gbBasic.Dock = DockStyle.Top;
            this.gbBasic.Location = new Point(0, 0);
            this.gbBasic.Name = "gbBasic";
            this.gbBasic.Padding = new Padding(5);
            this.gbBasic.Size = new Size(849, 88);
            this.gbBasic.TabIndex = 0;
            this.gbBasic.TabStop = false;
            this.gbBasic.Text = "__Basic data";
            //
            // tableLayoutPanel7
            //
            this.tableLayoutPanel7.ColumnCount = 6;
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 64F));
            this.tableLayoutPanel7.Controls.Add(this.lDescription, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.tbDescription, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.bEditDescription, 2, 0);
            this.tableLayoutPanel7.Controls.Add(this.bEditor, 3, 0);
            this.tableLayoutPanel7.Controls.Add(this.bInformation, 4, 0);
            this.tableLayoutPanel7.Controls.Add(this.picturePanel, 5, 0);
            this.tableLayoutPanel7.Controls.Add(this.lDataType, 0, 1);
            this.tableLayoutPanel7.Controls.Add(this.tableLayoutPanel2, 1, 1);
            this.tableLayoutPanel7.SetColumnSpan(this.tableLayoutPanel2, 4);
            this.tableLayoutPanel7.SetRowSpan(this.picturePanel, 2);
            this.tableLayoutPanel7.Dock = DockStyle.Fill;
            this.tableLayoutPanel7.Location = new Point(5, 20);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 2;
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel7.Size = new Size(839, 63);
            this.tableLayoutPanel7.TabIndex = 0;
            //
            // lDescription
            //
            this.lDescription.AutoSize = true;
            this.lDescription.BackColor = Color.Transparent;
            this.lDescription.Dock = DockStyle.Fill;
            this.lDescription.ForeColor = Color.FromArgb(67, 67, 67);
            this.lDescription.Name = "lDescription";
            this.lDescription.TabIndex = 0;
            this.lDescription.Text = "__Description:";
            //
            // tbDescription
            //
            this.tbDescription.Dock = DockStyle.Fill;
            this.tbDescription.ForeColor = Color.FromArgb(67, 67, 67);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.TabIndex = 1;
            this.tbDescription.Leave += new System.EventHandler(this.tbDescription_Leave);
            //
            // bEditDescription
            //
            this.bEditDescription.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.bEditDescription.Name = "bEditDescription";
            this.bEditDescription.Size = new Size(24, 24);
            this.bEditDescription.TabIndex = 2;
            this.bEditDescription.Text = "...";
            this.bEditDescription.Click += new System.EventHandler(this.bEditDescription_Click);
            //
            // bEditor
            //
            this.bEditor.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.bEditor.Name = "bEditor";
            this.bEditor.Size = new Size(80, 24);
            this.bEditor.TabIndex = 3;
            this.bEditor.Text = "__Editor";
            this.bEditor.Click += new System.EventHandler(this.bEditor_Click);
            //
            // bInformation
            //
            this.bInformation.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.bInformation.Name = "bInformation";
            this.bInformation.Size = new Size(80, 24);
            this.bInformation.TabIndex = 4;
            this.bInformation.Text = "__Information";
            this.bInformation.Click += new System.EventHandler(this.bInformation_Click);
            //
            // picturePanel
            //
            this.picturePanel.Dock = DockStyle.Fill;
            this.picturePanel.Name = "picturePanel";
            this.picturePanel.TabIndex = 5;
            //
            // lDataType
            //
            this.lDataType.AutoSize = true;
            this.lDataType.BackColor = Color.Transparent;
            this.lDataType.Dock = DockStyle.Fill;
            this.lDataType.ForeColor = Color.FromArgb(67, 67, 67);
            this.lDataType.Name = "lDataType";
            this.lDataType.TabIndex = 6;
            this.lDataType.Text = "__Data type:";
            //
            // tableLayoutPanel2
            //
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.rbGlass, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.rbPanel, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.rbDoorPanel, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.rbAluminiumSheet, 3, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Margin = new Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.TabIndex = 7;
            //
            // rbGlass
            //
            this.rbGlass.AutoSize = true;
            this.rbGlass.BackColor = Color.Transparent;
            this.rbGlass.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbGlass.Name = "rbGlass";
            this.rbGlass.TabIndex = 0;
            this.rbGlass.Text = "__Glass";
            this.rbGlass.TextColor = Color.FromArgb(67, 67, 67);
            this.rbGlass.CheckedChanged += new System.EventHandler(this.rbGlass_CheckedChanged);
            //
            // rbPanel
            //
            this.rbPanel.AutoSize = true;
            this.rbPanel.BackColor = Color.Transparent;
            this.rbPanel.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbPanel.Name = "rbPanel";
            this.rbPanel.TabIndex = 1;
            this.rbPanel.Text = "__Panel";
            this.rbPanel.TextColor = Color.FromArgb(67, 67, 67);
            this.rbPanel.CheckedChanged += new System.EventHandler(this.rbPanel_CheckedChanged);
            //
            // rbDoorPanel
            //
            this.rbDoorPanel.AutoSize = true;
            this.rbDoorPanel.BackColor = Color.Transparent;
            this.rbDoorPanel.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbDoorPanel.Name = "rbDoorPanel";
            this.rbDoorPanel.TabIndex = 2;
            this.rbDoorPanel.Text = "__Door panel";
            this.rbDoorPanel.TextColor = Color.FromArgb(67, 67, 67);
            this.rbDoorPanel.CheckedChanged += new System.EventHandler(this.rbDoorPanel_CheckedChanged);
            //
            // rbAluminiumSheet
            //
            this.rbAluminiumSheet.AutoSize = true;
            this.rbAluminiumSheet.BackColor = Color.Transparent;
            this.rbAluminiumSheet.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbAluminiumSheet.Name = "rbAluminiumSheet";
            this.rbAluminiumSheet.TabIndex = 3;
            this.rbAluminiumSheet.Text = "__Aluminium sheet";
            this.rbAluminiumSheet.TextColor = Color.FromArgb(67, 67, 67);
            this.rbAluminiumSheet.CheckedChanged += new System.EventHandler(this.rbAluminiumSheet_CheckedChanged);
            this.rbAluminiumSheet.CheckedChanging += new DevComponents.DotNetBar.Controls.CheckBoxXChangeEventHandler(this.rbAluminiumSheet_CheckedChanging);
            //
            // tpCommercialData
            //
            this.tpCommercialData.AutoScroll = true;
            this.tpCommercialData.Controls.Add(this.tableLayoutPanel11);
            this.tpCommercialData.Location = new Point(4, 25);
            this.tpCommercialData.Name = "tpCommercialData";
            this.tpCommercialData.Size = new Size(841, 544);
            this.tpCommercialData.TabIndex = 1;
            this.tpCommercialData.Text = "__Commercial data";
            this.tpCommercialData.UseVisualStyleBackColor = true;
            //
            // tableLayoutPanel11
            //
            this.tableLayoutPanel11.AutoSize = true;
            this.tableLayoutPanel11.ColumnCount = 2;
            this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 398F));
            this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel11.Controls.Add(this.tableLayoutPanel15, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.tableLayoutPanel10, 1, 0);
            this.tableLayoutPanel11.Dock = DockStyle.Top;
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.RowCount = 1;
            this.tableLayoutPanel11.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel11.Size = new Size(908, 888);
            this.tableLayoutPanel11.TabIndex = 0;
            //
            // tableLayoutPanel15
            //
            this.tableLayoutPanel15.AutoSize = true;
            this.tableLayoutPanel15.ColumnCount = 1;
            this.tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel15.Controls.Add(this.tlCommercialDataCurrency, 0, 0);
            this.tableLayoutPanel15.Controls.Add(this.gbAdditionalPrices, 0, 1);
            this.tableLayoutPanel15.Controls.Add(this.gbIrregularShapedGlass, 0, 2);
            this.tableLayoutPanel15.Controls.Add(this.gbSurcharges, 0, 3);
            this.tableLayoutPanel15.Controls.Add(this.ptPalettePriceTable, 0, 4);
            this.tableLayoutPanel15.Dock = DockStyle.Fill;
            this.tableLayoutPanel15.Location = new Point(3, 3);
            this.tableLayoutPanel15.Name = "tableLayoutPanel15";
            this.tableLayoutPanel15.RowCount = 6;
            for (int row = 0; row < 6; row++)
                this.tableLayoutPanel15.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel15.Size = new Size(392, 882);
            this.tableLayoutPanel15.TabIndex = 0;
            //
            // tlCommercialDataCurrency
            //
            this.tlCommercialDataCurrency.AutoSize = true;
            this.tlCommercialDataCurrency.ColumnCount = 1;
            this.tlCommercialDataCurrency.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlCommercialDataCurrency.Controls.Add(this.tlCommercialDataCurrency1, 0, 0);
            this.tlCommercialDataCurrency.Controls.Add(this.tableLayoutPanel16, 0, 1);
            this.tlCommercialDataCurrency.Controls.Add(this.tableLayoutPanel20, 0, 2);
            this.tlCommercialDataCurrency.Controls.Add(this.tableLayoutPanel21, 0, 3);
            this.tlCommercialDataCurrency.Controls.Add(this.tlCPrice, 0, 4);
            this.tlCommercialDataCurrency.Dock = DockStyle.Fill;
            this.tlCommercialDataCurrency.Location = new Point(3, 3);
            this.tlCommercialDataCurrency.Name = "tlCommercialDataCurrency";
            this.tlCommercialDataCurrency.RowCount = 5;
            for (int row = 0; row < 5; row++)
                this.tlCommercialDataCurrency.RowStyles.Add(new RowStyle());
            this.tlCommercialDataCurrency.Size = new Size(386, 198);
            this.tlCommercialDataCurrency.TabIndex = 0;
            //
            // tlCommercialDataCurrency1
            //
            this.tlCommercialDataCurrency1.AutoSize = true;
            this.tlCommercialDataCurrency1.ColumnCount = 3;
            this.tlCommercialDataCurrency1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tlCommercialDataCurrency1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlCommercialDataCurrency1.ColumnStyles.Add(new ColumnStyle());
            this.tlCommercialDataCurrency1.Controls.Add(this.lCurrency, 0, 0);
            this.tlCommercialDataCurrency1.Controls.Add(this.cbCurrency, 1, 0);
            this.tlCommercialDataCurrency1.Controls.Add(this.radioButtonDummy, 2, 0);
            this.tlCommercialDataCurrency1.Dock = DockStyle.Fill;
            this.tlCommercialDataCurrency1.Margin = new Padding(0);
            this.tlCommercialDataCurrency1.Name = "tlCommercialDataCurrency1";
            this.tlCommercialDataCurrency1.RowCount = 1;
            this.tlCommercialDataCurrency1.RowStyles.Add(new RowStyle());
            this.tlCommercialDataCurrency1.TabIndex = 0;
            //
            // lCurrency
            //
            this.lCurrency.AutoSize = true;
            this.lCurrency.BackColor = Color.Transparent;
            this.lCurrency.Dock = DockStyle.Fill;
            this.lCurrency.ForeColor = Color.FromArgb(67, 67, 67);
            this.lCurrency.Name = "lCurrency";
            this.lCurrency.TabIndex = 0;
            this.lCurrency.Text = "__Currency:";
            //
            // cbCurrency
            //
            this.cbCurrency.Dock = DockStyle.Fill;
            this.cbCurrency.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCurrency.FormattingEnabled = true;
            this.cbCurrency.Name = "cbCurrency";
            this.cbCurrency.TabIndex = 1;
            this.cbCurrency.SelectedIndexChanged += new System.EventHandler(this.cbCurrency_SelectedIndexChanged);
            //
            // radioButtonDummy
            //
            this.radioButtonDummy.Name = "radioButtonDummy";
            this.radioButtonDummy.Size = new Size(0, 0);
            this.radioButtonDummy.TabStop = false;
            this.radioButtonDummy.Visible = false;
            //
            // tableLayoutPanel16
            //
            this.tableLayoutPanel16.AutoSize = true;
            this.tableLayoutPanel16.ColumnCount = 3;
            this.tableLayoutPanel16.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanel16.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel16.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel16.Controls.Add(this.lPrice, 0, 0);
            this.tableLayoutPanel16.Controls.Add(this.rbPriceTypeSurface, 1, 0);
            this.tableLayoutPanel16.Controls.Add(this.rbPriceTypePiece, 2, 0);
            this.tableLayoutPanel16.Dock = DockStyle.Fill;
            this.tableLayoutPanel16.Margin = new Padding(0);
            this.tableLayoutPanel16.Name = "tableLayoutPanel16";
            this.tableLayoutPanel16.RowCount = 1;
            this.tableLayoutPanel16.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel16.TabIndex = 1;
            //
            // lPrice
            //
            this.lPrice.AutoSize = true;
            this.lPrice.BackColor = Color.Transparent;
            this.lPrice.Dock = DockStyle.Fill;
            this.lPrice.ForeColor = Color.FromArgb(67, 67, 67);
            this.lPrice.Name = "lPrice";
            this.lPrice.TabIndex = 0;
            this.lPrice.Text = "__Price:";
            //
            // rbPriceTypeSurface
            //
            this.rbPriceTypeSurface.AutoSize = true;
            this.rbPriceTypeSurface.BackColor = Color.Transparent;
            this.rbPriceTypeSurface.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbPriceTypeSurface.Name = "rbPriceTypeSurface";
            this.rbPriceTypeSurface.TabIndex = 1;
            this.rbPriceTypeSurface.Text = "__Surface";
            this.rbPriceTypeSurface.TextColor = Color.FromArgb(67, 67, 67);
            this.rbPriceTypeSurface.CheckedChanged += new System.EventHandler(this.rbPriceTypeSurface_CheckedChanged);
            //
            // rbPriceTypePiece
            //
            this.rbPriceTypePiece.AutoSize = true;
            this.rbPriceTypePiece.BackColor = Color.Transparent;
            this.rbPriceTypePiece.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbPriceTypePiece.Name = "rbPriceTypePiece";
            this.rbPriceTypePiece.TabIndex = 2;
            this.rbPriceTypePiece.Text = "__Piece";
            this.rbPriceTypePiece.TextColor = Color.FromArgb(67, 67, 67);
            this.rbPriceTypePiece.CheckedChanged += new System.EventHandler(this.rbPriceTypePiece_CheckedChanged);
            //
            // tableLayoutPanel20
            //
            this.tableLayoutPanel20.AutoSize = true;
            this.tableLayoutPanel20.ColumnCount = 3;
            this.tableLayoutPanel20.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanel20.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel20.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel20.Controls.Add(this.lPricePerSquare, 0, 0);
            this.tableLayoutPanel20.Controls.Add(this.dtbPricePerSquare, 1, 0);
            this.tableLayoutPanel20.Controls.Add(this.priceSymbol7, 2, 0);
            this.tableLayoutPanel20.Dock = DockStyle.Fill;
            this.tableLayoutPanel20.Margin = new Padding(0);
            this.tableLayoutPanel20.Name = "tableLayoutPanel20";
            this.tableLayoutPanel20.RowCount = 1;
            this.tableLayoutPanel20.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel20.TabIndex = 2;
            //
            // lPricePerSquare
            //
            this.lPricePerSquare.AutoSize = true;
            this.lPricePerSquare.BackColor = Color.Transparent;
            this.lPricePerSquare.Dock = DockStyle.Fill;
            this.lPricePerSquare.ForeColor = Color.FromArgb(67, 67, 67);
            this.lPricePerSquare.Name = "lPricePerSquare";
            this.lPricePerSquare.TabIndex = 0;
            this.lPricePerSquare.Text = "__Price /m²:";
            //
            // dtbPricePerSquare
            //
            this.dtbPricePerSquare.ForeColor = Color.FromArgb(67, 67, 67);
            this.dtbPricePerSquare.Name = "dtbPricePerSquare";
            this.dtbPricePerSquare.Size = new Size(100, 22);
            this.dtbPricePerSquare.TabIndex = 1;
            this.dtbPricePerSquare.Value = 0;
            //
            // priceSymbol7
            //
            this.priceSymbol7.AutoSize = true;
            this.priceSymbol7.BackColor = Color.Transparent;
            this.priceSymbol7.ForeColor = Color.FromArgb(67, 67, 67);
            this.priceSymbol7.Name = "priceSymbol7";
            this.priceSymbol7.TabIndex = 2;
            //
            // tableLayoutPanel21
            //
            this.tableLayoutPanel21.AutoSize = true;
            this.tableLayoutPanel21.ColumnCount = 3;
            this.tableLayoutPanel21.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanel21.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel21.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel21.Controls.Add(this.lStep, 0, 0);
            this.tableLayoutPanel21.Controls.Add(this.tbStep, 1, 0);
            this.tableLayoutPanel21.Controls.Add(this.lStepUnit, 2, 0);
            this.tableLayoutPanel21.Dock = DockStyle.Fill;
            this.tableLayoutPanel21.Margin = new Padding(0);
            this.tableLayoutPanel21.Name = "tableLayoutPanel21";
            this.tableLayoutPanel21.RowCount = 2;
            //
            // lStep
            //
            this.lStep.AutoSize = true;
            this.lStep.BackColor = Color.Transparent;
            this.lStep.Dock = DockStyle.Fill;
            this.lStep.ForeColor = Color.FromArgb(67, 67, 67);
            this.lStep.Name = "lStep";
            this.lStep.TabIndex = 49;
            this.lStep.Text = "__Step:";
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }
    }
}
