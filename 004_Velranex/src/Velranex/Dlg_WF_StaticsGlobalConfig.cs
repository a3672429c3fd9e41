/*
 * Declares a Windows Forms dialog for global statics settings, with tab pages and controls for
 * load cases, countries, colours, materials and glass calculation, plus a managed config object
 * and a raw pointer to a config struct. The class implements HIPermission, so permission code can
 * ask for the dialog's name, whether it has variables and whether it is visible, and can switch it
 * into edit-permission mode. Entering that mode raises an init flag, runs the icon, visibility,
 * label and translation steps in that order, then clears the config pointer and hides three of the
 * four material group boxes. DisposeComponents releases the component container.
 */
using System.Windows.Forms;
using System.Resources;

using RenviRen.Structure;

using EvnoroComponents;

using HPermissionManagement;

using System.Drawing.Imaging;

namespace Velranex
{
	/// <summary>
	/// Summary description for Dlg_WF_StaticsGlobalConfig.
	/// </summary>
	unsafe public partial class Dlg_WF_StaticsGlobalConfig : System.Windows.Forms.Form, HIPermission
	{
	#region Variables

		/// <summary>
		/// Managed config object for the dialog. It starts as null, so any code that reads it must
		/// expect null until a caller has assigned it. Being protected, derived dialogs can read
		/// and replace it directly.
		/// </summary>
		protected HN_StaticsGlobalConfig   m_GlobalConfig = null;

	#endregion

	#region Dialog Controls

		/// <summary>
		/// Tab control and tab pages that split the settings into separate pages, one each for load
		/// cases, country settings, colours, materials and glass statics.
		/// </summary>
		private System.Windows.Forms.TabControl tabContConfig;
        private System.Windows.Forms.TabPage tbLoadCaseConfig;
		private System.Windows.Forms.Panel panel_btn;

		private System.Windows.Forms.TabPage tbCountrySettings;
		private System.Windows.Forms.TabPage tbColorSettings;
		private System.Windows.Forms.TabPage tbMaterial;
		private System.Windows.Forms.TabPage tabItemGlassStaticConf;
		/// <summary>
		/// One ToolTip component can hold hint texts for any number of controls on the form, so a
		/// single instance is enough for the whole dialog.
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip1;
	#endregion

		/// <summary>
		/// Raw pointer to an H_StaticConfig struct. C# allows this field only inside an unsafe
		/// context, which the class declaration provides, and only for an unmanaged struct type.
		/// The garbage collector does not track pointer fields, so whatever this points at must
		/// stay at a fixed address for as long as the pointer is kept. InitializeEditPermissionMode
		/// sets it back to null, so every dereference needs a null check first.
		/// </summary>
		private unsafe H_StaticConfig * m_pCurrentConfig = null;
		/// <summary>
		/// Raised to true as the very first step of InitializeEditPermissionMode, before icons,
		/// visibility, labels or translation are handled.
		/// </summary>
		private bool m_bInitState;
		/// <summary>
		/// Value returned by GetVisiblePermission. As a bool field it starts as false, so the
		/// dialog reports itself as not visible unless something assigns it.
		/// </summary>
		private bool m_Visible;
		private System.Windows.Forms.Button buttonLoadDefaults;

        private System.Windows.Forms.Label velranexRowLabelDead;

        private System.Windows.Forms.Label velranexRowLabelWind;
        private System.Windows.Forms.Label velranexRowLabelSnow;
        private System.Windows.Forms.Label velranexRowLabelClimatic;
        private System.Windows.Forms.Label velranexRowLabelSelfWeight1;
        private System.Windows.Forms.Label velranexRowLabelWindLoadDefault;
        private System.Windows.Forms.Label velranexRowLabelClimaticLoad;
        private System.Windows.Forms.Label velranexLabelUltimateLimitState;
        private System.Windows.Forms.Label velranexLabel2;
        private System.Windows.Forms.Label velranexLabel1;
        /// <summary>
        /// Grid with one DataGridViewComboBoxColumn (lCTYPE), whose cells pick a value from a list,
        /// and seven DataGridViewTextBoxColumn fields, whose cells are edited as free text and need
        /// parsing wherever their values are read.
        /// </summary>
        private System.Windows.Forms.DataGridView DataGridStaticMaterial;
        private System.Windows.Forms.DataGridViewComboBoxColumn lCTYPEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lCNAMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn uLSPERMDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn uLSVARDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sLSPERMDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sLSVARDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn uLSDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sLSDataGridViewTextBoxColumn;
        /// <summary>
        /// Four material group boxes, numbered 4, 3, 2 and 1, each with the same set of fields: a
        /// name text box, numeric boxes for E-module, thermal expansion, resistance, density and
        /// Poisson value, and unit labels. InitializeEditPermissionMode hides the groups for 2, 3
        /// and 4, so gpMaterial1 is the only one it leaves as it was.
        /// </summary>
        private System.Windows.Forms.GroupBox gpMaterial4;
        private System.Windows.Forms.Label cssLabelMpa4_1;
        private System.Windows.Forms.Label cssLabelMPs4_2;
        private System.Windows.Forms.Label cssLabelTemperature5;
        private System.Windows.Forms.Label cssLabelLoad5;
        private EvnoroComponents.VelranexNumericTextBox textBoxXPoisson4;
        private System.Windows.Forms.Label cssLabelPoisson3;
        private System.Windows.Forms.Label cssLabelName4;
        /// <summary>
        /// Declared as a TextBox, not a Label, despite its name. The same holds for
        /// velranexLabelTemperedGlass, velranexLabelFloatGlass and velranexLabelAluT6, the name
        /// fields of the other material groups.
        /// </summary>
        private System.Windows.Forms.TextBox cssLabelArgon;
        private System.Windows.Forms.Label cssLabelEModule3;
        private System.Windows.Forms.Label cssLabelThermExpansion3;
        private System.Windows.Forms.Label cssLabelResistance3;
        private System.Windows.Forms.Label cssLabelDensity3;
        private EvnoroComponents.VelranexNumericTextBox txtEModule4;
        private EvnoroComponents.VelranexNumericTextBox txtThermalExpansion4;
        private EvnoroComponents.VelranexNumericTextBox txtResistance4;
        private EvnoroComponents.VelranexNumericTextBox txtDensity4;
        private System.Windows.Forms.GroupBox gpMaterial3;
        private System.Windows.Forms.Label cssLabelMPa3_1;
        private System.Windows.Forms.Label cssLabelTemperature3;
        private System.Windows.Forms.Label cssLabelMPa3_2;
        private System.Windows.Forms.Label cssLabelLoad1;
        private System.Windows.Forms.Label cssLabelMPa3;
        private System.Windows.Forms.Label cssLabelLoad2;
        private EvnoroComponents.VelranexNumericTextBox textBoxXPoisson3;
        private System.Windows.Forms.Label cssLabelPoisson;
        private System.Windows.Forms.Label cssLabelName;
        private System.Windows.Forms.TextBox velranexLabelTemperedGlass;
        private System.Windows.Forms.Label cssLabelEModule;
        private System.Windows.Forms.Label cssLabelThermExpansion;
        private System.Windows.Forms.Label cssLabelResistance;
        private System.Windows.Forms.Label cssLabelDensity;
        private EvnoroComponents.VelranexNumericTextBox txtEModule3;
        private EvnoroComponents.VelranexNumericTextBox txtThermalExpansion3;
        private EvnoroComponents.VelranexNumericTextBox txtResistance3;
        private EvnoroComponents.VelranexNumericTextBox txtDensity3;
        private System.Windows.Forms.GroupBox cssGroupPanelMaterial2;
        private System.Windows.Forms.Label cssLabelMPs2_1;
        private System.Windows.Forms.Label cssLabelTemperature2;
        private System.Windows.Forms.Label cssLabelMPs2_2;
        private System.Windows.Forms.Label cssLabelLoad3;
        private EvnoroComponents.VelranexNumericTextBox textBoxXPoisson2;
        private System.Windows.Forms.Label cssLabelPoisson2;
        private System.Windows.Forms.Label cssLabelName2;
        private System.Windows.Forms.TextBox velranexLabelFloatGlass;
        private System.Windows.Forms.Label cssLabelEModule5;
        private System.Windows.Forms.Label cssLabelThermExpansion5;
        private System.Windows.Forms.Label cssLabelResistance5;
        private System.Windows.Forms.Label cssLabelDensity5;
        private EvnoroComponents.VelranexNumericTextBox txtEModule2;
        private EvnoroComponents.VelranexNumericTextBox txtThermalExpansion2;
        private EvnoroComponents.VelranexNumericTextBox txtResistance2;
        private EvnoroComponents.VelranexNumericTextBox txtDensity2;
        private System.Windows.Forms.GroupBox gpMaterial1;
        private System.Windows.Forms.Label cssLabelMPs1_1;
        private System.Windows.Forms.Label cssLabelTemperature4;
        private System.Windows.Forms.Label cssLabelMPs1_2;
        private System.Windows.Forms.Label cssLabelLoad4;
        private EvnoroComponents.VelranexNumericTextBox textBoxXPoisson1;
        private System.Windows.Forms.Label cssLabelPoisson4;
        private System.Windows.Forms.Label cssLabelName3;
        private System.Windows.Forms.TextBox velranexLabelAluT6;
        private System.Windows.Forms.Label cssLabelEModule4;
        private System.Windows.Forms.Label cssLabelThermExpansion4;
        private System.Windows.Forms.Label cssLabelResistance4;
        private System.Windows.Forms.Label cssLabelDensity4;
        private EvnoroComponents.VelranexNumericTextBox txtEmodule1;
        private EvnoroComponents.VelranexNumericTextBox txtThermalExpansion1;
        private EvnoroComponents.VelranexNumericTextBox txtResistance1;
        private EvnoroComponents.VelranexNumericTextBox txtDensity1;
        /// <summary>
        /// Wind, snow and barrier loads use plain TextBox controls, not the numeric text boxes of
        /// the material groups, so they accept any text and whatever reads them has to parse and
        /// check it.
        /// </summary>
        private System.Windows.Forms.GroupBox gbStaticConfLoad;
        private System.Windows.Forms.TextBox txtStaticConfWindLoad;
        private System.Windows.Forms.TextBox txtStaticConfSnowLoad;
        private System.Windows.Forms.TextBox txtStaticConfBarrierLoad;
        private System.Windows.Forms.Label lblStaticConfWindLoad;
        private System.Windows.Forms.Label lblStaticConfSnowLoad;
        /// <summary>
        /// Vertical and non-vertical calculation choices. WinForms radio buttons that share a
        /// parent and have AutoCheck on keep at most one of them checked, so checking one clears
        /// the other.
        /// </summary>
        private System.Windows.Forms.GroupBox gbStaticConfCalculation;
        private System.Windows.Forms.RadioButton rbStaticConfigNonVertical;
        private System.Windows.Forms.RadioButton rbStaticConfigVertical;
        /// <summary>
        /// Mullion, transom and glass deflection limits each pair an absolute and a relative text
        /// box with a length text box (txtStaticLength1, txtStaticLength2, txtStaticLength3) and
        /// unit labels. All of them are plain TextBox controls.
        /// </summary>
        private System.Windows.Forms.GroupBox gbStaticConfLimitDeflect;
        private System.Windows.Forms.GroupBox gbStaticConfMullion;
        private System.Windows.Forms.Label lblStaticUnit1;
        private System.Windows.Forms.Label velranexLabel6;
        private System.Windows.Forms.TextBox txtStaticLength1;
        private System.Windows.Forms.Label lblMullionAbsolute;
        private System.Windows.Forms.Label lblMullionRelative;
        private System.Windows.Forms.TextBox txtStaticConfLimitDeflectMullionAbsolute;
        private System.Windows.Forms.TextBox txtStaticConfLimitDeflectMullionRelative;
        private System.Windows.Forms.GroupBox gbStaticConfTransom;
        private System.Windows.Forms.Label lblStaticUnit2;
        private System.Windows.Forms.Label velranexLabel5;
        private System.Windows.Forms.TextBox txtStaticLength2;
        private System.Windows.Forms.Label lblTransomRelative;
        private System.Windows.Forms.Label lblTransomAbsolute;
        private System.Windows.Forms.TextBox txtStaticConfLimitDeflectTransomAbsolute;
        private System.Windows.Forms.TextBox txtStaticConfLimitDeflectTransomRelative;
        private System.Windows.Forms.GroupBox gbStaticConfGlass;
        private System.Windows.Forms.Label lblStaticGlassAbsoluteUnit;
        private System.Windows.Forms.Label lblStaticGlassAbsolute;
        private System.Windows.Forms.TextBox txtStaticsGlassAbsolute;
        private System.Windows.Forms.Label velranexLabel4;
        private System.Windows.Forms.TextBox txtStaticLength3;
        private System.Windows.Forms.Label lblGlassRelative;
        private System.Windows.Forms.TextBox txtStaticConfLimitDeflectGlassRelative;
        /// <summary>
        /// Glazing position is chosen with two radio buttons, absolute or relative, each beside its
        /// own text box for the value.
        /// </summary>
        private System.Windows.Forms.GroupBox gbStaticConfGlazing;
        private System.Windows.Forms.Label lblStaticUnit3;
        private System.Windows.Forms.TextBox txtStaticConfGlazingPosAbsolute;
        private System.Windows.Forms.TextBox txtStaticConfGlazingPosRelative;
        private System.Windows.Forms.RadioButton rbStaticConfGlazingPosAbsolute;
        private System.Windows.Forms.RadioButton rbStaticConfGlazingPosRelative;
        /// <summary>
        /// Reset group with btnStaticConfReset, and country group with cbCurrentCountry, a
        /// VelranexComboBox for picking the current country.
        /// </summary>
        private System.Windows.Forms.GroupBox gpResetVal;
        private System.Windows.Forms.GroupBox gpCountry;
        private System.Windows.Forms.Button btnStaticConfReset;
        private System.Windows.Forms.Label lblDefaultValues;
        private System.Windows.Forms.Label velranexLabel7;
        private EvnoroComponents.VelranexComboBox cbCurrentCountry;
        /// <summary>
        /// Pin or rigid choice for the mullion joint. The two radio buttons sit in their own group
        /// box, so they exclude each other without affecting other radio buttons on the form.
        /// </summary>
        private System.Windows.Forms.GroupBox gbMullionJoint;
        private System.Windows.Forms.RadioButton rbisPin;
        private System.Windows.Forms.RadioButton rbisRigid;
		/// <summary>
		/// Glass calculation settings held in numeric text boxes: load increment number,
		/// displacement tolerance, total residual forces, mesh size and pressure.
		/// </summary>
		private System.Windows.Forms.GroupBox groupPanelGlassConfig;
        private EvnoroComponents.VelranexNumericTextBox velranexNumericTextBoxLoadIncrementNumber;
        private System.Windows.Forms.Label labelXLoadIncrementNumber;
        private System.Windows.Forms.Label labelXToleranceDisplacements;
        private System.Windows.Forms.Label labelXToleranceResidual;
        private EvnoroComponents.VelranexNumericTextBox velranexNumericTextBoxToleranceDisp;
        private EvnoroComponents.VelranexNumericTextBox velranexNumericTextBoxTotalResidualForces;
        private EvnoroComponents.VelranexNumericTextBox velranexNumericTextBoxMeshSize;
        private EvnoroComponents.VelranexNumericTextBox velranexNumericTextBoxPressure;
		private System.Windows.Forms.Label cssLabelPressure1;
		/// <summary>
		/// Picture boxes for the colour tab, one per drawn part: panels, beams, line and point load
		/// arrows, joints, nodes and supports.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
		private EvnoroComponents.VelranexTransPictureBox pbPanel6;
		private EvnoroComponents.VelranexTransPictureBox pbPanel5;
		private EvnoroComponents.VelranexTransPictureBox pbPanel4;
		private EvnoroComponents.VelranexTransPictureBox pbPanel3;
		private EvnoroComponents.VelranexTransPictureBox pbPanel2;
		private EvnoroComponents.VelranexTransPictureBox pbPanel1;
		private EvnoroComponents.VelranexTransPictureBox pbBeam1;
		private EvnoroComponents.VelranexTransPictureBox pbBeam2;
		private EvnoroComponents.VelranexTransPictureBox pbBeam4;
		private EvnoroComponents.VelranexTransPictureBox pbBeam5;
		private EvnoroComponents.VelranexTransPictureBox pbBeam6;
		private EvnoroComponents.VelranexTransPictureBox pbBeam7;
		private EvnoroComponents.VelranexTransPictureBox pbBeam9;
		private EvnoroComponents.VelranexTransPictureBox pbBeam8;
		private EvnoroComponents.VelranexTransPictureBox pbBeam11;
		private EvnoroComponents.VelranexTransPictureBox pbBeam12;
		private EvnoroComponents.VelranexTransPictureBox pbLineLoadArrowBack4;
		private EvnoroComponents.VelranexTransPictureBox pbLineLoadArrowPeak4;
		private EvnoroComponents.VelranexTransPictureBox pbLineLoadArrowBack3;
		private EvnoroComponents.VelranexTransPictureBox pbLineLoadArrowPeak;
		private EvnoroComponents.VelranexTransPictureBox pbLineLoadArrowBack2;
		private EvnoroComponents.VelranexTransPictureBox pbLineLoadArrowPeak2;
		private EvnoroComponents.VelranexTransPictureBox pbLineLoadArrowBack1;
		private EvnoroComponents.VelranexTransPictureBox pbLineLoadArrowPeak1;
		private EvnoroComponents.VelranexTransPictureBox pbPointLoadArrowBack;
		private EvnoroComponents.VelranexTransPictureBox pbPointLoadPeak;
		private EvnoroComponents.VelranexTransPictureBox pbMovableJointInner;
		private EvnoroComponents.VelranexTransPictureBox pbFixedJointInner;
		private EvnoroComponents.VelranexTransPictureBox pbJointMovableRight;
		private EvnoroComponents.VelranexTransPictureBox pbJointMovableLeft;
		private EvnoroComponents.VelranexTransPictureBox pbJointFixedRight;
		private EvnoroComponents.VelranexTransPictureBox pbJointFixedLeft;
		private EvnoroComponents.VelranexTransPictureBox pbNode10;
		private EvnoroComponents.VelranexTransPictureBox pbNode9;
		private EvnoroComponents.VelranexTransPictureBox pbNode8;
		private EvnoroComponents.VelranexTransPictureBox pbNode7;
		private EvnoroComponents.VelranexTransPictureBox pbNode6;
		private EvnoroComponents.VelranexTransPictureBox pbNode4;
		private EvnoroComponents.VelranexTransPictureBox pbNode3;
		private EvnoroComponents.VelranexTransPictureBox pbNode2;
		private EvnoroComponents.VelranexTransPictureBox pbNode1;
		private EvnoroComponents.VelranexTransPictureBox pbNode5;
		private EvnoroComponents.VelranexTransPictureBox pbMovableSupportBottom;
		private EvnoroComponents.VelranexTransPictureBox pbMovableSupportCircle2;
		private EvnoroComponents.VelranexTransPictureBox pbMovableSupportCircle1;
		private EvnoroComponents.VelranexTransPictureBox pbFixedSupportBottom;
		private EvnoroComponents.VelranexTransPictureBox pbMovableSupportPeak;
		private EvnoroComponents.VelranexTransPictureBox pbMovableSupportTriangle;
		private EvnoroComponents.VelranexTransPictureBox pbFixedSupportTriangle;
		private EvnoroComponents.VelranexTransPictureBox pbFixedSupportPeak;
		private EvnoroComponents.VelranexTransPictureBox pbLineLoadBottom;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.Panel panelEx2;
		private System.Windows.Forms.GroupBox gpNodes;
		private System.Windows.Forms.GroupBox gpBeams;
		private System.Windows.Forms.GroupBox gpLineLoad;
		private System.Windows.Forms.GroupBox gpPanels;
		/// <summary>
		/// These colour swatches are Buttons even though their names start with lbl. The Label
		/// fields declared beside them carry the captions.
		/// </summary>
		private System.Windows.Forms.Button lblBeamColorValid;
		private System.Windows.Forms.Label lblNode;
		private System.Windows.Forms.Button lblLineLoadColorBottom;
		private System.Windows.Forms.Button lblLineLoadColorArrowBack;
		private System.Windows.Forms.Button lblLineLoadColorPeak;
		private System.Windows.Forms.Button lblPanelColorUnSelected;
		private System.Windows.Forms.Button lblPanelColorSelected;
		private System.Windows.Forms.Button lblBeamColorNeutral;
		private System.Windows.Forms.Button lblBeamColorInvalid;
		private System.Windows.Forms.Button lblBeamColorNearlyValid;
		private System.Windows.Forms.Button lblNodeColor;
		private System.Windows.Forms.Label lblLineLoadBack;
		private System.Windows.Forms.Label lblLineLoadArrowBack;
		private System.Windows.Forms.Label lblLineLoadPeak;
		private System.Windows.Forms.Label lblPanelUnselected;
		private System.Windows.Forms.GroupBox gpPointLoad;
		private System.Windows.Forms.Label lblPanelSelected;
		private System.Windows.Forms.Label lblBeamNeutral;
		private System.Windows.Forms.Label lblBeamNearlyValid;
		private System.Windows.Forms.Label lblBeamValid;
		private System.Windows.Forms.Label lblBeamInvalid;
		private System.Windows.Forms.GroupBox gpMovableJoint;
		private System.Windows.Forms.Label lblPointLoadBack;
		private System.Windows.Forms.Label lblPointLoadPeak;
		private System.Windows.Forms.Button lblPointLoadColorBack;
		private System.Windows.Forms.Button lblPointLoadColorPeak;
		private System.Windows.Forms.GroupBox gpFixedJoint;
		private System.Windows.Forms.GroupBox gpSupportFixed;
		private System.Windows.Forms.Label lblStaticConfBarrierLoad;
		private System.Windows.Forms.Label lblMovJointIn;
		private System.Windows.Forms.Label lblMovJointOut;
		private System.Windows.Forms.Button lblMovJointColorIn;
		private System.Windows.Forms.Button lblMovJointColorOut;
		private System.Windows.Forms.GroupBox gpSupportMovable;
		private System.Windows.Forms.Label lblFixedJointIn;
		private System.Windows.Forms.Label lblFixedJointOut;
		private System.Windows.Forms.Button lblFixedJointColorIn;
		private System.Windows.Forms.Button lblFixedJoinOutColor;
		private System.Windows.Forms.Label lblSupportFixedTop;
		private System.Windows.Forms.Label lblSupportFixedMiddle;
		private System.Windows.Forms.Label lblFixedSupportBottom;
		private System.Windows.Forms.Button lblSupportFixedColorTop;
		private System.Windows.Forms.Button lblSupportFixedColorMiddle;
		private System.Windows.Forms.Button lblFixedSupportColorBottom;
		private System.Windows.Forms.Label lblSupportMovableTop;
		private System.Windows.Forms.Label lblSupportMovableMiddle;
		private System.Windows.Forms.Label lblSupportMovableCircles;
		private System.Windows.Forms.Label lblSupportMovableBottom;
		private System.Windows.Forms.Button lblSupportMovableColorTop;
		private System.Windows.Forms.Button lblSupportMovableColorMiddle;
		private System.Windows.Forms.Button lblSupportMovableColorCircles;
		private System.Windows.Forms.Button lblSupportMovableColorBottom;
		private System.Windows.Forms.GroupBox groupPanel1;
		private System.Windows.Forms.Button btbResetColor;
		private System.Windows.Forms.Label lblResetColor;
        /// <summary>
        /// Mesh definition either by number of elements or by element size. Each radio button has
        /// its own numeric text box: velranexNumericTextBoxMesNoElements for the count and
        /// velranexNumericTextBoxMeshSize for the size.
        /// </summary>
        private EvnoroComponents.VelranexNumericTextBox velranexNumericTextBoxMesNoElements;
        private System.Windows.Forms.RadioButton velranexRadioButtonMeshElementsNo;
        private System.Windows.Forms.RadioButton velranexRadioButtonMeshElementSize;
        private System.Windows.Forms.Label labelXMeshDefinition;
        private System.Windows.Forms.Label labelXmm;
        private System.Windows.Forms.Label velranexLabel3;
        private EvnoroComponents.VelranexTransPictureBox pbBeam10;
        private System.Windows.Forms.Label velranexLabel8;
        private System.Windows.Forms.TextBox txtStaticLength4;
        /// <summary>
        /// Minimum and maximum ratio values, entered in two plain text boxes.
        /// </summary>
        private System.Windows.Forms.TextBox txtMinRatio;
        private System.Windows.Forms.Label lblMinMaxRatio;
        private System.Windows.Forms.TextBox txtMaxRatio;
        /// <summary>
        /// Check box for thermal verification. cbStaticsEnabled and cbStaticsUseLength further down
        /// are also plain check boxes, each holding one on or off setting.
        /// </summary>
        private System.Windows.Forms.CheckBox cbStaticsUseThermalVerification;
		/// <summary>
		/// OK and Cancel buttons are protected, unlike most controls here, so derived dialogs can
		/// reach them directly.
		/// </summary>
		protected System.Windows.Forms.Button BT_Cancel;
		protected System.Windows.Forms.Button BT_Ok;
		private System.Windows.Forms.GroupBox gpGeneral;
        private System.Windows.Forms.CheckBox cbStaticsEnabled;
		private System.Windows.Forms.Panel panelEx1;
		private DevComponents.DotNetBar.TextBoxItem textBoxItem1;
		private DevComponents.DotNetBar.TextBoxItem textBoxItem2;
		/// <summary>
		/// DataSet with two tables, dataTableLcConf and dataTableLoadCaseTypes, and eleven
		/// DataColumn fields, dataColumn1 to dataColumn11.
		/// </summary>
		private System.Data.DataSet dataSetLC;
		private System.Data.DataTable dataTableLcConf;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn4;
		private System.Data.DataColumn dataColumn5;
		private System.Data.DataColumn dataColumn6;
		private System.Data.DataColumn dataColumn7;
		private System.Data.DataColumn dataColumn8;
        private System.Windows.Forms.CheckBox cbStaticsUseLength;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataTable dataTableLoadCaseTypes;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataColumn dataColumn11;
        
        /// <summary>
        /// Container for components that are not controls. DisposeComponents disposes it, and
        /// disposing a Container also disposes each component added to it.
        /// </summary>
        private System.ComponentModel.IContainer components;

		#region Permission Management methods from interface
		/// <summary>
		/// Returns a fixed string as the dialog name for the HIPermission interface. Being virtual,
		/// a derived dialog can return its own name instead.
		/// </summary>
		public virtual string GetDialogName()
		{
			return "Static Global Config";
		}

		/// <summary>
		/// Switches the dialog into edit-permission mode in a fixed order. Because the pointer is
		/// cleared only after Translate, InitLabels and Translate still see whatever config pointer
		/// was set before this call. Being virtual, a derived dialog can replace the whole
		/// sequence.
		/// </summary>
		public unsafe virtual void InitializeEditPermissionMode()
		{
			// Raised before any other step, so every setup step below already runs with the flag
			// set.
			m_bInitState = true;
			// Both calls go to the empty methods at the end of this class, so they change nothing.
			SetIcons();
			SetVisibility();
			InitLabels();
			Translate();
            // From here on the dialog refers to no config struct. A later caller must set the
            // pointer again before anything dereferences it.
            m_pCurrentConfig = null;
            // Material groups 2, 3 and 4 are hidden whatever visibility the designer gave them.
            cssGroupPanelMaterial2.Visible = false;
            gpMaterial3.Visible = false;
            gpMaterial4.Visible = false;
		}

		/// <summary>
		/// Always returns false, so the dialog reports no variables to permission code. Being
		/// virtual, a derived dialog can report that it has some.
		/// </summary>
		public virtual bool HasVariables()
		{
			return false;
		}

		/// <summary>
		/// Unlike the other interface members here, this one is not virtual, so a derived dialog
		/// cannot override it. It returns m_Visible unchanged.
		/// </summary>
		public bool GetVisiblePermission()
		{
			return m_Visible;
		}

		#endregion

		/// <summary>
		/// Disposes the component container only when it exists. If it is null, nothing happens.
		/// </summary>
		private void DisposeComponents()
		{
			if(components != null) 
				components.Dispose();
		}

		#region Methodes
			
		/// <summary>
		/// Empty hook called from InitializeEditPermissionMode. It is protected but not virtual, so
		/// a derived class that declares a method with the same name only hides it, and
		/// InitializeEditPermissionMode still calls this empty version.
		/// </summary>
		protected void SetIcons()
		{
		}
		
		/// <summary>
		/// Empty, like SetIcons, and for the same reason a derived class cannot override it. It
		/// also never touches m_Visible, so the value that GetVisiblePermission reports is not
		/// changed by this step.
		/// </summary>
		protected void SetVisibility()
		{
		}
		#endregion
	}
}
