using System;
using System.Drawing;
using System.Windows.Forms;
using EvnoroComponents;

namespace Velranex
{
	/// <summary>
	/// The settings of the statics for every country: loads, deflection limits, the materials, the
	/// load cases, the glass calculation and the colours of the statics view. The constructor
	/// builds the dialog; the permission editor of 021 opens it without settings.
	/// </summary>
	public partial class Dlg_WF_StaticsGlobalConfig
	{
		public Dlg_WF_StaticsGlobalConfig()
		{
			InitializeComponent();
		}

		public virtual void ClearLanguageText()
		{
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip1 = new ToolTip(this.components);
			this.textBoxItem1 = new DevComponents.DotNetBar.TextBoxItem();
			this.textBoxItem2 = new DevComponents.DotNetBar.TextBoxItem();

			// The load cases and their types.
			this.dataSetLC = new System.Data.DataSet("dataSetLC");
			this.dataTableLcConf = new System.Data.DataTable("TableLcConf");
			this.dataColumn1 = new System.Data.DataColumn("LC_TYPE", typeof(int));
			this.dataColumn2 = new System.Data.DataColumn("LC_NAME");
			this.dataColumn3 = new System.Data.DataColumn("ULS_PERM", typeof(double));
			this.dataColumn4 = new System.Data.DataColumn("ULS_VAR", typeof(double));
			this.dataColumn5 = new System.Data.DataColumn("SLS_PERM", typeof(double));
			this.dataColumn6 = new System.Data.DataColumn("SLS_VAR", typeof(double));
			this.dataColumn7 = new System.Data.DataColumn("ULS", typeof(double));
			this.dataColumn8 = new System.Data.DataColumn("SLS", typeof(double));
			this.dataColumn9 = new System.Data.DataColumn("LC_ID", typeof(int));
			this.dataTableLcConf.Columns.AddRange(new[] { dataColumn1, dataColumn2, dataColumn3, dataColumn4, dataColumn5, dataColumn6, dataColumn7, dataColumn8, dataColumn9 });
			this.dataTableLoadCaseTypes = new System.Data.DataTable("TableLoadCaseTypes");
			this.dataColumn10 = new System.Data.DataColumn("LCT_ID", typeof(int));
			this.dataColumn11 = new System.Data.DataColumn("LCT_NAME");
			this.dataTableLoadCaseTypes.Columns.AddRange(new[] { dataColumn10, dataColumn11 });
			this.dataSetLC.Tables.AddRange(new[] { dataTableLcConf, dataTableLoadCaseTypes });
			this.dataTableLcConf.TableNewRow += new System.Data.DataTableNewRowEventHandler(this.TableLcNewRow);
			this.dataTableLcConf.ColumnChanged += new System.Data.DataColumnChangeEventHandler(this.TableLcRowChanged);
			this.dataTableLcConf.ColumnChanging += new System.Data.DataColumnChangeEventHandler(this.TableLcRowChanging);

			this.lCTYPEDataGridViewTextBoxColumn = new DataGridViewComboBoxColumn { DataPropertyName = "LC_TYPE", HeaderText = "__Type", Name = "lCTYPEDataGridViewTextBoxColumn" };
			this.lCNAMEDataGridViewTextBoxColumn = Column("LC_NAME", "__Name", "lCNAMEDataGridViewTextBoxColumn");
			this.uLSPERMDataGridViewTextBoxColumn = Column("ULS_PERM", "__ULS permanent", "uLSPERMDataGridViewTextBoxColumn");
			this.uLSVARDataGridViewTextBoxColumn = Column("ULS_VAR", "__ULS variable", "uLSVARDataGridViewTextBoxColumn");
			this.sLSPERMDataGridViewTextBoxColumn = Column("SLS_PERM", "__SLS permanent", "sLSPERMDataGridViewTextBoxColumn");
			this.sLSVARDataGridViewTextBoxColumn = Column("SLS_VAR", "__SLS variable", "sLSVARDataGridViewTextBoxColumn");
			this.uLSDataGridViewTextBoxColumn = Column("ULS", "__ULS", "uLSDataGridViewTextBoxColumn");
			this.sLSDataGridViewTextBoxColumn = Column("SLS", "__SLS", "sLSDataGridViewTextBoxColumn");
			this.DataGridStaticMaterial = new DataGridView { Name = "DataGridStaticMaterial", Dock = DockStyle.Fill, AutoGenerateColumns = false };
			this.DataGridStaticMaterial.Columns.AddRange(new DataGridViewColumn[] { lCTYPEDataGridViewTextBoxColumn, lCNAMEDataGridViewTextBoxColumn, uLSPERMDataGridViewTextBoxColumn, uLSVARDataGridViewTextBoxColumn, sLSPERMDataGridViewTextBoxColumn, sLSVARDataGridViewTextBoxColumn, uLSDataGridViewTextBoxColumn, sLSDataGridViewTextBoxColumn });
			this.DataGridStaticMaterial.DataSource = this.dataTableLcConf;
			this.DataGridStaticMaterial.CellValidating += new DataGridViewCellValidatingEventHandler(this.DataGridStaticMaterial_CellValidating);
			this.DataGridStaticMaterial.DataError += new DataGridViewDataErrorEventHandler(this.DataGridStaticMaterial_DataError);
			this.velranexLabel1 = Label("velranexLabel1", "__Load cases");
			this.velranexLabel2 = Label("velranexLabel2", "__Partial safety factors");
			this.velranexLabelUltimateLimitState = Label("velranexLabelUltimateLimitState", "__Ultimate limit state");
			// The row labels of the load case types are made by InitLabels.
			InitLabels();
			this.velranexRowLabelDead.Text = "__Dead load";
			this.velranexRowLabelWind.Text = "__Wind load";
			this.velranexRowLabelSnow.Text = "__Snow load";
			this.velranexRowLabelClimatic.Text = "__Climatic load";
			this.velranexRowLabelSelfWeight1.Text = "__Self weight";
			this.velranexRowLabelWindLoadDefault.Text = "__Wind load (default)";
			this.velranexRowLabelClimaticLoad.Text = "__Climatic load";
			this.tbLoadCaseConfig = Page("tbLoadCaseConfig", "__Load cases", Flow(DockStyle.Top, velranexLabel1, velranexLabel2, velranexLabelUltimateLimitState));
			this.tbLoadCaseConfig.Controls.Add(this.DataGridStaticMaterial);
			this.DataGridStaticMaterial.BringToFront();

			// Country, general settings, loads and deflection limits.
			this.velranexLabel7 = Label("velranexLabel7", "__Country");
			this.cbCurrentCountry = new VelranexComboBox { Name = "cbCurrentCountry", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
			this.cbCurrentCountry.SelectedIndexChanged += new EventHandler(this.cbCurrentCountry_SelectedIndexChanged);
			this.cbCurrentCountry.SelectionChangeCommitted += new EventHandler(this.cbCurrentCountry_SelectionChangeCommitted);
			this.gpCountry = Group("gpCountry", "__Country", velranexLabel7, cbCurrentCountry);
			this.lblDefaultValues = Label("lblDefaultValues", "__Default values");
			this.btnStaticConfReset = Button("btnStaticConfReset", "__Reset", this.btnStaticConfReset_Click);
			this.gpResetVal = Group("gpResetVal", "__Reset", lblDefaultValues, btnStaticConfReset);
			this.cbStaticsEnabled = CheckBox("cbStaticsEnabled", "__Statics enabled");
			this.cbStaticsUseLength = CheckBox("cbStaticsUseLength", "__Use the length");
			this.cbStaticsUseThermalVerification = CheckBox("cbStaticsUseThermalVerification", "__Thermal verification");
			this.lblMinMaxRatio = Label("lblMinMaxRatio", "__Min/max ratio");
			this.txtMinRatio = TextBox("txtMinRatio");
			this.txtMaxRatio = TextBox("txtMaxRatio");
			this.gpGeneral = Group("gpGeneral", "__General", cbStaticsEnabled, cbStaticsUseLength, cbStaticsUseThermalVerification, lblMinMaxRatio, txtMinRatio, txtMaxRatio);
			this.lblStaticConfWindLoad = Label("lblStaticConfWindLoad", "__Wind load");
			this.txtStaticConfWindLoad = TextBox("txtStaticConfWindLoad");
			this.lblStaticConfSnowLoad = Label("lblStaticConfSnowLoad", "__Snow load");
			this.txtStaticConfSnowLoad = TextBox("txtStaticConfSnowLoad");
			this.lblStaticConfBarrierLoad = Label("lblStaticConfBarrierLoad", "__Barrier load");
			this.txtStaticConfBarrierLoad = TextBox("txtStaticConfBarrierLoad");
			this.gbStaticConfLoad = Group("gbStaticConfLoad", "__Loads", lblStaticConfWindLoad, txtStaticConfWindLoad, lblStaticConfSnowLoad, txtStaticConfSnowLoad, lblStaticConfBarrierLoad, txtStaticConfBarrierLoad);
			this.rbStaticConfigVertical = Radio("rbStaticConfigVertical", "__Vertical");
			this.rbStaticConfigNonVertical = Radio("rbStaticConfigNonVertical", "__Non vertical");
			this.gbStaticConfCalculation = Group("gbStaticConfCalculation", "__Calculation", rbStaticConfigVertical, rbStaticConfigNonVertical);
			this.rbisPin = Radio("rbisPin", "__Pin");
			this.rbisRigid = Radio("rbisRigid", "__Rigid");
			this.gbMullionJoint = Group("gbMullionJoint", "__Mullion joint", rbisPin, rbisRigid);
			this.lblMullionAbsolute = Label("lblMullionAbsolute", "__Absolute");
			this.txtStaticConfLimitDeflectMullionAbsolute = TextBox("txtStaticConfLimitDeflectMullionAbsolute");
			this.lblStaticUnit1 = Label("lblStaticUnit1", "mm");
			this.lblMullionRelative = Label("lblMullionRelative", "__Relative");
			this.txtStaticConfLimitDeflectMullionRelative = TextBox("txtStaticConfLimitDeflectMullionRelative");
			this.velranexLabel6 = Label("velranexLabel6", "__Length");
			this.txtStaticLength1 = TextBox("txtStaticLength1");
			this.gbStaticConfMullion = Group("gbStaticConfMullion", "__Mullion", lblMullionAbsolute, txtStaticConfLimitDeflectMullionAbsolute, lblStaticUnit1, lblMullionRelative, txtStaticConfLimitDeflectMullionRelative, velranexLabel6, txtStaticLength1);
			this.lblTransomAbsolute = Label("lblTransomAbsolute", "__Absolute");
			this.txtStaticConfLimitDeflectTransomAbsolute = TextBox("txtStaticConfLimitDeflectTransomAbsolute");
			this.lblStaticUnit2 = Label("lblStaticUnit2", "mm");
			this.lblTransomRelative = Label("lblTransomRelative", "__Relative");
			this.txtStaticConfLimitDeflectTransomRelative = TextBox("txtStaticConfLimitDeflectTransomRelative");
			this.velranexLabel5 = Label("velranexLabel5", "__Length");
			this.txtStaticLength2 = TextBox("txtStaticLength2");
			this.gbStaticConfTransom = Group("gbStaticConfTransom", "__Transom", lblTransomAbsolute, txtStaticConfLimitDeflectTransomAbsolute, lblStaticUnit2, lblTransomRelative, txtStaticConfLimitDeflectTransomRelative, velranexLabel5, txtStaticLength2);
			this.lblStaticGlassAbsolute = Label("lblStaticGlassAbsolute", "__Absolute");
			this.txtStaticsGlassAbsolute = TextBox("txtStaticsGlassAbsolute");
			this.lblStaticGlassAbsoluteUnit = Label("lblStaticGlassAbsoluteUnit", "mm");
			this.lblGlassRelative = Label("lblGlassRelative", "__Relative");
			this.txtStaticConfLimitDeflectGlassRelative = TextBox("txtStaticConfLimitDeflectGlassRelative");
			this.velranexLabel4 = Label("velranexLabel4", "__Length");
			this.txtStaticLength3 = TextBox("txtStaticLength3");
			this.gbStaticConfGlass = Group("gbStaticConfGlass", "__Glass", lblStaticGlassAbsolute, txtStaticsGlassAbsolute, lblStaticGlassAbsoluteUnit, lblGlassRelative, txtStaticConfLimitDeflectGlassRelative, velranexLabel4, txtStaticLength3);
			this.rbStaticConfGlazingPosAbsolute = Radio("rbStaticConfGlazingPosAbsolute", "__Absolute");
			this.rbStaticConfGlazingPosAbsolute.CheckedChanged += new EventHandler(this.rbStaticConfGlazingPosAbsolute_CheckedChanged);
			this.txtStaticConfGlazingPosAbsolute = TextBox("txtStaticConfGlazingPosAbsolute");
			this.lblStaticUnit3 = Label("lblStaticUnit3", "mm");
			this.rbStaticConfGlazingPosRelative = Radio("rbStaticConfGlazingPosRelative", "__Relative");
			this.rbStaticConfGlazingPosRelative.CheckedChanged += new EventHandler(this.rbStaticConfGlazingPosRelative_CheckedChanged);
			this.txtStaticConfGlazingPosRelative = TextBox("txtStaticConfGlazingPosRelative");
			this.velranexLabel8 = Label("velranexLabel8", "__Length");
			this.txtStaticLength4 = TextBox("txtStaticLength4");
			this.gbStaticConfGlazing = Group("gbStaticConfGlazing", "__Glazing position", rbStaticConfGlazingPosAbsolute, txtStaticConfGlazingPosAbsolute, lblStaticUnit3, rbStaticConfGlazingPosRelative, txtStaticConfGlazingPosRelative, velranexLabel8, txtStaticLength4);
			this.gbStaticConfLimitDeflect = Group("gbStaticConfLimitDeflect", "__Deflection limits", gbStaticConfMullion, gbStaticConfTransom, gbStaticConfGlass, gbStaticConfGlazing);
			this.tbCountrySettings = Page("tbCountrySettings", "__Country settings", Flow(DockStyle.Fill, gpCountry, gpResetVal, gpGeneral, gbStaticConfLoad, gbStaticConfCalculation, gbMullionJoint, gbStaticConfLimitDeflect));

			// The materials.
			this.cssLabelName3 = Label("cssLabelName3", "__Name");
			this.velranexLabelAluT6 = TextBox("velranexLabelAluT6");
			this.cssLabelEModule4 = Label("cssLabelEModule4", "__E-module");
			this.txtEmodule1 = Numeric("txtEmodule1");
			this.cssLabelMPs1_1 = Label("cssLabelMPs1_1", "MPa");
			this.cssLabelThermExpansion4 = Label("cssLabelThermExpansion4", "__Thermal expansion");
			this.txtThermalExpansion1 = Numeric("txtThermalExpansion1");
			this.cssLabelTemperature4 = Label("cssLabelTemperature4", "1/K");
			this.cssLabelResistance4 = Label("cssLabelResistance4", "__Resistance");
			this.txtResistance1 = Numeric("txtResistance1");
			this.cssLabelMPs1_2 = Label("cssLabelMPs1_2", "MPa");
			this.cssLabelDensity4 = Label("cssLabelDensity4", "__Density");
			this.txtDensity1 = Numeric("txtDensity1");
			this.cssLabelLoad4 = Label("cssLabelLoad4", "kg/m3");
			this.cssLabelPoisson4 = Label("cssLabelPoisson4", "__Poisson ratio");
			this.textBoxXPoisson1 = Numeric("textBoxXPoisson1");
			this.gpMaterial1 = Group("gpMaterial1", "__Material 1", cssLabelName3, velranexLabelAluT6, cssLabelEModule4, txtEmodule1, cssLabelMPs1_1, cssLabelThermExpansion4, txtThermalExpansion1, cssLabelTemperature4, cssLabelResistance4, txtResistance1, cssLabelMPs1_2, cssLabelDensity4, txtDensity1, cssLabelLoad4, cssLabelPoisson4, textBoxXPoisson1);
			this.cssLabelName2 = Label("cssLabelName2", "__Name");
			this.velranexLabelFloatGlass = TextBox("velranexLabelFloatGlass");
			this.cssLabelEModule5 = Label("cssLabelEModule5", "__E-module");
			this.txtEModule2 = Numeric("txtEModule2");
			this.cssLabelMPs2_1 = Label("cssLabelMPs2_1", "MPa");
			this.cssLabelThermExpansion5 = Label("cssLabelThermExpansion5", "__Thermal expansion");
			this.txtThermalExpansion2 = Numeric("txtThermalExpansion2");
			this.cssLabelTemperature2 = Label("cssLabelTemperature2", "1/K");
			this.cssLabelResistance5 = Label("cssLabelResistance5", "__Resistance");
			this.txtResistance2 = Numeric("txtResistance2");
			this.cssLabelMPs2_2 = Label("cssLabelMPs2_2", "MPa");
			this.cssLabelDensity5 = Label("cssLabelDensity5", "__Density");
			this.txtDensity2 = Numeric("txtDensity2");
			this.cssLabelLoad3 = Label("cssLabelLoad3", "kg/m3");
			this.cssLabelPoisson2 = Label("cssLabelPoisson2", "__Poisson ratio");
			this.textBoxXPoisson2 = Numeric("textBoxXPoisson2");
			this.cssGroupPanelMaterial2 = Group("cssGroupPanelMaterial2", "__Material 2", cssLabelName2, velranexLabelFloatGlass, cssLabelEModule5, txtEModule2, cssLabelMPs2_1, cssLabelThermExpansion5, txtThermalExpansion2, cssLabelTemperature2, cssLabelResistance5, txtResistance2, cssLabelMPs2_2, cssLabelDensity5, txtDensity2, cssLabelLoad3, cssLabelPoisson2, textBoxXPoisson2);
			this.cssLabelName = Label("cssLabelName", "__Name");
			this.velranexLabelTemperedGlass = TextBox("velranexLabelTemperedGlass");
			this.cssLabelEModule = Label("cssLabelEModule", "__E-module");
			this.txtEModule3 = Numeric("txtEModule3");
			this.cssLabelMPa3_1 = Label("cssLabelMPa3_1", "MPa");
			this.cssLabelThermExpansion = Label("cssLabelThermExpansion", "__Thermal expansion");
			this.txtThermalExpansion3 = Numeric("txtThermalExpansion3");
			this.cssLabelTemperature3 = Label("cssLabelTemperature3", "1/K");
			this.cssLabelResistance = Label("cssLabelResistance", "__Resistance");
			this.txtResistance3 = Numeric("txtResistance3");
			this.cssLabelMPa3_2 = Label("cssLabelMPa3_2", "MPa");
			this.cssLabelDensity = Label("cssLabelDensity", "__Density");
			this.txtDensity3 = Numeric("txtDensity3");
			this.cssLabelLoad1 = Label("cssLabelLoad1", "kg/m3");
			this.cssLabelPoisson = Label("cssLabelPoisson", "__Poisson ratio");
			this.textBoxXPoisson3 = Numeric("textBoxXPoisson3");
			this.cssLabelMPa3 = Label("cssLabelMPa3", "MPa");
			this.cssLabelLoad2 = Label("cssLabelLoad2", "kg/m3");
			this.gpMaterial3 = Group("gpMaterial3", "__Material 3", cssLabelName, velranexLabelTemperedGlass, cssLabelEModule, txtEModule3, cssLabelMPa3_1, cssLabelThermExpansion, txtThermalExpansion3, cssLabelTemperature3, cssLabelResistance, txtResistance3, cssLabelMPa3_2, cssLabelDensity, txtDensity3, cssLabelLoad1, cssLabelPoisson, textBoxXPoisson3, cssLabelMPa3, cssLabelLoad2);
			this.cssLabelName4 = Label("cssLabelName4", "__Name");
			this.cssLabelArgon = TextBox("cssLabelArgon");
			this.cssLabelEModule3 = Label("cssLabelEModule3", "__E-module");
			this.txtEModule4 = Numeric("txtEModule4");
			this.cssLabelMpa4_1 = Label("cssLabelMpa4_1", "MPa");
			this.cssLabelThermExpansion3 = Label("cssLabelThermExpansion3", "__Thermal expansion");
			this.txtThermalExpansion4 = Numeric("txtThermalExpansion4");
			this.cssLabelTemperature5 = Label("cssLabelTemperature5", "1/K");
			this.cssLabelResistance3 = Label("cssLabelResistance3", "__Resistance");
			this.txtResistance4 = Numeric("txtResistance4");
			this.cssLabelMPs4_2 = Label("cssLabelMPs4_2", "MPa");
			this.cssLabelDensity3 = Label("cssLabelDensity3", "__Density");
			this.txtDensity4 = Numeric("txtDensity4");
			this.cssLabelLoad5 = Label("cssLabelLoad5", "kg/m3");
			this.cssLabelPoisson3 = Label("cssLabelPoisson3", "__Poisson ratio");
			this.textBoxXPoisson4 = Numeric("textBoxXPoisson4");
			this.gpMaterial4 = Group("gpMaterial4", "__Material 4", cssLabelName4, cssLabelArgon, cssLabelEModule3, txtEModule4, cssLabelMpa4_1, cssLabelThermExpansion3, txtThermalExpansion4, cssLabelTemperature5, cssLabelResistance3, txtResistance4, cssLabelMPs4_2, cssLabelDensity3, txtDensity4, cssLabelLoad5, cssLabelPoisson3, textBoxXPoisson4);
			this.tbMaterial = Page("tbMaterial", "__Materials", Flow(DockStyle.Fill, gpMaterial1, cssGroupPanelMaterial2, gpMaterial3, gpMaterial4));

			// The glass calculation.
			this.labelXLoadIncrementNumber = Label("labelXLoadIncrementNumber", "__Number of load increments");
			this.velranexNumericTextBoxLoadIncrementNumber = Numeric("velranexNumericTextBoxLoadIncrementNumber");
			this.labelXToleranceDisplacements = Label("labelXToleranceDisplacements", "__Tolerance of the displacements");
			this.velranexNumericTextBoxToleranceDisp = Numeric("velranexNumericTextBoxToleranceDisp");
			this.labelXToleranceResidual = Label("labelXToleranceResidual", "__Tolerance of the residual forces");
			this.velranexNumericTextBoxTotalResidualForces = Numeric("velranexNumericTextBoxTotalResidualForces");
			this.labelXMeshDefinition = Label("labelXMeshDefinition", "__Mesh");
			this.velranexRadioButtonMeshElementSize = Radio("velranexRadioButtonMeshElementSize", "__Element size");
			this.velranexRadioButtonMeshElementSize.CheckedChanged += new EventHandler(this.velranexRadioButtonMeshElementSize_CheckedChanged);
			this.velranexNumericTextBoxMeshSize = Numeric("velranexNumericTextBoxMeshSize");
			this.labelXmm = Label("labelXmm", "mm");
			this.velranexRadioButtonMeshElementsNo = Radio("velranexRadioButtonMeshElementsNo", "__Number of elements");
			this.velranexRadioButtonMeshElementsNo.CheckedChanged += new EventHandler(this.velranexRadioButtonMeshElementsNo_CheckedChanged);
			this.velranexNumericTextBoxMesNoElements = Numeric("velranexNumericTextBoxMesNoElements");
			this.cssLabelPressure1 = Label("cssLabelPressure1", "__Pressure");
			this.velranexNumericTextBoxPressure = Numeric("velranexNumericTextBoxPressure");
			this.velranexLabel3 = Label("velranexLabel3", "kN/m2");
			this.groupPanelGlassConfig = Group("groupPanelGlassConfig", "__Glass calculation", labelXLoadIncrementNumber, velranexNumericTextBoxLoadIncrementNumber, labelXToleranceDisplacements, velranexNumericTextBoxToleranceDisp, labelXToleranceResidual, velranexNumericTextBoxTotalResidualForces, labelXMeshDefinition, velranexRadioButtonMeshElementSize, velranexNumericTextBoxMeshSize, labelXmm, velranexRadioButtonMeshElementsNo, velranexNumericTextBoxMesNoElements, cssLabelPressure1, velranexNumericTextBoxPressure, velranexLabel3);
			this.tabItemGlassStaticConf = Page("tabItemGlassStaticConf", "__Glass", Flow(DockStyle.Fill, groupPanelGlassConfig));

			// The colours of the statics view: the previews, then one group per element.
			this.pbNode1 = Preview("pbNode1"); this.pbNode2 = Preview("pbNode2"); this.pbNode3 = Preview("pbNode3"); this.pbNode4 = Preview("pbNode4"); this.pbNode5 = Preview("pbNode5");
			this.pbNode6 = Preview("pbNode6"); this.pbNode7 = Preview("pbNode7"); this.pbNode8 = Preview("pbNode8"); this.pbNode9 = Preview("pbNode9"); this.pbNode10 = Preview("pbNode10");
			this.pbBeam1 = Preview("pbBeam1"); this.pbBeam2 = Preview("pbBeam2"); this.pbBeam4 = Preview("pbBeam4"); this.pbBeam5 = Preview("pbBeam5"); this.pbBeam6 = Preview("pbBeam6"); this.pbBeam7 = Preview("pbBeam7");
			this.pbBeam8 = Preview("pbBeam8"); this.pbBeam9 = Preview("pbBeam9"); this.pbBeam10 = Preview("pbBeam10"); this.pbBeam11 = Preview("pbBeam11"); this.pbBeam12 = Preview("pbBeam12");
			this.pbPanel1 = Preview("pbPanel1"); this.pbPanel2 = Preview("pbPanel2"); this.pbPanel3 = Preview("pbPanel3"); this.pbPanel4 = Preview("pbPanel4"); this.pbPanel5 = Preview("pbPanel5"); this.pbPanel6 = Preview("pbPanel6");
			this.pbLineLoadArrowPeak = Preview("pbLineLoadArrowPeak"); this.pbLineLoadArrowPeak1 = Preview("pbLineLoadArrowPeak1"); this.pbLineLoadArrowPeak2 = Preview("pbLineLoadArrowPeak2"); this.pbLineLoadArrowPeak4 = Preview("pbLineLoadArrowPeak4");
			this.pbLineLoadArrowBack1 = Preview("pbLineLoadArrowBack1"); this.pbLineLoadArrowBack2 = Preview("pbLineLoadArrowBack2"); this.pbLineLoadArrowBack3 = Preview("pbLineLoadArrowBack3"); this.pbLineLoadArrowBack4 = Preview("pbLineLoadArrowBack4");
			this.pbLineLoadBottom = Preview("pbLineLoadBottom"); this.pbPointLoadPeak = Preview("pbPointLoadPeak"); this.pbPointLoadArrowBack = Preview("pbPointLoadArrowBack");
			this.pbFixedJointInner = Preview("pbFixedJointInner"); this.pbJointFixedLeft = Preview("pbJointFixedLeft"); this.pbJointFixedRight = Preview("pbJointFixedRight");
			this.pbMovableJointInner = Preview("pbMovableJointInner"); this.pbJointMovableLeft = Preview("pbJointMovableLeft"); this.pbJointMovableRight = Preview("pbJointMovableRight");
			this.pbFixedSupportPeak = Preview("pbFixedSupportPeak"); this.pbFixedSupportTriangle = Preview("pbFixedSupportTriangle"); this.pbFixedSupportBottom = Preview("pbFixedSupportBottom");
			this.pbMovableSupportPeak = Preview("pbMovableSupportPeak"); this.pbMovableSupportTriangle = Preview("pbMovableSupportTriangle"); this.pbMovableSupportCircle1 = Preview("pbMovableSupportCircle1");
			this.pbMovableSupportCircle2 = Preview("pbMovableSupportCircle2"); this.pbMovableSupportBottom = Preview("pbMovableSupportBottom");
			this.panel1 = new Panel { Name = "panel1", Dock = DockStyle.Fill };
			this.panel1.Controls.Add(Flow(DockStyle.Fill, pbNode1, pbNode2, pbNode3, pbNode4, pbNode5, pbNode6, pbNode7, pbNode8, pbNode9, pbNode10, pbBeam1, pbBeam2, pbBeam4, pbBeam5, pbBeam6, pbBeam7, pbBeam8, pbBeam9, pbBeam10, pbBeam11, pbBeam12, pbPanel1, pbPanel2, pbPanel3, pbPanel4, pbPanel5, pbPanel6, pbLineLoadArrowPeak, pbLineLoadArrowPeak1, pbLineLoadArrowPeak2, pbLineLoadArrowPeak4, pbLineLoadArrowBack1, pbLineLoadArrowBack2, pbLineLoadArrowBack3, pbLineLoadArrowBack4, pbLineLoadBottom, pbPointLoadPeak, pbPointLoadArrowBack, pbFixedJointInner, pbJointFixedLeft, pbJointFixedRight, pbMovableJointInner, pbJointMovableLeft, pbJointMovableRight, pbFixedSupportPeak, pbFixedSupportTriangle, pbFixedSupportBottom, pbMovableSupportPeak, pbMovableSupportTriangle, pbMovableSupportCircle1, pbMovableSupportCircle2, pbMovableSupportBottom));
			this.lblNode = Label("lblNode", "__Node");
			this.lblNodeColor = ColorButton("lblNodeColor", this.ClickNode);
			this.gpNodes = Group("gpNodes", "__Nodes", lblNode, lblNodeColor);
			this.lblBeamValid = Label("lblBeamValid", "__Valid");
			this.lblBeamColorValid = ColorButton("lblBeamColorValid", this.ClickBeamsValid);
			this.lblBeamNearlyValid = Label("lblBeamNearlyValid", "__Nearly valid");
			this.lblBeamColorNearlyValid = ColorButton("lblBeamColorNearlyValid", this.ClickBeamsNearlyValid);
			this.lblBeamInvalid = Label("lblBeamInvalid", "__Invalid");
			this.lblBeamColorInvalid = ColorButton("lblBeamColorInvalid", this.ClickBeamsInvalid);
			this.lblBeamNeutral = Label("lblBeamNeutral", "__Neutral");
			this.lblBeamColorNeutral = ColorButton("lblBeamColorNeutral", this.ClickBeams);
			this.gpBeams = Group("gpBeams", "__Beams", lblBeamValid, lblBeamColorValid, lblBeamNearlyValid, lblBeamColorNearlyValid, lblBeamInvalid, lblBeamColorInvalid, lblBeamNeutral, lblBeamColorNeutral);
			this.lblLineLoadPeak = Label("lblLineLoadPeak", "__Peak");
			this.lblLineLoadColorPeak = ColorButton("lblLineLoadColorPeak", this.ClickLineLoadsPeak);
			this.lblLineLoadArrowBack = Label("lblLineLoadArrowBack", "__Arrow back");
			this.lblLineLoadColorArrowBack = ColorButton("lblLineLoadColorArrowBack", this.ClickLineLoadArrowBack);
			this.lblLineLoadBack = Label("lblLineLoadBack", "__Back");
			this.lblLineLoadColorBottom = ColorButton("lblLineLoadColorBottom", this.ClickLineLoadBack);
			this.gpLineLoad = Group("gpLineLoad", "__Line load", lblLineLoadPeak, lblLineLoadColorPeak, lblLineLoadArrowBack, lblLineLoadColorArrowBack, lblLineLoadBack, lblLineLoadColorBottom);
			this.lblPointLoadPeak = Label("lblPointLoadPeak", "__Peak");
			this.lblPointLoadColorPeak = ColorButton("lblPointLoadColorPeak", this.ClickLoadsPeak);
			this.lblPointLoadBack = Label("lblPointLoadBack", "__Back");
			this.lblPointLoadColorBack = ColorButton("lblPointLoadColorBack", this.ClickArrowBack);
			this.gpPointLoad = Group("gpPointLoad", "__Point load", lblPointLoadPeak, lblPointLoadColorPeak, lblPointLoadBack, lblPointLoadColorBack);
			this.lblPanelSelected = Label("lblPanelSelected", "__Selected");
			this.lblPanelColorSelected = ColorButton("lblPanelColorSelected", this.ClickPanelSelected);
			this.lblPanelUnselected = Label("lblPanelUnselected", "__Unselected");
			this.lblPanelColorUnSelected = ColorButton("lblPanelColorUnSelected", this.ClickPanelUnselected);
			this.gpPanels = Group("gpPanels", "__Panels", lblPanelSelected, lblPanelColorSelected, lblPanelUnselected, lblPanelColorUnSelected);
			this.lblFixedJointIn = Label("lblFixedJointIn", "__Inner");
			this.lblFixedJointColorIn = ColorButton("lblFixedJointColorIn", this.ClickFixedJointInner);
			this.lblFixedJointOut = Label("lblFixedJointOut", "__Outer");
			this.lblFixedJoinOutColor = ColorButton("lblFixedJoinOutColor", this.ClickJointOuter);
			this.gpFixedJoint = Group("gpFixedJoint", "__Fixed joint", lblFixedJointIn, lblFixedJointColorIn, lblFixedJointOut, lblFixedJoinOutColor);
			this.lblMovJointIn = Label("lblMovJointIn", "__Inner");
			this.lblMovJointColorIn = ColorButton("lblMovJointColorIn", this.ClickMovableInner);
			this.lblMovJointOut = Label("lblMovJointOut", "__Outer");
			this.lblMovJointColorOut = ColorButton("lblMovJointColorOut", this.ClickMovJointOuter);
			this.gpMovableJoint = Group("gpMovableJoint", "__Movable joint", lblMovJointIn, lblMovJointColorIn, lblMovJointOut, lblMovJointColorOut);
			this.lblSupportFixedTop = Label("lblSupportFixedTop", "__Top");
			this.lblSupportFixedColorTop = ColorButton("lblSupportFixedColorTop", this.ClickSupportTop);
			this.lblSupportFixedMiddle = Label("lblSupportFixedMiddle", "__Middle");
			this.lblSupportFixedColorMiddle = ColorButton("lblSupportFixedColorMiddle", this.ClickSupportMiddle);
			this.lblFixedSupportBottom = Label("lblFixedSupportBottom", "__Bottom");
			this.lblFixedSupportColorBottom = ColorButton("lblFixedSupportColorBottom", this.ClickSupportBottom);
			this.gpSupportFixed = Group("gpSupportFixed", "__Fixed support", lblSupportFixedTop, lblSupportFixedColorTop, lblSupportFixedMiddle, lblSupportFixedColorMiddle, lblFixedSupportBottom, lblFixedSupportColorBottom);
			this.lblSupportMovableTop = Label("lblSupportMovableTop", "__Top");
			this.lblSupportMovableColorTop = ColorButton("lblSupportMovableColorTop", this.ClickMovSupportTop);
			this.lblSupportMovableMiddle = Label("lblSupportMovableMiddle", "__Middle");
			this.lblSupportMovableColorMiddle = ColorButton("lblSupportMovableColorMiddle", this.ClickMovSupportMiddle);
			this.lblSupportMovableCircles = Label("lblSupportMovableCircles", "__Circles");
			this.lblSupportMovableColorCircles = ColorButton("lblSupportMovableColorCircles", this.ClickSupportCircles);
			this.lblSupportMovableBottom = Label("lblSupportMovableBottom", "__Bottom");
			this.lblSupportMovableColorBottom = ColorButton("lblSupportMovableColorBottom", this.ClickMovSupportBottom);
			this.gpSupportMovable = Group("gpSupportMovable", "__Movable support", lblSupportMovableTop, lblSupportMovableColorTop, lblSupportMovableMiddle, lblSupportMovableColorMiddle, lblSupportMovableCircles, lblSupportMovableColorCircles, lblSupportMovableBottom, lblSupportMovableColorBottom);
			this.lblResetColor = Label("lblResetColor", "__Default colours");
			this.btbResetColor = Button("btbResetColor", "__Reset", this.btbResetColor_Click);
			this.groupPanel1 = Group("groupPanel1", "__Reset", lblResetColor, btbResetColor);
			this.panelEx2 = new Panel { Name = "panelEx2", Dock = DockStyle.Fill };
			this.panelEx2.Controls.Add(Flow(DockStyle.Fill, gpNodes, gpBeams, gpLineLoad, gpPointLoad, gpPanels, gpFixedJoint, gpMovableJoint, gpSupportFixed, gpSupportMovable, groupPanel1));
			this.splitContainer1 = new SplitContainer { Name = "splitContainer1", Dock = DockStyle.Fill };
			this.splitContainer1.Panel1.Controls.Add(this.panel1);
			this.splitContainer1.Panel2.Controls.Add(this.panelEx2);
			this.tbColorSettings = Page("tbColorSettings", "__Colours", this.splitContainer1);

			this.tabContConfig = new TabControl { Name = "tabContConfig", Dock = DockStyle.Fill };
			this.tabContConfig.TabPages.AddRange(new[] { tbCountrySettings, tbLoadCaseConfig, tbMaterial, tabItemGlassStaticConf, tbColorSettings });
			this.tabContConfig.Click += new EventHandler(this.tabContConfig_Click_1);
			this.panelEx1 = new Panel { Name = "panelEx1", Dock = DockStyle.Fill };
			this.panelEx1.Controls.Add(this.tabContConfig);

			this.BT_Ok = Button("BT_Ok", "Ok", null);
			this.BT_Ok.DialogResult = DialogResult.Yes;
			this.BT_Cancel = Button("BT_Cancel", "Cancel", null);
			this.BT_Cancel.DialogResult = DialogResult.Cancel;
			this.buttonLoadDefaults = Button("buttonLoadDefaults", "__Load default values", null);
			this.panel_btn = new Panel { Name = "panel_btn", Dock = DockStyle.Bottom, Height = 40 };
			FlowLayoutPanel buttons = Flow(DockStyle.Fill, BT_Cancel, BT_Ok, buttonLoadDefaults);
			buttons.FlowDirection = FlowDirection.RightToLeft;
			this.panel_btn.Controls.Add(buttons);

			this.AcceptButton = this.BT_Ok;
			this.CancelButton = this.BT_Cancel;
			this.ClientSize = new Size(900, 650);
			this.Controls.Add(this.panelEx1);
			this.Controls.Add(this.panel_btn);
			this.Name = "Dlg_WF_StaticsGlobalConfig";
			this.Text = "__Statics settings";
			this.StartPosition = FormStartPosition.CenterParent;
			this.FormClosing += new FormClosingEventHandler(this.Dlg_WF_StaticsGlobalConfig_FormClosing);
		}

		private static Label Label(string name, string text)
		{
			return new Label { Name = name, Text = text, AutoSize = true };
		}

		private static TextBox TextBox(string name)
		{
			return new TextBox { Name = name, Width = 80 };
		}

		private static VelranexNumericTextBox Numeric(string name)
		{
			return new VelranexNumericTextBox { Name = name, Width = 80 };
		}

		private static CheckBox CheckBox(string name, string text)
		{
			return new CheckBox { Name = name, Text = text, AutoSize = true };
		}

		private static RadioButton Radio(string name, string text)
		{
			return new RadioButton { Name = name, Text = text, AutoSize = true };
		}

		private static Button Button(string name, string text, EventHandler click)
		{
			Button button = new Button { Name = name, Text = text, AutoSize = true };
			if (click != null)
			{
				button.Click += click;
			}
			return button;
		}

		/// <summary>A button that shows a colour of the statics view and picks a new one when clicked.</summary>
		private static Button ColorButton(string name, EventHandler click)
		{
			Button button = Button(name, "", click);
			button.AutoSize = false;
			button.Size = new Size(40, 20);
			return button;
		}

		/// <summary>A preview of an element of the statics view; its blank image takes the colour chosen.</summary>
		private static VelranexTransPictureBox Preview(string name)
		{
			return new VelranexTransPictureBox { Name = name, Size = new Size(24, 24), Image = new Bitmap(24, 24) };
		}

		private static DataGridViewTextBoxColumn Column(string property, string header, string name)
		{
			return new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Name = name };
		}

		private static FlowLayoutPanel Flow(DockStyle dock, params Control[] controls)
		{
			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = dock, AutoSize = true, AutoScroll = dock == DockStyle.Fill, WrapContents = true };
			panel.Controls.AddRange(controls);
			return panel;
		}

		private static GroupBox Group(string name, string text, params Control[] controls)
		{
			GroupBox box = new GroupBox { Name = name, Text = text, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(6) };
			FlowLayoutPanel panel = Flow(DockStyle.None, controls);
			panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			panel.Location = new Point(6, 20);
			// Each caption (a label, check box or radio button; not a unit such as "mm") and each inner group starts a row, so a field stays beside its caption and unit.
			for (int i = 1; i < controls.Length; i++)
			{
				if ((controls[i] is Label || controls[i] is ButtonBase && !(controls[i] is Button)) && controls[i].Text.StartsWith("__") || controls[i] is GroupBox)
				{
					panel.SetFlowBreak(controls[i - 1], true);
				}
			}
			box.Controls.Add(panel);
			return box;
		}

		private static TabPage Page(string name, string text, Control content)
		{
			TabPage page = new TabPage { Name = name, Text = text };
			page.Controls.Add(content);
			return page;
		}
	}
}
