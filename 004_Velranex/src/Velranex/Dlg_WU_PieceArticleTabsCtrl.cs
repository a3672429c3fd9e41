/*
 * Builds the first part of this control's designer layout, creating every control, table and menu
 * before InitializeComponentPart2 through Part5 continue the setup.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using HDialogs;
using HDialogsControllers;

namespace Velranex
{
    public partial class Dlg_WU_PieceArticleTabsCtrl : System.Windows.Forms.UserControl, IDlg_WU_ManagedAncestorEdit, IDlg_WU_ManagedAncestor, IDlg_WU_SaveControlsConfiguration
    {
		/// <summary>
		/// Layout stays suspended after this body ends, because the later parts configure objects
		/// created here.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.btnCountryFlag = new System.Windows.Forms.Button();
			this.btnEditDescription = new System.Windows.Forms.Button();
			this.btnHistory = new System.Windows.Forms.Button();
			this.DRW_SmalPicture = new System.Windows.Forms.PictureBox();
			this.GBX_TechnicalData = new System.Windows.Forms.GroupBox();
			this.TXT_TechnicalData = new System.Windows.Forms.TextBox();
			this.RT_Technical = new System.Windows.Forms.RichTextBox();
			this.contextMenuStripTechnicalData = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripTechFont = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechFontStandart1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechFontStandart2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechFontStandart3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechFontStandart4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechHeight = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechHeight1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechHeight2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechHeight3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechHeight4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechBold = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechItalic = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechUnderlined = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechCrossline = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechForColor = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechCut = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechClear = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage0 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage5 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage6 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage7 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage8 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage9 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage10 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage11 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage12 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage13 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage14 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage15 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage16 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage17 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage18 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage19 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage20 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage21 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage22 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage23 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage24 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLanguage26 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechSaveToFile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTechLoadFromFile = new System.Windows.Forms.ToolStripMenuItem();
			this.bindingSourceTechnicalData = new System.Windows.Forms.BindingSource(this.components);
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
			this.ArticleTemplateTypeMain = new System.Data.DataColumn();
			this.ArticleIsTemplateMain = new System.Data.DataColumn();
			this.ArticleCanBeMirroredMain = new System.Data.DataColumn();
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
			this.templateType = new System.Data.DataTable();
			this.itemTypeNumberColumn = new System.Data.DataColumn();
			this.itemTypeDescriptionColumn = new System.Data.DataColumn();
			this.subArticleType = new System.Data.DataTable();
			this.itemNumberColumn = new System.Data.DataColumn();
			this.itemTextColumn = new System.Data.DataColumn();
			this.GBX_SupplierCurrency = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
			this.CBX_SupplierPrefix = new EvnoroComponents.VelranexComboBox();
			this.TXT_SupplierCode = new System.Windows.Forms.TextBox();
			this.CKB_UseArtkey = new System.Windows.Forms.CheckBox();
			this.BTN_ComAluInfo = new System.Windows.Forms.Button();
			this.CKB_OutputArticleNumberSuffixColor = new System.Windows.Forms.CheckBox();
			this.LBL_Supplier = new System.Windows.Forms.Label();
			this.CKB_OutputArticleNumberSuffixPU = new System.Windows.Forms.CheckBox();
			this.LBL_Currency = new System.Windows.Forms.Label();
			this.CBX_Currency = new EvnoroComponents.VelranexComboBox();
			this.BTN_EditSupplier = new System.Windows.Forms.Button();
			this.BTN_SelectSupplier = new System.Windows.Forms.Button();
			this.LBL_SupllierDescription = new System.Windows.Forms.TextBox();
			this.GBX_SurfaceFinish = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.TXT_SurfaceFinishIDCode = new System.Windows.Forms.TextBox();
			this.CBX_DefaultSurfaceFinish = new EvnoroComponents.VelranexComboBox();
			this.BTN_SelectSurfaceFinish = new System.Windows.Forms.Button();
			this.BTN_SurfaceFinishMatchingTable = new System.Windows.Forms.Button();
			this.TXT_SurfaceFinishOrderCode = new System.Windows.Forms.TextBox();
			this.CBX_SubArticleType = new EvnoroComponents.VelranexComboBox();
			this.LBL_SerieCode = new System.Windows.Forms.Label();
			this.TXT_SurfaceDescription = new System.Windows.Forms.TextBox();
			this.TXT_SeriesCode = new System.Windows.Forms.TextBox();
			this.LBL_OrderNumber = new System.Windows.Forms.Label();
			this.TXT_OrderNumber = new System.Windows.Forms.TextBox();
			this.TXT_CalculationVariableSufix = new System.Windows.Forms.TextBox();
			this.LBL_DefaultSurfaceFinish = new System.Windows.Forms.Label();
			this.LBL_CalculationVariable = new System.Windows.Forms.Label();
			this.CBX_UnitQuantity = new EvnoroComponents.VelranexComboBox();
			this.TXT_CalculationVariablePrefix = new System.Windows.Forms.TextBox();
			this.LBL_UnitQantity = new System.Windows.Forms.Label();
			this.CBX_CalculationVariable = new EvnoroComponents.VelranexComboBox();
			this.LBL_SubArticleType = new System.Windows.Forms.Label();
			this.TXT_Description = new System.Windows.Forms.TextBox();
			this.GBX_TimeAssignment = new System.Windows.Forms.GroupBox();
			this.DGV_TimeAssignment = new System.Windows.Forms.DataGridView();
			this.contextMenuStripTimeTable = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripTimeInsert = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTimeAppend = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTimeDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTimeCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.bindingSourceTimeTable = new System.Windows.Forms.BindingSource(this.components);
			this.GBX_Material = new System.Windows.Forms.GroupBox();
			this.contextMenuStripMaterialTable = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMaterialInsert = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMaterialAppend = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMaterialDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMaterialCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.PNL_Weight = new System.Windows.Forms.TableLayoutPanel();
			this.TXT_Weight = new EvnoroComponents.VelranexNumericTextBox();
			this.LBL_Weight = new System.Windows.Forms.Label();
			this.DGV_Material = new System.Windows.Forms.DataGridView();
			this.bindingSourceMaterialTable = new System.Windows.Forms.BindingSource(this.components);
			this.GBX_Prices = new System.Windows.Forms.GroupBox();
			this.DGV_PalettePricesList = new System.Windows.Forms.DataGridView();
			this.palette = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.bindingSourcePriceTableComboBoxPalette = new System.Windows.Forms.BindingSource(this.components);
			this.dataGridViewTextBoxColumnPrice_PaletteId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumnPrice_ArtId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumnPrice_Palette = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumnPrice_PU1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bindingSourcePriceTable = new System.Windows.Forms.BindingSource(this.components);
			this.lblArticle = new System.Windows.Forms.Label();
			this.TXT_ArticleNumber = new System.Windows.Forms.TextBox();
			this.LBL_Description = new System.Windows.Forms.Label();
			this.panelEx4 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.LBL_lCoordinates = new System.Windows.Forms.Label();
			this.GBX_DXFView = new System.Windows.Forms.GroupBox();
			this.contextMenuStripLookupTable = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.viewFromFrontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewFromBackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewFromRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewFromLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewFromTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewFromBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.GBX_DXFSelection = new System.Windows.Forms.GroupBox();
			this.GBX_DataImport = new System.Windows.Forms.GroupBox();
			this.buttonRemoveCurrentView = new System.Windows.Forms.Button();
			this.CBX_Dxf = new EvnoroComponents.VelranexComboBox();
			this.BTN_EditLoadDxf = new System.Windows.Forms.Button();
			this.groupBoxTransformation = new System.Windows.Forms.GroupBox();
			this.LBL_Move = new System.Windows.Forms.Label();
			this.BTN_Translaton = new System.Windows.Forms.Button();
			this.TXT_TranslationY = new System.Windows.Forms.TextBox();
			this.TXT_TranslationX = new System.Windows.Forms.TextBox();
			this.LBL_RotateAxis = new System.Windows.Forms.Label();
			this.TXT_RotateAxis = new System.Windows.Forms.TextBox();
			this.BTN_MirrorY = new System.Windows.Forms.Button();
			this.BTN_Rotate = new System.Windows.Forms.Button();
			this.BTN_MirrorX = new System.Windows.Forms.Button();
			this.LBL_Mirror = new System.Windows.Forms.Label();
			this.CBX_DxfViewSelection = new EvnoroComponents.VelranexComboBox();
			this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
			this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
			this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
			this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
			this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
			this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
			this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
			this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
			this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.cutToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.copyToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.pasteToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.Cancel = new System.Windows.Forms.ToolStripButton();
			this.bindingSourceMaterialTableComboBoxMaterial = new System.Windows.Forms.BindingSource(this.components);
			this.bindingSourceTimeTableComboBoxCalcVar = new System.Windows.Forms.BindingSource(this.components);
			this.paletteID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
			this.panelFill = new System.Windows.Forms.Panel();
			this.contextMenuStripPriceTable = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripPricePaletteAppend = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripPricePaletteRepeat = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripPricePaletteDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripPricePackageUnitAppend = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripPricePackageUnitEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripPricePackageUnitDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.ItemFront = new DevComponents.Editors.ComboItem();
			this.ItemBack = new DevComponents.Editors.ComboItem();
			this.ItemRight = new DevComponents.Editors.ComboItem();
			this.ItemLeft = new DevComponents.Editors.ComboItem();
			this.ItemTop = new DevComponents.Editors.ComboItem();
			this.ItemBottom = new DevComponents.Editors.ComboItem();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.TBC_MainData = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
			this.btnRemoveImage = new System.Windows.Forms.Button();
			this.btnOpenImagePreview = new System.Windows.Forms.Button();
			this.btnLoadImage = new System.Windows.Forms.Button();
			this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.textBoxTemplateType = new System.Windows.Forms.TextBox();
			this.CBX_TemplateType = new EvnoroComponents.VelranexComboBox();
			this.buttonTemplateTypeTree = new System.Windows.Forms.Button();
			this.CKB_IsTemplate = new System.Windows.Forms.CheckBox();
			this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
			this.LBL_TemplateType = new System.Windows.Forms.Label();
			this.tableLayoutPanel13 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.TBC_3DRepresentation = new System.Windows.Forms.TabPage();
			this.splitContainerViews = new System.Windows.Forms.SplitContainer();
			this.panel_IPA = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.DRW_SmalPicture)).BeginInit();
			this.GBX_TechnicalData.SuspendLayout();
			this.contextMenuStripTechnicalData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceTechnicalData)).BeginInit();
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
			((System.ComponentModel.ISupportInitialize)(this.templateType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.subArticleType)).BeginInit();
			this.GBX_SupplierCurrency.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			this.tableLayoutPanel6.SuspendLayout();
			this.GBX_SurfaceFinish.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.GBX_TimeAssignment.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DGV_TimeAssignment)).BeginInit();
			this.contextMenuStripTimeTable.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceTimeTable)).BeginInit();
			this.GBX_Material.SuspendLayout();
			this.contextMenuStripMaterialTable.SuspendLayout();
			this.PNL_Weight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DGV_Material)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceMaterialTable)).BeginInit();
			this.GBX_Prices.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DGV_PalettePricesList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourcePriceTableComboBoxPalette)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourcePriceTable)).BeginInit();
			this.panelEx4.SuspendLayout();
			this.GBX_DXFView.SuspendLayout();
			this.contextMenuStripLookupTable.SuspendLayout();
			this.GBX_DXFSelection.SuspendLayout();
			this.GBX_DataImport.SuspendLayout();
			this.groupBoxTransformation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceMaterialTableComboBoxMaterial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceTimeTableComboBoxCalcVar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
			this.contextMenuStripPriceTable.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.TBC_MainData.SuspendLayout();
			this.tableLayoutPanel12.SuspendLayout();
			this.tableLayoutPanel11.SuspendLayout();
			this.tableLayoutPanel10.SuspendLayout();
			this.tableLayoutPanel8.SuspendLayout();
			this.tableLayoutPanel9.SuspendLayout();
			this.panel2.SuspendLayout();
			this.tableLayoutPanel7.SuspendLayout();
			this.tableLayoutPanel13.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.TBC_3DRepresentation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerViews)).BeginInit();
			this.splitContainerViews.Panel1.SuspendLayout();
			this.splitContainerViews.Panel2.SuspendLayout();
			this.splitContainerViews.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCountryFlag
			// 
			this.btnCountryFlag.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnCountryFlag.AutoSize = true;
			this.btnCountryFlag.BackColor = System.Drawing.Color.Transparent;
			this.btnCountryFlag.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnCountryFlag.Location = new System.Drawing.Point(3, 3);
			this.btnCountryFlag.MaximumSize = new System.Drawing.Size(20, 20);
			this.btnCountryFlag.MinimumSize = new System.Drawing.Size(20, 20);
			this.btnCountryFlag.Name = "btnCountryFlag";
			this.btnCountryFlag.Size = new System.Drawing.Size(20, 20);
			this.btnCountryFlag.TabIndex = 1;
			this.btnCountryFlag.TabStop = false;
			this.btnCountryFlag.UseVisualStyleBackColor = false;
			this.btnCountryFlag.Click += new System.EventHandler(this.btnCountryFlag_Click);
			// 
			// btnEditDescription
			// 
			this.btnEditDescription.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnEditDescription.AutoSize = true;
			this.btnEditDescription.BackColor = System.Drawing.Color.Transparent;
			this.btnEditDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnEditDescription.Location = new System.Drawing.Point(3, 29);
			this.btnEditDescription.MaximumSize = new System.Drawing.Size(20, 20);
			this.btnEditDescription.MinimumSize = new System.Drawing.Size(20, 20);
			this.btnEditDescription.Name = "btnEditDescription";
			this.btnEditDescription.Size = new System.Drawing.Size(20, 20);
			this.btnEditDescription.TabIndex = 1;
			this.btnEditDescription.UseVisualStyleBackColor = false;
			this.btnEditDescription.Click += new System.EventHandler(this.btnEditDescription_Click);
			// 
			// btnHistory
			// 
			this.btnHistory.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnHistory.AutoSize = true;
			this.btnHistory.BackColor = System.Drawing.Color.Transparent;
			this.btnHistory.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnHistory.Location = new System.Drawing.Point(3, 3);
			this.btnHistory.MaximumSize = new System.Drawing.Size(24, 0);
			this.btnHistory.MinimumSize = new System.Drawing.Size(20, 20);
			this.btnHistory.Name = "btnHistory";
			this.btnHistory.Size = new System.Drawing.Size(20, 20);
			this.btnHistory.TabIndex = 0;
			this.btnHistory.TabStop = false;
			this.btnHistory.UseVisualStyleBackColor = false;
			this.btnHistory.Click += new System.EventHandler(this.btnHistory_Click);
			// 
			// DRW_SmalPicture
			// 
			this.DRW_SmalPicture.BackColor = System.Drawing.Color.Transparent;
			this.DRW_SmalPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.DRW_SmalPicture.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DRW_SmalPicture.Location = new System.Drawing.Point(818, 3);
			this.DRW_SmalPicture.Name = "DRW_SmalPicture";
			this.DRW_SmalPicture.Size = new System.Drawing.Size(217, 132);
			this.DRW_SmalPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.DRW_SmalPicture.TabIndex = 49;
			this.DRW_SmalPicture.TabStop = false;
			this.DRW_SmalPicture.DoubleClick += new System.EventHandler(this.DRW_SmalPicture_DoubleClick);
			// 
			// GBX_TechnicalData
			// 
			this.GBX_TechnicalData.AutoSize = true;
			this.GBX_TechnicalData.BackColor = System.Drawing.Color.Transparent;
			this.GBX_TechnicalData.Controls.Add(this.TXT_TechnicalData);
			this.GBX_TechnicalData.Controls.Add(this.RT_Technical);
			this.GBX_TechnicalData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GBX_TechnicalData.Location = new System.Drawing.Point(3, 224);
			this.GBX_TechnicalData.MinimumSize = new System.Drawing.Size(0, 120);
			this.GBX_TechnicalData.Name = "GBX_TechnicalData";
			this.GBX_TechnicalData.Size = new System.Drawing.Size(629, 120);
			this.GBX_TechnicalData.TabIndex = 9;
			this.GBX_TechnicalData.TabStop = false;
			this.GBX_TechnicalData.Text = "_Technical data";
			// 
			// TXT_TechnicalData
			// 
			this.TXT_TechnicalData.BackColor = System.Drawing.SystemColors.Window;
			this.TXT_TechnicalData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TXT_TechnicalData.ForeColor = System.Drawing.SystemColors.WindowText;
			this.TXT_TechnicalData.Location = new System.Drawing.Point(3, 16);
			this.TXT_TechnicalData.MinimumSize = new System.Drawing.Size(0, 20);
			this.TXT_TechnicalData.Multiline = true;
			this.TXT_TechnicalData.Name = "TXT_TechnicalData";
			this.TXT_TechnicalData.Size = new System.Drawing.Size(623, 101);
			this.TXT_TechnicalData.TabIndex = 0;
			this.TXT_TechnicalData.Visible = false;
			this.TXT_TechnicalData.WordWrap = false;
			// 
			// RT_Technical
			// 
			this.RT_Technical.AcceptsTab = true;
			this.RT_Technical.BackColor = System.Drawing.SystemColors.Window;
			this.RT_Technical.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.RT_Technical.ContextMenuStrip = this.contextMenuStripTechnicalData;
			this.RT_Technical.DataBindings.Add(new System.Windows.Forms.Binding("Rtf", this.bindingSourceTechnicalData, "text", true));
			this.RT_Technical.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RT_Technical.Location = new System.Drawing.Point(3, 16);
			this.RT_Technical.Name = "RT_Technical";
			this.RT_Technical.Size = new System.Drawing.Size(623, 101);
			this.RT_Technical.TabIndex = 3;
			this.RT_Technical.Text = "";
			this.RT_Technical.TextChanged += new System.EventHandler(this.RT_Technical_Leave);
			this.RT_Technical.Leave += new System.EventHandler(this.RT_Technical_Leave);
			// 
			// contextMenuStripTechnicalData
			// 
			this.contextMenuStripTechnicalData.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTechFont,
            this.toolStripTechHeight,
            this.toolStripTechBold,
            this.toolStripTechItalic,
            this.toolStripTechUnderlined,
            this.toolStripTechCrossline,
            this.toolStripTechForColor,
            this.toolStripTechCut,
            this.toolStripCopy,
            this.toolStripPaste,
            this.toolStripTechUndo,
            this.toolStripTechRedo,
            this.toolStripTechSelectAll,
            this.toolStripTechClear,
            this.toolStripTechLanguage,
            this.toolStripTechSaveToFile,
            this.toolStripTechLoadFromFile});
			this.contextMenuStripTechnicalData.Name = "contextMenuStripTechData";
			this.contextMenuStripTechnicalData.Size = new System.Drawing.Size(161, 378);
			// 
			// toolStripTechFont
			// 
			this.toolStripTechFont.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTechFontStandart1,
            this.toolStripTechFontStandart2,
            this.toolStripTechFontStandart3,
            this.toolStripTechFontStandart4});
			this.toolStripTechFont.Name = "toolStripTechFont";
			this.toolStripTechFont.Size = new System.Drawing.Size(160, 22);
			this.toolStripTechFont.Text = "Font";
			this.toolStripTechFont.Click += new System.EventHandler(this.toolStripTechFont_Click);
			// 
			// toolStripTechFontStandart1
			// 
			this.toolStripTechFontStandart1.Name = "toolStripTechFontStandart1";
			this.toolStripTechFontStandart1.Size = new System.Drawing.Size(130, 22);
			this.toolStripTechFontStandart1.Text = "Standard 1";
			this.toolStripTechFontStandart1.Click += new System.EventHandler(this.toolStripTechFontStandart1_Click);
			// 
			// toolStripTechFontStandart2
			// 
			this.toolStripTechFontStandart2.Name = "toolStripTechFontStandart2";
			this.toolStripTechFontStandart2.Size = new System.Drawing.Size(130, 22);
			this.toolStripTechFontStandart2.Text = "Standard 2";
			this.toolStripTechFontStandart2.Click += new System.EventHandler(this.toolStripTechFontStandart2_Click);
			// 
			// toolStripTechFontStandart3
			// 
			this.toolStripTechFontStandart3.Name = "toolStripTechFontStandart3";
			this.toolStripTechFontStandart3.Size = new System.Drawing.Size(130, 22);
			this.toolStripTechFontStandart3.Text = "Standard 3";
			this.toolStripTechFontStandart3.Click += new System.EventHandler(this.toolStripTechFontStandart3_Click);
			// 
			// toolStripTechFontStandart4
			// 
			this.toolStripTechFontStandart4.Name = "toolStripTechFontStandart4";
			this.toolStripTechFontStandart4.Size = new System.Drawing.Size(130, 22);
			this.toolStripTechFontStandart4.Text = "Standard 4";
			this.toolStripTechFontStandart4.Click += new System.EventHandler(this.toolStripTechFontStandart4_Click);
			// 
			// toolStripTechHeight
			// 
			this.toolStripTechHeight.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTechHeight1,
            this.toolStripTechHeight2,
            this.toolStripTechHeight3,
            this.toolStripTechHeight4});
			this.toolStripTechHeight.Name = "toolStripTechHeight";
			this.toolStripTechHeight.Size = new System.Drawing.Size(160, 22);
			this.toolStripTechHeight.Text = "Height";
			// 
			// toolStripTechHeight1
			// 
			this.toolStripTechHeight1.Name = "toolStripTechHeight1";
			this.toolStripTechHeight1.Size = new System.Drawing.Size(130, 22);
			this.toolStripTechHeight1.Text = "_Height 9";
			this.toolStripTechHeight1.Click += new System.EventHandler(this.toolStripTechHeight1_Click);
			// 
			// toolStripTechHeight2
			// 
			this.toolStripTechHeight2.Name = "toolStripTechHeight2";
			this.toolStripTechHeight2.Size = new System.Drawing.Size(130, 22);
			this.toolStripTechHeight2.Text = "_Height 12";
			this.toolStripTechHeight2.Click += new System.EventHandler(this.toolStripTechHeight2_Click);
			// 
			// toolStripTechHeight3
			// 
			this.toolStripTechHeight3.Name = "toolStripTechHeight3";
			this.toolStripTechHeight3.Size = new System.Drawing.Size(130, 22);
			this.toolStripTechHeight3.Text = "_Height 16";
			this.toolStripTechHeight3.Click += new System.EventHandler(this.toolStripTechHeight3_Click);
			// 
			// toolStripTechHeight4
			// 
			this.toolStripTechHeight4.Name = "toolStripTechHeight4";
			this.toolStripTechHeight4.Size = new System.Drawing.Size(130, 22);
			this.toolStripTechHeight4.Text = "_Height 20";
			this.toolStripTechHeight4.Click += new System.EventHandler(this.toolStripTechHeight4_Click);
			// 
			// toolStripTechBold
			// 
			this.toolStripTechBold.Name = "toolStripTechBold";
			this.toolStripTechBold.Size = new System.Drawing.Size(160, 22);
			this.toolStripTechBold.Text = "Bold";
			this.toolStripTechBold.Click += new System.EventHandler(this.toolStripTechBold_Click);
			// 
			// toolStripTechItalic
			// 
			this.toolStripTechItalic.Name = "toolStripTechItalic";
			this.toolStripTechItalic.Size = new System.Drawing.Size(160, 22);
			this.toolStripTechItalic.Text = "Italic";
			this.toolStripTechItalic.Click += new System.EventHandler(this.toolStripTechItalic_Click);
			// 
			// toolStripTechUnderlined
			// 
			this.toolStripTechUnderlined.Name = "toolStripTechUnderlined";
			this.toolStripTechUnderlined.Size = new System.Drawing.Size(160, 22);
			this.toolStripTechUnderlined.Text = "Underlined";
			this.toolStripTechUnderlined.Click += new System.EventHandler(this.toolStripTechUnderlined_Click);
			// 
			// toolStripTechCrossline
			// 
			this.toolStripTechCrossline.Name = "toolStripTechCrossline";
			this.toolStripTechCrossline.Size = new System.Drawing.Size(160, 22);
			this.toolStripTechCrossline.Text = "Crossed line";
			this.toolStripTechCrossline.Click += new System.EventHandler(this.toolStripTechCrossline_Click);
			// 
			// toolStripTechForColor
			// 
			this.toolStripTechForColor.Name = "toolStripTechForColor";
			this.toolStripTechForColor.Size = new System.Drawing.Size(160, 22);
			this.toolStripTechForColor.Text = "Forground color";
			this.toolStripTechForColor.Click += new System.EventHandler(this.toolStripTechForColor_Click);
			// 
			// toolStripTechCut
			// 
			this.toolStripTechCut.Name = "toolStripTechCut";
			this.toolStripTechCut.Size = new System.Drawing.Size(160, 22);
			this.toolStripTechCut.Text = "Cut";
			this.toolStripTechCut.Click += new System.EventHandler(this.toolStripTechCut_Click);
			// 
			// toolStripCopy
			// 
			this.toolStripCopy.Name = "toolStripCopy";
			this.toolStripCopy.Size = new System.Drawing.Size(160, 22);
			this.toolStripCopy.Text = "Copy";
			this.toolStripCopy.Click += new System.EventHandler(this.toolStripCopy_Click);
			// 
			// toolStripPaste
			// 
			this.toolStripPaste.Name = "toolStripPaste";
			this.toolStripPaste.Size = new System.Drawing.Size(160, 22);
			this.toolStripPaste.Text = "Paste";
			this.toolStripPaste.Click += new System.EventHandler(this.toolStripPaste_Click);
			// 
			// toolStripTechUndo
			// 
			this.toolStripTechUndo.Name = "toolStripTechUndo";
			this.toolStripTechUndo.Size = new System.Drawing.Size(160, 22);
			this.toolStripTechUndo.Text = "Undo";
			this.toolStripTechUndo.Click += new System.EventHandler(this.toolStripTechUndo_Click);
			// 
			// toolStripTechRedo
			// 
			this.toolStripTechRedo.Name = "toolStripTechRedo";
			this.toolStripTechRedo.Size = new System.Drawing.Size(160, 22);
			this.toolStripTechRedo.Text = "Redo";
			this.toolStripTechRedo.Click += new System.EventHandler(this.toolStripTechRedo_Click);
			// 
			// toolStripTechSelectAll
			// 
			this.toolStripTechSelectAll.Name = "toolStripTechSelectAll";
			this.toolStripTechSelectAll.Size = new System.Drawing.Size(160, 22);
			this.toolStripTechSelectAll.Text = "Select all";
			this.toolStripTechSelectAll.Click += new System.EventHandler(this.toolStripTechSelectAll_Click);
			// 
			// toolStripTechClear
			// 
			this.toolStripTechClear.Name = "toolStripTechClear";
			this.toolStripTechClear.Size = new System.Drawing.Size(160, 22);
			this.toolStripTechClear.Text = "Clear";
			this.toolStripTechClear.Click += new System.EventHandler(this.toolStripTechClear_Click);
			// 
			// toolStripTechLanguage
			// 
			this.toolStripTechLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTechLanguage0,
            this.toolStripTechLanguage1,
            this.toolStripTechLanguage2,
            this.toolStripTechLanguage3,
            this.toolStripTechLanguage4,
            this.toolStripTechLanguage5,
            this.toolStripTechLanguage6,
            this.toolStripTechLanguage7,
            this.toolStripTechLanguage8,
            this.toolStripTechLanguage9,
            this.toolStripTechLanguage10,
            this.toolStripTechLanguage11,
            this.toolStripTechLanguage12,
            this.toolStripTechLanguage13,
            this.toolStripTechLanguage14,
            this.toolStripTechLanguage15,
            this.toolStripTechLanguage16,
            this.toolStripTechLanguage17,
            this.toolStripTechLanguage18,
            this.toolStripTechLanguage19,
            this.toolStripTechLanguage20,
            this.toolStripTechLanguage21,
            this.toolStripTechLanguage22,
            this.toolStripTechLanguage23,
            this.toolStripTechLanguage24,
            this.toolStripTechLanguage26});
			this.toolStripTechLanguage.Name = "toolStripTechLanguage";
			this.toolStripTechLanguage.Size = new System.Drawing.Size(160, 22);
			this.toolStripTechLanguage.Text = "Language";
			// 
			// toolStripTechLanguage0
			// 
			this.toolStripTechLanguage0.Name = "toolStripTechLanguage0";
			this.toolStripTechLanguage0.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage0.Text = "_German";
			this.toolStripTechLanguage0.Click += new System.EventHandler(this.toolStripTechLanguage0_Click);
			// 
			// toolStripTechLanguage1
			// 
			this.toolStripTechLanguage1.Name = "toolStripTechLanguage1";
			this.toolStripTechLanguage1.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage1.Text = "_English";
			this.toolStripTechLanguage1.Click += new System.EventHandler(this.toolStripTechLanguage1_Click);
			// 
			// toolStripTechLanguage2
			// 
			this.toolStripTechLanguage2.Name = "toolStripTechLanguage2";
			this.toolStripTechLanguage2.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage2.Text = "_French";
			this.toolStripTechLanguage2.Click += new System.EventHandler(this.toolStripTechLanguage2_Click);
			// 
			// toolStripTechLanguage3
			// 
			this.toolStripTechLanguage3.Name = "toolStripTechLanguage3";
			this.toolStripTechLanguage3.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage3.Text = "_Flemish";
			this.toolStripTechLanguage3.Click += new System.EventHandler(this.toolStripTechLanguage3_Click);
			// 
			// toolStripTechLanguage4
			// 
			this.toolStripTechLanguage4.Name = "toolStripTechLanguage4";
			this.toolStripTechLanguage4.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage4.Text = "_Italian";
			this.toolStripTechLanguage4.Click += new System.EventHandler(this.toolStripTechLanguage4_Click);
			// 
			// toolStripTechLanguage5
			// 
			this.toolStripTechLanguage5.Name = "toolStripTechLanguage5";
			this.toolStripTechLanguage5.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage5.Text = "_Portuguese_portugal";
			this.toolStripTechLanguage5.Click += new System.EventHandler(this.toolStripTechLanguage5_Click);
			// 
			// toolStripTechLanguage6
			// 
			this.toolStripTechLanguage6.Name = "toolStripTechLanguage6";
			this.toolStripTechLanguage6.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage6.Text = "_Polish";
			this.toolStripTechLanguage6.Click += new System.EventHandler(this.toolStripTechLanguage6_Click);
			// 
			// toolStripTechLanguage7
			// 
			this.toolStripTechLanguage7.Name = "toolStripTechLanguage7";
			this.toolStripTechLanguage7.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage7.Text = "_Swedish";
			this.toolStripTechLanguage7.Click += new System.EventHandler(this.toolStripTechLanguage7_Click);
			// 
			// toolStripTechLanguage8
			// 
			this.toolStripTechLanguage8.Name = "toolStripTechLanguage8";
			this.toolStripTechLanguage8.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage8.Text = "_Norwegian";
			this.toolStripTechLanguage8.Click += new System.EventHandler(this.toolStripTechLanguage8_Click);
			// 
			// toolStripTechLanguage9
			// 
			this.toolStripTechLanguage9.Name = "toolStripTechLanguage9";
			this.toolStripTechLanguage9.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage9.Text = "_Danish";
			this.toolStripTechLanguage9.Click += new System.EventHandler(this.toolStripTechLanguage9_Click);
			// 
			// toolStripTechLanguage10
			// 
			this.toolStripTechLanguage10.Name = "toolStripTechLanguage10";
			this.toolStripTechLanguage10.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage10.Text = "_Czech";
			this.toolStripTechLanguage10.Click += new System.EventHandler(this.toolStripTechLanguage10_Click);
			// 
			// toolStripTechLanguage11
			// 
			this.toolStripTechLanguage11.Name = "toolStripTechLanguage11";
			this.toolStripTechLanguage11.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage11.Text = "_Russian";
			this.toolStripTechLanguage11.Click += new System.EventHandler(this.toolStripTechLanguage11_Click);
			// 
			// toolStripTechLanguage12
			// 
			this.toolStripTechLanguage12.Name = "toolStripTechLanguage12";
			this.toolStripTechLanguage12.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage12.Text = "_Spanish";
			this.toolStripTechLanguage12.Click += new System.EventHandler(this.toolStripTechLanguage12_Click);
			// 
			// toolStripTechLanguage13
			// 
			this.toolStripTechLanguage13.Name = "toolStripTechLanguage13";
			this.toolStripTechLanguage13.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage13.Text = "_portuguese_brasil";
			this.toolStripTechLanguage13.Click += new System.EventHandler(this.toolStripTechLanguage13_Click);
			// 
			// toolStripTechLanguage14
			// 
			this.toolStripTechLanguage14.Name = "toolStripTechLanguage14";
			this.toolStripTechLanguage14.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage14.Text = "_Greek";
			this.toolStripTechLanguage14.Click += new System.EventHandler(this.toolStripTechLanguage14_Click);
			// 
			// toolStripTechLanguage15
			// 
			this.toolStripTechLanguage15.Name = "toolStripTechLanguage15";
			this.toolStripTechLanguage15.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage15.Text = "_Belarusian";
			this.toolStripTechLanguage15.Click += new System.EventHandler(this.toolStripTechLanguage15_Click);
			// 
			// toolStripTechLanguage16
			// 
			this.toolStripTechLanguage16.Name = "toolStripTechLanguage16";
			this.toolStripTechLanguage16.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage16.Text = "_Bulgarian";
			this.toolStripTechLanguage16.Click += new System.EventHandler(this.toolStripTechLanguage16_Click);
			// 
			// toolStripTechLanguage17
			// 
			this.toolStripTechLanguage17.Name = "toolStripTechLanguage17";
			this.toolStripTechLanguage17.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage17.Text = "_Bosnian";
			this.toolStripTechLanguage17.Click += new System.EventHandler(this.toolStripTechLanguage17_Click);
			// 
			// toolStripTechLanguage18
			// 
			this.toolStripTechLanguage18.Name = "toolStripTechLanguage18";
			this.toolStripTechLanguage18.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage18.Text = "_Croatian";
			this.toolStripTechLanguage18.Click += new System.EventHandler(this.toolStripTechLanguage18_Click);
			// 
			// toolStripTechLanguage19
			// 
			this.toolStripTechLanguage19.Name = "toolStripTechLanguage19";
			this.toolStripTechLanguage19.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage19.Text = "_Hungarian";
			this.toolStripTechLanguage19.Click += new System.EventHandler(this.toolStripTechLanguage19_Click);
			// 
			// toolStripTechLanguage20
			// 
			this.toolStripTechLanguage20.Name = "toolStripTechLanguage20";
			this.toolStripTechLanguage20.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage20.Text = "_Romanian";
			this.toolStripTechLanguage20.Click += new System.EventHandler(this.toolStripTechLanguage20_Click);
			// 
			// toolStripTechLanguage21
			// 
			this.toolStripTechLanguage21.Name = "toolStripTechLanguage21";
			this.toolStripTechLanguage21.Size = new System.Drawing.Size(189, 22);
			this.toolStripTechLanguage21.Text = "_Serbian";
			InitializeComponentPart2();
			InitializeComponentPart3();
			InitializeComponentPart4();
			InitializeComponentPart5();
		}
    }
}
