/*
 * Builds the wind-load settings panel, where a user picks a country standard, enters building
 * width, height, depth and site altitude, and chooses the external (Cpe) and internal (Cpi)
 * pressure coefficient modes. Construction runs InitializeComponent, then InitWindLoadDialog to
 * allocate the translator, two native factories and the 3D drawing control, then sets the message
 * defaults, and finally, in the display-type constructor, ApplyDisplay to preset, hide and
 * reposition widgets. Choosing a country deletes the previous native module provider and obtains a
 * new one from the factory. It then builds a country view from that provider, hooks the view's
 * PropertyChanged and DepartmentChangedEvent, and places the view in the right panel. Width,
 * height and depth edits redraw the 3D control and are range-checked on key-up, the altitude is
 * checked against the current view's limits, and Dispose releases the native objects and owned
 * controls through delete_objects.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using velranex_cpp_wrapper_generated_types;
using EvnoroComponents;
using System.Collections.Generic;
using velranex_cpp_wrapper_generated_exports;

namespace WindLoad
{
    public partial class DLG_WindModuleConfig : UserControl
    {
        /// <summary>
        /// Message texts for the error boxes. Initialize sets them to "__"-prefixed defaults,
        /// Translate replaces them through the translator, and ValidateTextBoxForNumeric shows them
        /// in MessageBox calls.
        /// </summary>
        String m_is_not_variable_msg;
        String m_variable_error_msg;
        String m_please_enter_value_msg;
        String m_value_should_be_greather_than_zero_msg;
        String m_value_should_be_less_than;
        String m_height_in_simple_method_should_mgs;
        String m_value_is_to_low;
        String m_value_is_to_heigh;
        String m_windload_GermanyEC_is_not_used_msg;
        String m_value_should_be_greater_than;
        /// <summary>
        /// Set once by a constructor. ApplyDisplay uses it to decide which widgets to hide and
        /// preset, and TogglePanels uses it to pick the manual control: the wind-and-snow one for
        /// Inertie_Roof, the plain one otherwise.
        /// </summary>
        DisplayType _displayType;

        /// <summary>
        /// Both icons are loaded in Initialize from the resource entries stored under the error
        /// providers' names.
        /// </summary>
        System.Drawing.Icon m_IconUp;
        System.Drawing.Icon m_IconDown;
        private bool tmp_show_msg = false;

        /// <summary>
        /// Percentages for the automatic Cpi dialog. They start at 0 in Initialize and change only
        /// when DLG_CpiAutomatic is closed with OK.
        /// </summary>
        private double m_dLSidePercent;
        private double m_dRSidePercent;
        private double m_dFrontPercent;
        private double m_dRearPercent;
        /// <summary>
        /// Paired with m_dNegaivePresure below. Initialize starts them at -0.3 and 0.2, and they go
        /// to DLG_CpiManual as its S and D values, coming back only when that dialog returns OK.
        /// </summary>
        private double m_dPositivePresure;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel velranexPanelLeft;
        private System.Windows.Forms.GroupBox velranexGroupBoxV2CpeSettings;
        private EvnoroComponents.VelranexComboBox velranexComboBoxCPE;
        private DevComponents.Editors.ComboItem comboItemCP1;
        private DevComponents.Editors.ComboItem comboItemElev;
        private DevComponents.Editors.ComboItem comboItemInFill;
        private DevComponents.Editors.ComboItem comboItemProf;
        private System.Windows.Forms.GroupBox velranexGroupBoxV2InternalPressureCoef;
        private EvnoroComponents.VelranexComboBox velranexComboBoxInternalPressure;
        private DevComponents.Editors.ComboItem comboItemCpi0;
        private DevComponents.Editors.ComboItem comboItemManually;
        private DevComponents.Editors.ComboItem comboItemAutomatically;
        private System.Windows.Forms.Button velranexButtonCpi;
        private System.Windows.Forms.GroupBox velranexGroupBoxCountry;
        private EvnoroComponents.VelranexComboBox velranexComboBoxCountries;
        private DevComponents.Editors.ComboItem comboItemFrance;
        private DevComponents.Editors.ComboItem comboItemFrance_FD_DTU_365_P3_2010_10;
        private DevComponents.Editors.ComboItem comboItemGermanDin;
        private DevComponents.Editors.ComboItem comboItemSpain;
        private DevComponents.Editors.ComboItem comboItemPortugal;
        private DevComponents.Editors.ComboItem comboItemUK;
        private System.Windows.Forms.GroupBox velranexGroupBoxDraw;
        private System.Windows.Forms.GroupBox velranexGroupBoxProperties;
        private System.Windows.Forms.Label velranexLabelMDepth;
        private EvnoroComponents.VelranexNumericTextBox VelranexNumericTextBoxAltitude;
        private EvnoroComponents.VelranexNumericTextBox VelranexNumericTextBoxDepth;
        private EvnoroComponents.VelranexNumericTextBox VelranexNumericTextBoxHeight;
        private EvnoroComponents.VelranexNumericTextBox VelranexNumericTextBoxWidth;
        private System.Windows.Forms.Label velranexLabelMAltitude;
        private System.Windows.Forms.Label velranexLabelMHeight;
        private System.Windows.Forms.Label velranexLabelMWidth;
        private System.Windows.Forms.Label velranexLabelAltitude;
        private System.Windows.Forms.Label velranexLabelDepth;
        private System.Windows.Forms.Label velranexLabelHeight;
        private System.Windows.Forms.Label velranexLabelWidth;
        private DevComponents.Editors.ComboItem comboItemSwitzerland;
        private System.Windows.Forms.ErrorProvider errorProviderW;
        private System.Windows.Forms.ErrorProvider errorProviderH;
        private System.Windows.Forms.ErrorProvider errorProviderD;
        private System.Windows.Forms.Panel velranexPanelRight;
        private DevComponents.Editors.ComboItem comboItemBelgium;
        private DevComponents.Editors.ComboItem comboItemNetherlands;
        private DevComponents.Editors.ComboItem comboItemSweden;
        private DevComponents.Editors.ComboItem comboItemNorway;
        private DevComponents.Editors.ComboItem comboItemGermanEc;
        private DevComponents.Editors.ComboItem comboItemAustria;
        private DevComponents.Editors.ComboItem comboItemDenmark;
        private DevComponents.Editors.ComboItem comboItemCzech;
        private DevComponents.Editors.ComboItem comboItemSlovenia;
        private DevComponents.Editors.ComboItem comboItemHungary;
        private DevComponents.Editors.ComboItem comboItemRomania;
        private System.Windows.Forms.Panel velranexPanelTop;
        private System.Windows.Forms.Label velranexLabelCalculationMethod;
        private System.Windows.Forms.RadioButton velranexRadioButtonManual;
        private System.Windows.Forms.RadioButton velranexRadioButtonAutomatic;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label velranexLabelAltitudeMinMax;
        private System.Windows.Forms.Label velranexLabelHighestPoint;
        private EvnoroComponents.VelranexNumericTextBox VelranexNumericTextBoxHighestPoint;
        private System.Windows.Forms.Label velranexLabelMHighestPoint;
        /// <summary>
        /// Created lazily by TogglePanels the first time manual entry is chosen, and then reused.
        /// Both receive the shared translator.
        /// </summary>
        private DLG_ManualSettings m_manual_dlg;
        private DLG_ManualWindAndSnowSettings m_manualWindAndSnow_dlg;
        private double m_dNegaivePresure;
        /// <summary>
        /// Native provider for the selected country. It stays null until a recognised country is
        /// selected, and each selection change deletes the old provider before creating the next
        /// from m_pFactory.
        /// </summary>
        private unsafe H_IModuleProvider* m_pModuleProvider;
        /// <summary>
        /// View built for the current provider and hosted in velranexPanelRight. It is null until
        /// the first country selection, which is why the altitude handlers test it first.
        /// </summary>
        private HN_IView m_pView;
        /// <summary>
        /// Created in InitWindLoadDialog and shared with the manual dialogs, the Cpi dialogs and
        /// the country view. Entries added through SetTranslationForTxt are read back through
        /// GetTranslation calls.
        /// </summary>
        private HN_Translator m_pTranslator;
        /// <summary>
        /// Both factories are allocated once in InitWindLoadDialog and released in delete_objects.
        /// m_pFactory produces every module provider.
        /// </summary>
        private unsafe H_ModuleProviderFactory* m_pFactory;
        private unsafe HN_ViewProviderFactory* m_viewFactory;
        /// <summary>
        /// Created in code rather than in InitializeComponent. It receives W, H and D from the
        /// numeric boxes' TextChanged handlers and from InitWithoutProperties.
        /// </summary>
        private CTR_View3D pictureBoxDraw;
        /// <summary>
        /// Current country. The country handler sets it, and ApplyDisplay forces FrankoF for every
        /// display type except Inertie_Amadeus. SetButtons, RebuildCpi and the key-up handlers
        /// branch on it.
        /// </summary>
        protected WindLoadCountry m_iCountryId;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// If any setup step throws, the base control is disposed and the original exception is
        /// rethrown, so the caller never receives a half-built panel.
        /// </summary>
        public DLG_WindModuleConfig(DisplayType displayType)
        {
            try
            {
                this._displayType = displayType;
                this.Initialize();
                this.ApplyDisplay(displayType);
            }
            catch (Exception)
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Uses Inertie_Amadeus and skips ApplyDisplay. This matches the other constructor, because
        /// ApplyDisplay returns at once for that type and leaves the designer layout, the country
        /// list and an empty selection as they are.
        /// </summary>
        public DLG_WindModuleConfig()
        {
            try
            {
                this._displayType = DisplayType.Inertie_Amadeus;
                this.Initialize();
            }
            catch (Exception)
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Empties the message strings, then releases the native provider, the view and the
        /// translator before the two factories; the provider comes from m_pFactory. The designer
        /// container and the 3D control are disposed last. Each step is guarded by a null test, so
        /// a partly initialised instance can pass through here.
        /// </summary>
        unsafe private void delete_objects()
        {
            this.m_is_not_variable_msg = "";
            this.m_variable_error_msg = "";
            this.m_value_should_be_greather_than_zero_msg = "";
            this.m_value_should_be_less_than = "";
            this.m_height_in_simple_method_should_mgs = "";
            this.m_windload_GermanyEC_is_not_used_msg = "";
            this.m_value_should_be_greater_than = "";

            if (this.m_pModuleProvider != null)
            {
                Module1.delete(this.m_pModuleProvider, 8UL);
            }

            if (this.m_pView  != null)
            {
                this.m_pView.Dispose();
            }

            if (this.m_pTranslator != null)
            {
                this.m_pTranslator.Dispose();
            }

            if (this.m_pFactory != null)
            {
                Module1.delete(this.m_pFactory, 1UL);
            }

            if (this.m_viewFactory != null)
            {
                Module1.delete(this.m_viewFactory, 1UL);
            }

            if (this.components != null)
            {
                this.components.Dispose();
            }

            if (this.pictureBoxDraw != null)
            {
                this.pictureBoxDraw.Dispose();
            }
        }

        /// <summary>
        /// With disposing true, base disposal sits in a finally block, so it still runs if
        /// releasing a native object throws. On the finalizer path (false) only the base is called,
        /// and managed fields are not touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.delete_objects();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        
        /// <summary>
        /// Adds an entry to the shared translator. Texts already on screen keep their old value
        /// until TranslateComboBox or a country change runs Translate again.
        /// </summary>
        public void SetTranslationForTxt(string code, string translation, int TransID, string TransGroup)
        {
            m_pTranslator.SetTranslation(code, translation, TransID, TransGroup);
        }

        /// <summary>
        /// Country items are translated and re-sorted first. Re-selecting the previous country
        /// inside that step can rebuild the view, which calls Translate itself, and Translate then
        /// runs once more here for the remaining texts.
        /// </summary>
        public void TranslateComboBox() 
        {
            this.TranslateAndSortCountryComboBoxItems();
            this.Translate();
        }

        /// <summary>
        /// Returns the raw index into the Cpe list in designer order: 0 CP1, 1 Elev, 2 InFill, 3
        /// Prof, or -1 when nothing is selected.
        /// </summary>
        public int GetCpeType() 
        {
            return this.velranexComboBoxCPE.SelectedIndex;
        }
        
        /// <summary>
        /// Index meanings differ between the two lists. For Switzerland index 1 is Automatically,
        /// while elsewhere it is Manually. SetButtons and velranexButtonCpi_Click read only the
        /// index, so the Cpi button is kept disabled for Switzerland.
        /// </summary>
        public void RebuildCpi()
        {
            if (this.m_iCountryId == (WindLoadCountry.SwitzerCH))
            {
                this.velranexComboBoxInternalPressure.Items.Clear();
                this.velranexComboBoxInternalPressure.Items.AddRange(new object[] {
                this.comboItemCpi0,
                this.comboItemAutomatically
              });
                this.velranexButtonCpi.Enabled = false;
                this.velranexGroupBoxV2CpeSettings.Enabled = false;
                // The handler on SelectedIndexChanged calls SetButtons. The enabled state of the
                // Cpi button therefore also depends on that call after this selection, not only on
                // the line above.
                this.velranexComboBoxInternalPressure.SelectedIndex = 1;
            }
            else
            {
                this.velranexComboBoxInternalPressure.Items.Clear();
                this.velranexComboBoxInternalPressure.Items.AddRange(new object[] {
                    this.comboItemCpi0,
                    this.comboItemManually,
                    this.comboItemAutomatically});
                this.velranexButtonCpi.Enabled = true;
                this.velranexGroupBoxV2CpeSettings.Enabled = true;
                // Index 0 is the closed structure choice. Every country change through the country
                // handler resets the Cpi mode to it, except for Switzerland.
                this.velranexComboBoxInternalPressure.SelectedIndex = 0;

            }
        }

        public DisplayType GetDisplayType()
        {
            return _displayType;
        }

        /// <summary>
        /// Returns the enum as an int. After ApplyDisplay for any type other than Inertie_Amadeus,
        /// it is FrankoF.
        /// </summary>
        public int GetCountry()
        {
            return (int) m_iCountryId;
        }
        
        /// <summary>
        /// InitializeComponent must run first, because InitWindLoadDialog adds the 3D control into
        /// velranexGroupBoxDraw. The "__" texts set below act as fallbacks until Translate replaces
        /// them.
        /// </summary>
        unsafe private void Initialize()
        {
            this.InitializeComponent();
            this.DoubleBuffered = true;
            this.InitWindLoadDialog();

            //Globals
            this.m_is_not_variable_msg = "__is not variable name";
            this.m_variable_error_msg = "__Variable Error";
            this.m_value_should_be_greather_than_zero_msg = "__Value should be greather than zero";
            this.m_value_should_be_less_than = "__Value should be less than ";
            this.m_height_in_simple_method_should_mgs = "__Height of building for Simple method should be less than 25";
            this.m_please_enter_value_msg = "__Field should not be empty.";
            this.m_value_is_to_low = "__Value is too low";
            this.m_value_is_to_heigh = "__Value is too heigh";
            this.m_windload_GermanyEC_is_not_used_msg =
                "__Calculation for Germany EN is outdated and not used anymore Settings are set to Standard Germany values please reconfigure your Statics Settings";
            this.m_value_should_be_greater_than = "__Value should be greater than ";

            //Cpi parameters
            this.m_dPositivePresure = -0.3;
            // Starting values handed to DLG_CpiManual. The four side percentages below start at
            // zero for DLG_CpiAutomatic.
            this.m_dNegaivePresure = 0.2;
            this.m_dLSidePercent = 0;
            this.m_dRSidePercent = 0;
            this.m_dFrontPercent = 0;
            this.m_dRearPercent = 0;


            
            // No provider or view exists until a country is selected. OnDepartmentChangedEvent and
            // the altitude handler rely on the null view to skip view-based limits.
            this.m_pModuleProvider = null;
            this.tmp_show_msg = false;
            this.m_pView = null;

            


            // Reads the icons from the same resource set the designer uses, keyed by the error
            // providers' names.
            System.ComponentModel.ComponentResourceManager tmp_res = new System.ComponentModel.ComponentResourceManager(typeof(DLG_WindModuleConfig));
            m_IconUp = (System.Drawing.Icon)tmp_res.GetObject("errorProviderH.Icon");
            m_IconDown = (System.Drawing.Icon)tmp_res.GetObject("errorProviderW.Icon");


        }

        /// <summary>
        /// Allocates the native factories through Module1.@new and casts the results to their
        /// types. It also places the 3D control at (45, 25) with size 132×155 inside the draw
        /// group, on a white background.
        /// </summary>
        unsafe private void InitWindLoadDialog()
        {

            this.m_pTranslator = new HN_Translator();
            this.m_pFactory = (H_ModuleProviderFactory*)Module1.@new(1UL);
            this.m_viewFactory = (HN_ViewProviderFactory*)Module1.@new(1UL);

            CTR_View3D tmp_ctr = new CTR_View3D();
            this.pictureBoxDraw = tmp_ctr;
            this.velranexGroupBoxDraw.Controls.Add(tmp_ctr);
            System.Drawing.Point tmp_p = new System.Drawing.Point(45, 25);
            this.pictureBoxDraw.Location = tmp_p;
            this.pictureBoxDraw.Name = "panel1";
            System.Drawing.Size tmp_s = new System.Drawing.Size(132, 155);
            this.pictureBoxDraw.Size = tmp_s;
            this.pictureBoxDraw.TabIndex = 0;
            System.Drawing.Color tmp_c = new System.Drawing.Color();
            tmp_c = System.Drawing.Color.White;
            this.pictureBoxDraw.BackColor = tmp_c;


        }

        /// <summary>
        /// Each lookup passes a key together with the control's current text. When Translate runs
        /// again, the text already translated is what gets passed back.
        /// </summary>
        private void Translate()
        {
            this.velranexGroupBoxDraw.Text = this.m_pTranslator.GetTranslation("velranexGroupBoxDraw", this.velranexGroupBoxDraw.Text);

            this.velranexGroupBoxProperties.Text = this.m_pTranslator.GetTranslation("velranexGroupBoxProperties", this.velranexGroupBoxProperties.Text);
            this.velranexLabelMDepth.Text = this.m_pTranslator.GetTranslation("velranexLabelMDepth", this.velranexLabelMDepth.Text);
            this.velranexLabelMAltitude.Text = this.m_pTranslator.GetTranslation("velranexLabelMAltitude", this.velranexLabelMAltitude.Text);
            this.velranexLabelMHeight.Text = this.m_pTranslator.GetTranslation("velranexLabelMHeight", this.velranexLabelMHeight.Text);
            this.velranexLabelMWidth.Text = this.m_pTranslator.GetTranslation("velranexLabelMWidth", this.velranexLabelMWidth.Text);
            this.velranexLabelAltitude.Text = this.m_pTranslator.GetTranslation("velranexLabelAltitude", this.velranexLabelAltitude.Text);
            this.velranexLabelDepth.Text = this.m_pTranslator.GetTranslation("velranexLabelDepth", this.velranexLabelDepth.Text);
            this.velranexLabelHeight.Text = this.m_pTranslator.GetTranslation("velranexLabelHeight", this.velranexLabelHeight.Text);
            this.velranexLabelWidth.Text = this.m_pTranslator.GetTranslation("velranexLabelWidth", this.velranexLabelWidth.Text);


            this.velranexGroupBoxCountry.Text = this.m_pTranslator.GetTranslation("velranexGroupBoxCountry", this.velranexGroupBoxCountry.Text);

            this.velranexLabelMDepth.Text = this.m_pTranslator.GetTranslation("velranexLabelMDepth", this.velranexLabelMDepth.Text);
            this.velranexLabelCalculationMethod.Text = this.m_pTranslator.GetTranslation("velranexLabelCalculationMethod", this.velranexLabelCalculationMethod.Text);
            this.velranexRadioButtonManual.Text = this.m_pTranslator.GetTranslation("velranexRadioButtonManual", this.velranexRadioButtonManual.Text);
            this.velranexRadioButtonAutomatic.Text = this.m_pTranslator.GetTranslation("velranexRadioButtonAutomatic", this.velranexRadioButtonAutomatic.Text);


            this.comboItemAutomatically.Text = this.m_pTranslator.GetTranslation("comboItemAutomatically", this.comboItemAutomatically.Text);
            this.comboItemManually.Text = this.m_pTranslator.GetTranslation("comboItemManually", this.comboItemManually.Text);
            this.comboItemCpi0.Text = this.m_pTranslator.GetTranslation("comboItemCpi0", this.comboItemCpi0.Text);
            this.velranexGroupBoxV2InternalPressureCoef.Text = this.m_pTranslator.GetTranslation("velranexGroupBoxV2InternalPressureCoef", this.velranexGroupBoxV2InternalPressureCoef.Text);

            //Globals
            this.m_is_not_variable_msg = this.m_pTranslator.GetTranslation("IsNotAVariableBNameMsg", m_is_not_variable_msg);
            this.m_please_enter_value_msg = this.m_pTranslator.GetTranslation("FieldCanNotBeEmptyMsg", m_please_enter_value_msg);
            this.m_variable_error_msg = this.m_pTranslator.GetTranslation("VariableErrorMsg", m_variable_error_msg);
            this.m_value_should_be_greather_than_zero_msg = this.m_pTranslator.GetTranslation("ValueShouleBeGreatherThanZeroMsg", m_value_should_be_greather_than_zero_msg);
            this.m_value_should_be_less_than = this.m_pTranslator.GetTranslation("ValueShouleBeLessThanMsg", m_value_should_be_less_than);
            this.m_height_in_simple_method_should_mgs = this.m_pTranslator.GetTranslation("HeightInSimpleMethodLesstThan25Msg", m_height_in_simple_method_should_mgs);
            this.m_windload_GermanyEC_is_not_used_msg = this.m_pTranslator.GetTranslation("GermanyENOutdated", m_windload_GermanyEC_is_not_used_msg);


            this.comboItemCP1.Text = this.m_pTranslator.GetTranslation("comboItemCP1", this.comboItemCP1.Text);
            this.comboItemElev.Text = this.m_pTranslator.GetTranslation("comboItemElev", this.comboItemElev.Text);
            this.comboItemInFill.Text = this.m_pTranslator.GetTranslation("comboItemInFill", this.comboItemInFill.Text);
            this.comboItemProf.Text = this.m_pTranslator.GetTranslation("comboItemProf", this.comboItemProf.Text);
            this.velranexGroupBoxV2CpeSettings.Text = this.m_pTranslator.GetTranslation("velranexGroupBoxV2CpeSettings", this.velranexGroupBoxV2CpeSettings.Text);
            this.m_value_is_to_low = this.m_pTranslator.GetTranslation("ValueIsToLowMsg", m_value_is_to_low);
            this.m_value_is_to_heigh = this.m_pTranslator.GetTranslation("ValueIsToHeighMsg", m_value_is_to_heigh);
            this.toolTip1.SetToolTip(this.velranexButtonCpi, this.m_pTranslator.GetTranslation("velranexButtonCpi", " "));
            this.m_value_should_be_greater_than = this.m_pTranslator.GetTranslation("ValueShouleBeGreaterThanMsg", m_value_should_be_greater_than);

            // The altitude range label changes only when a translation exists, and its
            // placeholders @(1) and @(2) are filled with 0 and 100000. Because a country change
            // calls Translate, this resets the label to that fixed range until
            // OnDepartmentChangedEvent writes the view's own limits.
            string cloudburst = this.m_pTranslator.GetTranslation("velranexLabelAltitudeMinMax", "");
            if (!string.IsNullOrEmpty(cloudburst))
            {
                this.velranexLabelAltitudeMinMax.Text = cloudburst.Replace("@(1)", "0").Replace("@(2)", "100000");
            }

            this.velranexLabelHighestPoint.Text = this.m_pTranslator.GetTranslation("velranexLabelHighestPoint", this.velranexLabelHighestPoint.Text);
            this.velranexLabelMHighestPoint.Text = this.m_pTranslator.GetTranslation("velranexLabelMHighestPoint", this.velranexLabelMHighestPoint.Text);

        }



        /// <summary>
        /// Row pitch is taken from the designer positions. For example, label_diff = 49 − 22 = 27,
        /// text_box_diff = 46 − 19 = 27 and label_m_diff = 48 − 21 = 27, so max_diff = 27. Every
        /// display type except Inertie_Amadeus then forces France, locks the country list, inserts
        /// a Highest Point row below Depth and pushes the Altitude row down.
        /// </summary>
        private void ApplyDisplay(DisplayType displayType)
        {
            int label_diff = this.velranexLabelHeight.Location.Y - this.velranexLabelWidth.Location.Y;
            int text_box_diff = this.VelranexNumericTextBoxHeight.Location.Y - this.VelranexNumericTextBoxWidth.Location.Y;
            int label_m_diff = this.velranexLabelMHeight.Location.Y - this.velranexLabelMWidth.Location.Y;
            int max_diff = Math.Max(Math.Max(label_diff, text_box_diff), label_m_diff);

            switch (displayType)
            {
                case DisplayType.Inertie_Amadeus:
                    // Returns before the common code, so this type keeps the designer layout, has
                    // no preselected country and leaves the country list enabled.
                    return;

                // The FD DTU France item is not in the designer list, so it is added here before
                // being selected. The country handler maps it to FrankoF, as it does plain France.
                case DisplayType.Inertie_Window:
                    this.velranexComboBoxCPE.SelectedItem = this.comboItemInFill;
                    this.velranexGroupBoxV2CpeSettings.Hide();

                    this.velranexComboBoxInternalPressure.SelectedItem = this.comboItemCpi0;
                    this.velranexGroupBoxV2InternalPressureCoef.Hide();
                    this.velranexComboBoxCountries.Items.Add(this.comboItemFrance_FD_DTU_365_P3_2010_10);
                    this.velranexComboBoxCountries.SelectedItem = this.comboItemFrance_FD_DTU_365_P3_2010_10;
                    break;

                // Facade mode fixes the Cpe to Elev and Cpi to closed structure, and hides the
                // drawing. The common code below still repositions the Highest Point and Altitude
                // rows under Depth.
                case DisplayType.Inertie_Fasade:
                    this.velranexComboBoxCPE.SelectedItem = this.comboItemElev;
                    this.velranexGroupBoxV2CpeSettings.Hide();

                    this.velranexComboBoxInternalPressure.SelectedItem = this.comboItemCpi0;
                    this.velranexGroupBoxV2InternalPressureCoef.Hide();

                    this.velranexGroupBoxDraw.Hide();


                    break;

                // Roof mode hides the W, H and D rows and moves the Depth controls one pitch above
                // the Width row. The common code then stacks Highest Point on the old Width row.
                case DisplayType.Inertie_Roof:
                    this.velranexComboBoxCPE.SelectedItem = this.comboItemElev;
                    this.velranexGroupBoxV2CpeSettings.Hide();

                    this.velranexComboBoxInternalPressure.SelectedItem = this.comboItemCpi0;
                    this.velranexGroupBoxV2InternalPressureCoef.Hide();

                    this.VelranexNumericTextBoxDepth.Hide();
                    this.VelranexNumericTextBoxHeight.Hide();
                    this.VelranexNumericTextBoxWidth.Hide();

                    this.velranexLabelMDepth.Hide();
                    this.velranexLabelMHeight.Hide();
                    this.velranexLabelMWidth.Hide();

                    this.velranexLabelDepth.Hide();
                    this.velranexLabelHeight.Hide();
                    this.velranexLabelWidth.Hide();

                    //move to upper row
                    Point tmp_point_width_nt = this.VelranexNumericTextBoxWidth.Location;
                    Point tmp_point_width_ct = this.VelranexNumericTextBoxWidth.Location;
                    // With the designer values the hidden depth box goes to Y = 19 − 27 = −8. The
                    // common code then places Highest Point at −8 + 27 = 19 and Altitude at 46.
                    Point tmp_point_d = new Point(tmp_point_width_nt.X, tmp_point_width_ct.Y - text_box_diff);
                    this.VelranexNumericTextBoxDepth.Location = tmp_point_d;

                    
                    Point tmp_point_width_lt = this.velranexLabelWidth.Location;
                    Point tmp_point_width_lc = this.velranexLabelWidth.Location;
                    Point tmp_point_l = new Point(tmp_point_width_lc.X, tmp_point_width_lt.Y - label_diff);
                    this.velranexLabelDepth.Location = tmp_point_l;


                    Point tmp_point_width_lm_t = this.velranexLabelMWidth.Location;
                    Point tmp_point_width_lm_c = this.velranexLabelMWidth.Location;
                    Point tmp_point_l_m = new Point(tmp_point_width_lm_c.X, tmp_point_width_lm_t.Y - label_m_diff);
                    this.velranexLabelMDepth.Location = tmp_point_l_m;

                    Size tmp_size_b_t =   this.velranexGroupBoxProperties.Size;
                    Size tmp_size_b_c = this.velranexGroupBoxProperties.Size;
                    // Three rows are removed: 132 − 3 × 27 = 51. The common code adds two rows
                    // back, so the group ends at 105.
                    Size tmp_size_b = new Size(tmp_size_b_c.Width, tmp_size_b_t.Height - max_diff * 3);
                    this.velranexGroupBoxProperties.Size = tmp_size_b;

                    // Only the roof layout resizes the whole control, widening it from the
                    // designer 667 to 817 while keeping the height.
                    Size tmp_size_this = new Size(817, 542);
                    this.Size = tmp_size_this;

                    this.velranexGroupBoxDraw.Hide();

                    break;

                default:
                    break;
            }

            // The window layout keeps its FD DTU item. Every other type reaching here selects
            // plain France. The country id is set directly, and the disabled list prevents any
            // other choice.
            if (displayType != DisplayType.Inertie_Window)
            {
                this.velranexComboBoxCountries.SelectedItem = this.comboItemFrance;
            }
            this.m_iCountryId = WindLoadCountry.FrankoF;
            this.velranexComboBoxCountries.Enabled = false;

            Point tmp_point_depth_lc = this.velranexLabelDepth.Location;
            Point tmp_point_depth_lt = this.velranexLabelDepth.Location;
            // For the window and facade layouts, Depth's label is at 76 and its box at 73, so the
            // Highest Point label goes to 103 and its box to 100.
            Point tmp_point_hl = new Point(tmp_point_depth_lt.X, tmp_point_depth_lc.Y + label_diff);
            this.velranexLabelHighestPoint.Location = tmp_point_hl;


            Point tmp_point_depth_ct = this.VelranexNumericTextBoxDepth.Location;
            Point tmp_point_depth_cc = this.VelranexNumericTextBoxDepth.Location;
            Point tmp_point_c = new Point(tmp_point_depth_cc.X, tmp_point_depth_ct.Y + text_box_diff);
            this.VelranexNumericTextBoxHighestPoint.Location = tmp_point_c;


            Point tmp_point_depth_lmt = this.velranexLabelMDepth.Location;
            Point tmp_point_depth_lmc = this.velranexLabelMDepth.Location;
            Point tmp_point_lm = new Point(tmp_point_depth_lmc.X, tmp_point_depth_lmt.Y + label_m_diff);
            this.velranexLabelMHighestPoint.Location = tmp_point_lm;


            this.velranexLabelHighestPoint.Show();
            this.VelranexNumericTextBoxHighestPoint.Show();
            this.velranexLabelMHighestPoint.Show();

            Point tmp_point_hp_lt = this.velranexLabelHighestPoint.Location;
            Point tmp_point_hp_lc = this.velranexLabelHighestPoint.Location;
            Point tmp_point_hp_l = new Point(tmp_point_hp_lc.X, tmp_point_hp_lt.Y + label_diff);
            // Altitude moves one pitch below Highest Point. For the non-roof layouts this takes
            // its label from 103 to 130 and its box from 100 to 127.
            this.velranexLabelAltitude.Location = tmp_point_hp_l;

            Point tmp_point_hp_ct = this.VelranexNumericTextBoxHighestPoint.Location;
            Point tmp_point_hp_cc = this.VelranexNumericTextBoxHighestPoint.Location;
            Point tmp_point_hp_c = new Point(tmp_point_hp_cc.X, tmp_point_hp_ct.Y + text_box_diff);
            this.VelranexNumericTextBoxAltitude.Location = tmp_point_hp_c;

            Point tmp_point_hp_lm_t = this.velranexLabelMHighestPoint.Location;
            Point tmp_point_hp_lm_c = this.velranexLabelMHighestPoint.Location;
            Point tmp_point_hp_m = new Point(tmp_point_hp_lm_c.X, tmp_point_hp_lm_t.Y + label_m_diff);
            this.velranexLabelMAltitude.Location = tmp_point_hp_m;

            Point tmp_point_alt_lt = this.velranexLabelAltitude.Location;
            Point tmp_point_alt_lc = this.velranexLabelAltitude.Location;
            Point tmp_point_alt = new Point(tmp_point_alt_lc.X, tmp_point_alt_lt.Y + label_diff);
            // The range label is placed one pitch below the Altitude label, for example at 157 in
            // the non-roof layouts, and only now shown. The designer creates it hidden with no
            // location.
            this.velranexLabelAltitudeMinMax.Location = tmp_point_alt;
            this.velranexLabelAltitudeMinMax.Show();

            // Two rows are added (Highest Point and the range label): 2 × 27 = 54. The properties
            // group for window and facade grows from 132 to 186, and the draw group moves from Y
            // 200 to 254.
            int tmp_new_deltaH = max_diff * 2;
            Size tmp_size_box_prop = new Size(this.velranexGroupBoxProperties.Width, this.velranexGroupBoxProperties.Height + tmp_new_deltaH);
            this.velranexGroupBoxProperties.Size = tmp_size_box_prop;

            Point tmp_point_gp_t = this.velranexGroupBoxDraw.Location;
            Point tmp_point_gp_c = this.velranexGroupBoxDraw.Location;
            Point tmp_point_gp = new Point(tmp_point_gp_c.X, tmp_point_gp_t.Y + tmp_new_deltaH);
            this.velranexGroupBoxDraw.Location = tmp_point_gp;

            
        }

        /// <summary>
        /// Raised by the country view. For GermanDIN with AdditionalData 1, a height above 25 is
        /// cut to 25. Switzerland and Spain run their own validators, and other countries are
        /// ignored.
        /// </summary>
        private void onPropertyChanged(object sender, CountryControlEventArgs e)
        {
            int country = e.CountryId;
            if (country == (int)WindLoadCountry.GermanDIN)
            {
                if (e.AdditionalData == 1)
                {
                    if (VelranexNumericTextBoxHeight.GetNumericValue() > 25)
                    {
                        VelranexNumericTextBoxHeight.SetNumericValue(25);
                    }
                }
            }
            else if (country == (int)WindLoadCountry.SwitzerCH)
            {
                ValidateSwizz();
            }
            else if (country == (int)WindLoadCountry.Espagne)
            {
                ValidateSpain();
            }
        }

        /// <summary>
        /// Designer layout. The country list holds 16 items in English alphabetical order.
        /// comboItemGermanEc is created but not listed here, and the FD DTU item is added only by
        /// ApplyDisplay. The Highest Point box, its labels and the altitude range label start
        /// hidden, without a location, until ApplyDisplay places them. The handlers wired here
        /// include TogglePanels through both radio buttons, SetButtons through the Cpi list, the
        /// country handler, TextChanged and KeyUp on W/H/D, Validated on Altitude, and Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(DLG_WindModuleConfig));
            this.velranexPanelTop = new global::System.Windows.Forms.Panel();
            this.velranexLabelCalculationMethod = new global::System.Windows.Forms.Label();
            this.velranexRadioButtonManual = new global::System.Windows.Forms.RadioButton();
            this.velranexRadioButtonAutomatic = new global::System.Windows.Forms.RadioButton();
            this.panelMain = new global::System.Windows.Forms.Panel();
            this.velranexPanelRight = new global::System.Windows.Forms.Panel();
            this.velranexPanelLeft = new global::System.Windows.Forms.Panel();
            this.velranexGroupBoxV2CpeSettings = new global::System.Windows.Forms.GroupBox();
            this.velranexComboBoxCPE = new global::EvnoroComponents.VelranexComboBox();
            this.comboItemCP1 = new global::DevComponents.Editors.ComboItem();
            this.comboItemElev = new global::DevComponents.Editors.ComboItem();
            this.comboItemInFill = new global::DevComponents.Editors.ComboItem();
            this.comboItemProf = new global::DevComponents.Editors.ComboItem();
            this.velranexGroupBoxV2InternalPressureCoef = new global::System.Windows.Forms.GroupBox();
            this.velranexComboBoxInternalPressure = new global::EvnoroComponents.VelranexComboBox();
            this.comboItemCpi0 = new global::DevComponents.Editors.ComboItem();
            this.comboItemManually = new global::DevComponents.Editors.ComboItem();
            this.comboItemAutomatically = new global::DevComponents.Editors.ComboItem();
            this.velranexButtonCpi = new global::System.Windows.Forms.Button();
            this.velranexGroupBoxCountry = new global::System.Windows.Forms.GroupBox();
            this.velranexComboBoxCountries = new global::EvnoroComponents.VelranexComboBox();
            this.comboItemAustria = new global::DevComponents.Editors.ComboItem();
            this.comboItemBelgium = new global::DevComponents.Editors.ComboItem();
            this.comboItemCzech = new global::DevComponents.Editors.ComboItem();
            this.comboItemDenmark = new global::DevComponents.Editors.ComboItem();
            this.comboItemFrance = new global::DevComponents.Editors.ComboItem();
            this.comboItemFrance_FD_DTU_365_P3_2010_10 = new global::DevComponents.Editors.ComboItem();
            this.comboItemGermanDin = new global::DevComponents.Editors.ComboItem();
            this.comboItemHungary = new global::DevComponents.Editors.ComboItem();
            this.comboItemNetherlands = new global::DevComponents.Editors.ComboItem();
            this.comboItemNorway = new global::DevComponents.Editors.ComboItem();
            this.comboItemPortugal = new global::DevComponents.Editors.ComboItem();
            this.comboItemRomania = new global::DevComponents.Editors.ComboItem();
            this.comboItemSlovenia = new global::DevComponents.Editors.ComboItem();
            this.comboItemSpain = new global::DevComponents.Editors.ComboItem();
            this.comboItemSweden = new global::DevComponents.Editors.ComboItem();
            this.comboItemSwitzerland = new global::DevComponents.Editors.ComboItem();
            this.comboItemUK = new global::DevComponents.Editors.ComboItem();
            this.velranexGroupBoxDraw = new global::System.Windows.Forms.GroupBox();
            this.velranexGroupBoxProperties = new global::System.Windows.Forms.GroupBox();
            this.velranexLabelMDepth = new global::System.Windows.Forms.Label();
            this.VelranexNumericTextBoxAltitude = new global::EvnoroComponents.VelranexNumericTextBox();
            this.velranexLabelAltitudeMinMax = new global::System.Windows.Forms.Label();
            this.VelranexNumericTextBoxHighestPoint = new global::EvnoroComponents.VelranexNumericTextBox();
            this.VelranexNumericTextBoxDepth = new global::EvnoroComponents.VelranexNumericTextBox();
            this.VelranexNumericTextBoxHeight = new global::EvnoroComponents.VelranexNumericTextBox();
            this.VelranexNumericTextBoxWidth = new global::EvnoroComponents.VelranexNumericTextBox();
            this.velranexLabelMAltitude = new global::System.Windows.Forms.Label();
            this.velranexLabelMHeight = new global::System.Windows.Forms.Label();
            this.velranexLabelMHighestPoint = new global::System.Windows.Forms.Label();
            this.velranexLabelMWidth = new global::System.Windows.Forms.Label();
            this.velranexLabelAltitude = new global::System.Windows.Forms.Label();
            this.velranexLabelDepth = new global::System.Windows.Forms.Label();
            this.velranexLabelHighestPoint = new global::System.Windows.Forms.Label();
            this.velranexLabelHeight = new global::System.Windows.Forms.Label();
            this.velranexLabelWidth = new global::System.Windows.Forms.Label();
            this.comboItemGermanEc = new global::DevComponents.Editors.ComboItem();
            this.errorProviderW = new global::System.Windows.Forms.ErrorProvider(this.components);
            this.errorProviderH = new global::System.Windows.Forms.ErrorProvider(this.components);
            this.errorProviderD = new global::System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new global::System.Windows.Forms.ToolTip(this.components);
            this.velranexPanelTop.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.velranexPanelLeft.SuspendLayout();
            this.velranexGroupBoxV2CpeSettings.SuspendLayout();
            this.velranexGroupBoxV2InternalPressureCoef.SuspendLayout();
            this.velranexGroupBoxCountry.SuspendLayout();
            this.velranexGroupBoxProperties.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.errorProviderW)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.errorProviderH)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.errorProviderD)).BeginInit();
            this.SuspendLayout();
            // 
            // velranexPanelTop
            // 
            this.velranexPanelTop.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right));
            this.velranexPanelTop.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.velranexPanelTop.Controls.Add(this.velranexLabelCalculationMethod);
            this.velranexPanelTop.Controls.Add(this.velranexRadioButtonManual);
            this.velranexPanelTop.Controls.Add(this.velranexRadioButtonAutomatic);
            this.velranexPanelTop.Location = new global::System.Drawing.Point(0, 0);
            this.velranexPanelTop.Name = "velranexPanelTop";
            this.velranexPanelTop.Size = new global::System.Drawing.Size(667, 30);
            this.velranexPanelTop.TabIndex = 77;
            // 
            // velranexLabelCalculationMethod
            // 
            this.velranexLabelCalculationMethod.AutoSize = true;
            this.velranexLabelCalculationMethod.BackColor = global::System.Drawing.Color.Transparent;
            this.velranexLabelCalculationMethod.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexLabelCalculationMethod.Location = new global::System.Drawing.Point(16, 7);
            this.velranexLabelCalculationMethod.MinimumSize = new global::System.Drawing.Size(0, 15);
            this.velranexLabelCalculationMethod.Name = "velranexLabelCalculationMethod";
            this.velranexLabelCalculationMethod.Size = new global::System.Drawing.Size(113, 15);
            this.velranexLabelCalculationMethod.TabIndex = 83;
            this.velranexLabelCalculationMethod.Text = "__Calculation Method:";
            // 
            // velranexRadioButtonManual
            // 
            this.velranexRadioButtonManual.AutoSize = true;
            this.velranexRadioButtonManual.BackColor = global::System.Drawing.Color.Transparent;
            this.velranexRadioButtonManual.Location = new global::System.Drawing.Point(446, 5);
            this.velranexRadioButtonManual.MinimumSize = new global::System.Drawing.Size(0, 15);
            this.velranexRadioButtonManual.Name = "velranexRadioButtonManual";
            this.velranexRadioButtonManual.Size = new global::System.Drawing.Size(98, 17);
            this.velranexRadioButtonManual.TabIndex = 82;
            this.velranexRadioButtonManual.Text = "__Manual entry";
            this.velranexRadioButtonManual.UseVisualStyleBackColor = false;
            this.velranexRadioButtonManual.CheckedChanged += new global::System.EventHandler(this.velranexRadioButtonManual_CheckedChanged);
            // 
            // velranexRadioButtonAutomatic
            // 
            this.velranexRadioButtonAutomatic.AutoSize = true;
            this.velranexRadioButtonAutomatic.BackColor = global::System.Drawing.Color.Transparent;
            this.velranexRadioButtonAutomatic.Checked = true;
            this.velranexRadioButtonAutomatic.Location = new global::System.Drawing.Point(146, 5);
            this.velranexRadioButtonAutomatic.MinimumSize = new global::System.Drawing.Size(0, 15);
            this.velranexRadioButtonAutomatic.Name = "velranexRadioButtonAutomatic";
            this.velranexRadioButtonAutomatic.Size = new global::System.Drawing.Size(289, 17);
            this.velranexRadioButtonAutomatic.TabIndex = 81;
            this.velranexRadioButtonAutomatic.TabStop = true;
            this.velranexRadioButtonAutomatic.Text = "__Automatic calculation according to national standards";
            this.velranexRadioButtonAutomatic.UseVisualStyleBackColor = false;
            this.velranexRadioButtonAutomatic.CheckedChanged += new global::System.EventHandler(this.velranexRadioButtonAutomatic_CheckedChanged);
            // 
            // panelMain
            // 
            this.panelMain.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
            | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right));
            this.panelMain.Controls.Add(this.velranexPanelRight);
            this.panelMain.Controls.Add(this.velranexPanelLeft);
            this.panelMain.Location = new global::System.Drawing.Point(0, 28);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new global::System.Drawing.Size(667, 512);
            this.panelMain.TabIndex = 78;
            // 
            // velranexPanelRight
            // 
            this.velranexPanelRight.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
            | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right));
            this.velranexPanelRight.Location = new global::System.Drawing.Point(250, 0);
            this.velranexPanelRight.Margin = new global::System.Windows.Forms.Padding(0);
            this.velranexPanelRight.Name = "velranexPanelRight";
            this.velranexPanelRight.Size = new global::System.Drawing.Size(417, 512);
            this.velranexPanelRight.TabIndex = 106;
            // 
            // velranexPanelLeft
            // 
            this.velranexPanelLeft.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
            | global::System.Windows.Forms.AnchorStyles.Left)));
            this.velranexPanelLeft.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.velranexPanelLeft.Controls.Add(this.velranexGroupBoxV2CpeSettings);
            this.velranexPanelLeft.Controls.Add(this.velranexGroupBoxV2InternalPressureCoef);
            this.velranexPanelLeft.Controls.Add(this.velranexGroupBoxCountry);
            this.velranexPanelLeft.Controls.Add(this.velranexGroupBoxDraw);
            this.velranexPanelLeft.Controls.Add(this.velranexGroupBoxProperties);
            this.velranexPanelLeft.Location = new global::System.Drawing.Point(0, 0);
            this.velranexPanelLeft.Margin = new global::System.Windows.Forms.Padding(0);
            this.velranexPanelLeft.Name = "velranexPanelLeft";
            this.velranexPanelLeft.Size = new global::System.Drawing.Size(249, 512);
            this.velranexPanelLeft.TabIndex = 80;
            // 
            // velranexGroupBoxV2CpeSettings
            // 
            this.velranexGroupBoxV2CpeSettings.Controls.Add(this.velranexComboBoxCPE);
            this.velranexGroupBoxV2CpeSettings.Location = new global::System.Drawing.Point(11, 392);
            this.velranexGroupBoxV2CpeSettings.Margin = new global::System.Windows.Forms.Padding(0);
            this.velranexGroupBoxV2CpeSettings.Name = "velranexGroupBoxV2CpeSettings";
            this.velranexGroupBoxV2CpeSettings.Size = new global::System.Drawing.Size(233, 49);
            this.velranexGroupBoxV2CpeSettings.TabIndex = 104;
            this.velranexGroupBoxV2CpeSettings.TabStop = false;
            this.velranexGroupBoxV2CpeSettings.Text = "__Cpe Settings";
            // 
            // velranexComboBoxCPE
            // 
            this.velranexComboBoxCPE.AutoSizeDropDown = true;
            this.velranexComboBoxCPE.DisabledBackColor = global::System.Drawing.SystemColors.Window;
            this.velranexComboBoxCPE.DisabledForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexComboBoxCPE.DisplayMember = "Text";
            this.velranexComboBoxCPE.DrawMode = global::System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.velranexComboBoxCPE.DropDownHeight = 200;
            this.velranexComboBoxCPE.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.velranexComboBoxCPE.FlatStyle = global::System.Windows.Forms.FlatStyle.Popup;
            this.velranexComboBoxCPE.FocusHighlightColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
            this.velranexComboBoxCPE.FormattingEnabled = true;
            this.velranexComboBoxCPE.IntegralHeight = false;
            this.velranexComboBoxCPE.IsStandalone = false;
            this.velranexComboBoxCPE.ItemHeight = 14;
            this.velranexComboBoxCPE.Items.AddRange(new object[] {
            this.comboItemCP1,
            this.comboItemElev,
            this.comboItemInFill,
            this.comboItemProf});
            this.velranexComboBoxCPE.Location = new global::System.Drawing.Point(7, 20);
            this.velranexComboBoxCPE.MaxDropDownItems = 60;
            this.velranexComboBoxCPE.Name = "velranexComboBoxCPE";
            this.velranexComboBoxCPE.Size = new global::System.Drawing.Size(215, 20);
            this.velranexComboBoxCPE.TabIndex = 0;
            // 
            // comboItemCP1
            // 
            this.comboItemCP1.Text = "__Cpe1.0 (small elements Area <= 1m2)";
            // 
            // comboItemElev
            // 
            this.comboItemElev.Text = "__CpeElevation (Area elevation zone)";
            // 
            // comboItemInFill
            // 
            this.comboItemInFill.Text = "__CpeInfill (Infill loaded Area applied to Profiles)";
            // 
            // comboItemProf
            // 
            this.comboItemProf.Text = "__CpeProfiles (Profile loaded Area)";
            // 
            // velranexGroupBoxV2InternalPressureCoef
            // 
            this.velranexGroupBoxV2InternalPressureCoef.Controls.Add(this.velranexComboBoxInternalPressure);
            this.velranexGroupBoxV2InternalPressureCoef.Controls.Add(this.velranexButtonCpi);
            this.velranexGroupBoxV2InternalPressureCoef.Location = new global::System.Drawing.Point(11, 447);
            this.velranexGroupBoxV2InternalPressureCoef.Margin = new global::System.Windows.Forms.Padding(0);
            this.velranexGroupBoxV2InternalPressureCoef.Name = "velranexGroupBoxV2InternalPressureCoef";
            this.velranexGroupBoxV2InternalPressureCoef.Size = new global::System.Drawing.Size(233, 48);
            this.velranexGroupBoxV2InternalPressureCoef.TabIndex = 103;
            this.velranexGroupBoxV2InternalPressureCoef.TabStop = false;
            this.velranexGroupBoxV2InternalPressureCoef.Text = "__Internal pressure coefficient Cpi";
            // 
            // velranexComboBoxInternalPressure
            // 
            this.velranexComboBoxInternalPressure.AutoSizeDropDown = true;
            this.velranexComboBoxInternalPressure.DisabledBackColor = global::System.Drawing.SystemColors.Window;
            this.velranexComboBoxInternalPressure.DisabledForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexComboBoxInternalPressure.DisplayMember = "Text";
            this.velranexComboBoxInternalPressure.DrawMode = global::System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.velranexComboBoxInternalPressure.DropDownHeight = 200;
            this.velranexComboBoxInternalPressure.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.velranexComboBoxInternalPressure.FlatStyle = global::System.Windows.Forms.FlatStyle.Popup;
            this.velranexComboBoxInternalPressure.FocusHighlightColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
            this.velranexComboBoxInternalPressure.FormattingEnabled = true;
            this.velranexComboBoxInternalPressure.IntegralHeight = false;
            this.velranexComboBoxInternalPressure.IsStandalone = false;
            this.velranexComboBoxInternalPressure.ItemHeight = 14;
            this.velranexComboBoxInternalPressure.Items.AddRange(new object[] {
            this.comboItemCpi0,
            this.comboItemManually,
            this.comboItemAutomatically});
            this.velranexComboBoxInternalPressure.Location = new global::System.Drawing.Point(7, 19);
            this.velranexComboBoxInternalPressure.MaxDropDownItems = 60;
            this.velranexComboBoxInternalPressure.Name = "velranexComboBoxInternalPressure";
            this.velranexComboBoxInternalPressure.Size = new global::System.Drawing.Size(190, 20);
            this.velranexComboBoxInternalPressure.TabIndex = 5;
            this.velranexComboBoxInternalPressure.SelectedIndexChanged += new global::System.EventHandler(this.velranexComboBoxInternalPressure_SelectedValueChanged);
            // 
            // comboItemCpi0
            // 
            this.comboItemCpi0.Text = "__Closed Structure (Cpi=0)";
            // 
            // comboItemManually
            // 
            this.comboItemManually.Text = "__Manually";
            // 
            // comboItemAutomatically
            // 
            this.comboItemAutomatically.Text = "__Automatically";
            // 
            // velranexButtonCpi
            // 
            this.velranexButtonCpi.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonCpi.BackColor = global::System.Drawing.Color.Transparent;
            this.velranexButtonCpi.Image = ((global::System.Drawing.Image)(resources.GetObject("velranexButtonCpi.Image")));
            this.velranexButtonCpi.Location = new global::System.Drawing.Point(204, 19);
            this.velranexButtonCpi.MinimumSize = new global::System.Drawing.Size(0, 20);
            this.velranexButtonCpi.Name = "velranexButtonCpi";
            this.velranexButtonCpi.Size = new global::System.Drawing.Size(20, 20);
            this.velranexButtonCpi.TabIndex = 4;
            this.velranexButtonCpi.Text = " ";
            this.velranexButtonCpi.UseVisualStyleBackColor = false;
            this.velranexButtonCpi.Click += new global::System.EventHandler(this.velranexButtonCpi_Click);
            // 
            // velranexGroupBoxCountry
            // 
            this.velranexGroupBoxCountry.Controls.Add(this.velranexComboBoxCountries);
            this.velranexGroupBoxCountry.Location = new global::System.Drawing.Point(11, 4);
            this.velranexGroupBoxCountry.Margin = new global::System.Windows.Forms.Padding(0);
            this.velranexGroupBoxCountry.Name = "velranexGroupBoxCountry";
            this.velranexGroupBoxCountry.Size = new global::System.Drawing.Size(233, 54);
            this.velranexGroupBoxCountry.TabIndex = 98;
            this.velranexGroupBoxCountry.TabStop = false;
            this.velranexGroupBoxCountry.Text = "__Country";
            // 
            // velranexComboBoxCountries
            // 
            this.velranexComboBoxCountries.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexComboBoxCountries.AutoSizeDropDown = true;
            this.velranexComboBoxCountries.DisabledBackColor = global::System.Drawing.SystemColors.Window;
            this.velranexComboBoxCountries.DisabledForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexComboBoxCountries.DisplayMember = "Text";
            this.velranexComboBoxCountries.DrawMode = global::System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.velranexComboBoxCountries.DropDownHeight = 200;
            this.velranexComboBoxCountries.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.velranexComboBoxCountries.FlatStyle = global::System.Windows.Forms.FlatStyle.Popup;
            this.velranexComboBoxCountries.FocusHighlightColor = global::System.Drawing.SystemColors.Window;
            this.velranexComboBoxCountries.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexComboBoxCountries.FormattingEnabled = true;
            this.velranexComboBoxCountries.IntegralHeight = false;
            this.velranexComboBoxCountries.IsStandalone = false;
            this.velranexComboBoxCountries.ItemHeight = 14;
            this.velranexComboBoxCountries.Items.AddRange(new object[] {
            this.comboItemAustria,
            this.comboItemBelgium,
            this.comboItemCzech,
            this.comboItemDenmark,
            this.comboItemFrance,
            this.comboItemGermanDin,
            this.comboItemHungary,
            this.comboItemNetherlands,
            this.comboItemNorway,
            this.comboItemPortugal,
            this.comboItemRomania,
            this.comboItemSlovenia,
            this.comboItemSpain,
            this.comboItemSweden,
            this.comboItemSwitzerland,
            this.comboItemUK});
            this.velranexComboBoxCountries.Location = new global::System.Drawing.Point(7, 22);
            this.velranexComboBoxCountries.MaxDropDownItems = 60;
            this.velranexComboBoxCountries.Name = "velranexComboBoxCountries";
            this.velranexComboBoxCountries.Size = new global::System.Drawing.Size(215, 20);
            this.velranexComboBoxCountries.TabIndex = 79;
            this.velranexComboBoxCountries.SelectedIndexChanged += new global::System.EventHandler(this.velranexComboBoxCountries_SelectedIndexChanged);
            // 
            // comboItemAustria
            // 
            this.comboItemAustria.Text = "__Austria";
            // 
            // comboItemBelgium
            // 
            this.comboItemBelgium.Text = "__Belgium";
            // 
            // comboItemCzech
            // 
            this.comboItemCzech.Text = "__Czech";
            // 
            // comboItemDenmark
            // 
            this.comboItemDenmark.Text = "__Denmark";
            // 
            // comboItemFrance
            // 
            this.comboItemFrance.Text = "__France";
            // 
            // comboItemFrance_FD_DTU_365_P3_2010_10
            // 
            this.comboItemFrance_FD_DTU_365_P3_2010_10.Text = "__France (FD DTU 36.5 P3:2010-10)";
            // 
            // comboItemGermanDin
            // 
            this.comboItemGermanDin.Text = "__Germany (DIN 1055-4:2005-03)";
            // 
            // comboItemHungary
            // 
            this.comboItemHungary.Text = "__Hungary";
            // 
            // comboItemNetherlands
            // 
            this.comboItemNetherlands.Text = "__Netherlands";
            // 
            // comboItemNorway
            // 
            this.comboItemNorway.Text = "__Norway";
            // 
            // comboItemPortugal
            // 
            this.comboItemPortugal.Text = "__Portugal";
            // 
            // comboItemRomania
            // 
            this.comboItemRomania.Text = "__Romania";
            // 
            // comboItemSlovenia
            // 
            this.comboItemSlovenia.Text = "__Slovenia";
            // 
            // comboItemSpain
            // 
            this.comboItemSpain.Text = "__Spain [DB SE-AE]";
            // 
            // comboItemSweden
            // 
            this.comboItemSweden.Text = "__Sweden";
            // 
            // comboItemSwitzerland
            // 
            this.comboItemSwitzerland.Text = "__Switzerland";
            // 
            // comboItemUK
            // 
            this.comboItemUK.Text = "__United Kingdom";
            // 
            // velranexGroupBoxDraw
            // 
            this.velranexGroupBoxDraw.Location = new global::System.Drawing.Point(11, 200);
            this.velranexGroupBoxDraw.Margin = new global::System.Windows.Forms.Padding(6);
            this.velranexGroupBoxDraw.Name = "velranexGroupBoxDraw";
            this.velranexGroupBoxDraw.Size = new global::System.Drawing.Size(233, 187);
            this.velranexGroupBoxDraw.TabIndex = 100;
            this.velranexGroupBoxDraw.TabStop = false;
            this.velranexGroupBoxDraw.Text = "__Building Draw";
            // 
            // velranexGroupBoxProperties
            // 
            this.velranexGroupBoxProperties.Controls.Add(this.velranexLabelMDepth);
            this.velranexGroupBoxProperties.Controls.Add(this.VelranexNumericTextBoxAltitude);
            this.velranexGroupBoxProperties.Controls.Add(this.velranexLabelAltitudeMinMax);
            this.velranexGroupBoxProperties.Controls.Add(this.VelranexNumericTextBoxHighestPoint);
            this.velranexGroupBoxProperties.Controls.Add(this.VelranexNumericTextBoxDepth);
            this.velranexGroupBoxProperties.Controls.Add(this.VelranexNumericTextBoxHeight);
            this.velranexGroupBoxProperties.Controls.Add(this.VelranexNumericTextBoxWidth);
            this.velranexGroupBoxProperties.Controls.Add(this.velranexLabelMAltitude);
            this.velranexGroupBoxProperties.Controls.Add(this.velranexLabelMHeight);
            this.velranexGroupBoxProperties.Controls.Add(this.velranexLabelMHighestPoint);
            this.velranexGroupBoxProperties.Controls.Add(this.velranexLabelMWidth);
            this.velranexGroupBoxProperties.Controls.Add(this.velranexLabelAltitude);
            this.velranexGroupBoxProperties.Controls.Add(this.velranexLabelDepth);
            this.velranexGroupBoxProperties.Controls.Add(this.velranexLabelHighestPoint);
            this.velranexGroupBoxProperties.Controls.Add(this.velranexLabelHeight);
            this.velranexGroupBoxProperties.Controls.Add(this.velranexLabelWidth);
            this.velranexGroupBoxProperties.Location = new global::System.Drawing.Point(11, 63);
            this.velranexGroupBoxProperties.Name = "velranexGroupBoxProperties";
            this.velranexGroupBoxProperties.Size = new global::System.Drawing.Size(233, 132);
            this.velranexGroupBoxProperties.TabIndex = 99;
            this.velranexGroupBoxProperties.TabStop = false;
            this.velranexGroupBoxProperties.Text = "__Building Properties";
            // 
            // velranexLabelMDepth
            // 
            this.velranexLabelMDepth.AutoSize = true;
            this.velranexLabelMDepth.BackColor = global::System.Drawing.SystemColors.Window;
            this.velranexLabelMDepth.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexLabelMDepth.Location = new global::System.Drawing.Point(182, 75);
            this.velranexLabelMDepth.MinimumSize = new global::System.Drawing.Size(0, 15);
            this.velranexLabelMDepth.Name = "velranexLabelMDepth";
            this.velranexLabelMDepth.Size = new global::System.Drawing.Size(30, 15);
            this.velranexLabelMDepth.TabIndex = 103;
            this.velranexLabelMDepth.Text = "__m:";
            // 
            // VelranexNumericTextBoxAltitude
            // 
            this.VelranexNumericTextBoxAltitude.BackColor = global::System.Drawing.SystemColors.Window;
            this.VelranexNumericTextBoxAltitude.Border.BackColor = global::System.Drawing.SystemColors.Window;
            this.VelranexNumericTextBoxAltitude.Border.BorderColor = global::System.Drawing.SystemColors.ButtonShadow;
            this.VelranexNumericTextBoxAltitude.Border.Class = "TextBoxBorder";
            this.VelranexNumericTextBoxAltitude.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.VelranexNumericTextBoxAltitude.Location = new global::System.Drawing.Point(124, 100);
            this.VelranexNumericTextBoxAltitude.Maximum = 0;
            this.VelranexNumericTextBoxAltitude.Minimum = 0;
            this.VelranexNumericTextBoxAltitude.MinimumSize = new global::System.Drawing.Size(0, 20);
            this.VelranexNumericTextBoxAltitude.Multiple = 0;
            this.VelranexNumericTextBoxAltitude.Name = "VelranexNumericTextBoxAltitude";
            this.VelranexNumericTextBoxAltitude.Size = new global::System.Drawing.Size(52, 20);
            this.VelranexNumericTextBoxAltitude.TabIndex = 102;
            this.VelranexNumericTextBoxAltitude.Text = "0";
            this.VelranexNumericTextBoxAltitude.WordWrap = false;
            this.VelranexNumericTextBoxAltitude.Validated += new global::System.EventHandler(this.VelranexNumericTextBoxAltitude_Validated);
            // 
            // velranexLabelAltitudeMinMax
            // 
            this.velranexLabelAltitudeMinMax.AutoSize = true;
            this.velranexLabelAltitudeMinMax.BackColor = global::System.Drawing.SystemColors.Window;
            this.velranexLabelAltitudeMinMax.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexLabelAltitudeMinMax.MinimumSize = new global::System.Drawing.Size(0, 15);
            this.velranexLabelAltitudeMinMax.Name = "velranexLabelAltitudeMinMax";
            this.velranexLabelAltitudeMinMax.Size = new global::System.Drawing.Size(77, 15);
            this.velranexLabelAltitudeMinMax.TabIndex = 95;
            this.velranexLabelAltitudeMinMax.Text = "__Altitude from 0 to 100000 m";
            this.velranexLabelAltitudeMinMax.Hide();
            // 
            // VelranexNumericTextBoxHighestPoint
            // 
            this.VelranexNumericTextBoxHighestPoint.BackColor = global::System.Drawing.SystemColors.Window;
            this.VelranexNumericTextBoxHighestPoint.Border.BackColor = global::System.Drawing.SystemColors.Window;
            this.VelranexNumericTextBoxHighestPoint.Border.BorderColor = global::System.Drawing.SystemColors.ButtonShadow;
            this.VelranexNumericTextBoxHighestPoint.Border.Class = "TextBoxBorder";
            this.VelranexNumericTextBoxHighestPoint.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.VelranexNumericTextBoxHighestPoint.Maximum = 0;
            this.VelranexNumericTextBoxHighestPoint.Minimum = 0;
            this.VelranexNumericTextBoxHighestPoint.MinimumSize = new global::System.Drawing.Size(0, 20);
            this.VelranexNumericTextBoxHighestPoint.Multiple = 0;
            this.VelranexNumericTextBoxHighestPoint.Name = "VelranexNumericTextBoxHighestPoint";
            this.VelranexNumericTextBoxHighestPoint.Size = new global::System.Drawing.Size(52, 20);
            this.VelranexNumericTextBoxHighestPoint.TabIndex = 102;
            this.VelranexNumericTextBoxHighestPoint.Text = "0";
            this.VelranexNumericTextBoxHighestPoint.WordWrap = false;
            this.VelranexNumericTextBoxHighestPoint.Hide();
            // 
            // VelranexNumericTextBoxDepth
            // 
            this.VelranexNumericTextBoxDepth.BackColor = global::System.Drawing.SystemColors.Window;
            this.VelranexNumericTextBoxDepth.Border.BackColor = global::System.Drawing.SystemColors.Window;
            this.VelranexNumericTextBoxDepth.Border.BorderColor = global::System.Drawing.SystemColors.ButtonShadow;
            this.VelranexNumericTextBoxDepth.Border.Class = "TextBoxBorder";
            this.VelranexNumericTextBoxDepth.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.VelranexNumericTextBoxDepth.Location = new global::System.Drawing.Point(124, 73);
            this.VelranexNumericTextBoxDepth.Maximum = 0;
            this.VelranexNumericTextBoxDepth.Minimum = 0;
            this.VelranexNumericTextBoxDepth.MinimumSize = new global::System.Drawing.Size(0, 20);
            this.VelranexNumericTextBoxDepth.Multiple = 0;
            this.VelranexNumericTextBoxDepth.Name = "VelranexNumericTextBoxDepth";
            this.VelranexNumericTextBoxDepth.Size = new global::System.Drawing.Size(52, 20);
            this.VelranexNumericTextBoxDepth.TabIndex = 101;
            this.VelranexNumericTextBoxDepth.Text = "0";
            this.VelranexNumericTextBoxDepth.WordWrap = false;
            this.VelranexNumericTextBoxDepth.TextChanged += new global::System.EventHandler(this.VelranexNumericTextBoxDepth_TextChanged);
            this.VelranexNumericTextBoxDepth.KeyUp += new global::System.Windows.Forms.KeyEventHandler(this.VelranexNumericTextBoxDepth_KeyUp);
            // 
            // VelranexNumericTextBoxHeight
            // 
            this.VelranexNumericTextBoxHeight.BackColor = global::System.Drawing.SystemColors.Window;
            this.VelranexNumericTextBoxHeight.Border.BackColor = global::System.Drawing.SystemColors.Window;
            this.VelranexNumericTextBoxHeight.Border.BorderColor = global::System.Drawing.SystemColors.ButtonShadow;
            this.VelranexNumericTextBoxHeight.Border.Class = "TextBoxBorder";
            this.VelranexNumericTextBoxHeight.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.VelranexNumericTextBoxHeight.Location = new global::System.Drawing.Point(124, 46);
            this.VelranexNumericTextBoxHeight.Maximum = 0;
            this.VelranexNumericTextBoxHeight.Minimum = 0;
            this.VelranexNumericTextBoxHeight.MinimumSize = new global::System.Drawing.Size(0, 20);
            this.VelranexNumericTextBoxHeight.Multiple = 0;
            this.VelranexNumericTextBoxHeight.Name = "VelranexNumericTextBoxHeight";
            this.VelranexNumericTextBoxHeight.Size = new global::System.Drawing.Size(52, 20);
            this.VelranexNumericTextBoxHeight.TabIndex = 100;
            this.VelranexNumericTextBoxHeight.Text = "0";
            this.VelranexNumericTextBoxHeight.WordWrap = false;
            this.VelranexNumericTextBoxHeight.TextChanged += new global::System.EventHandler(this.VelranexNumericTextBoxHeight_TextChanged);
            this.VelranexNumericTextBoxHeight.KeyUp += new global::System.Windows.Forms.KeyEventHandler(this.VelranexNumericTextBoxHeight_KeyUp);
            // 
            // VelranexNumericTextBoxWidth
            // 
            this.VelranexNumericTextBoxWidth.BackColor = global::System.Drawing.SystemColors.Window;
            this.VelranexNumericTextBoxWidth.Border.BackColor = global::System.Drawing.SystemColors.Window;
            this.VelranexNumericTextBoxWidth.Border.BorderColor = global::System.Drawing.SystemColors.ButtonShadow;
            this.VelranexNumericTextBoxWidth.Border.Class = "TextBoxBorder";
            this.VelranexNumericTextBoxWidth.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.VelranexNumericTextBoxWidth.Location = new global::System.Drawing.Point(124, 19);
            this.VelranexNumericTextBoxWidth.Maximum = 0;
            this.VelranexNumericTextBoxWidth.Minimum = 0;
            this.VelranexNumericTextBoxWidth.MinimumSize = new global::System.Drawing.Size(0, 20);
            this.VelranexNumericTextBoxWidth.Multiple = 0;
            this.VelranexNumericTextBoxWidth.Name = "VelranexNumericTextBoxWidth";
            this.VelranexNumericTextBoxWidth.Size = new global::System.Drawing.Size(52, 20);
            this.VelranexNumericTextBoxWidth.TabIndex = 0;
            this.VelranexNumericTextBoxWidth.Text = "0";
            this.VelranexNumericTextBoxWidth.WordWrap = false;
            this.VelranexNumericTextBoxWidth.TextChanged += new global::System.EventHandler(this.VelranexNumericTextBoxWidth_TextChanged);
            this.VelranexNumericTextBoxWidth.KeyUp += new global::System.Windows.Forms.KeyEventHandler(this.VelranexNumericTextBoxWidth_KeyUp);
            // 
            // velranexLabelMAltitude
            // 
            this.velranexLabelMAltitude.AutoSize = true;
            this.velranexLabelMAltitude.BackColor = global::System.Drawing.SystemColors.Window;
            this.velranexLabelMAltitude.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexLabelMAltitude.Location = new global::System.Drawing.Point(182, 102);
            this.velranexLabelMAltitude.MinimumSize = new global::System.Drawing.Size(0, 15);
            this.velranexLabelMAltitude.Name = "velranexLabelMAltitude";
            this.velranexLabelMAltitude.Size = new global::System.Drawing.Size(30, 15);
            this.velranexLabelMAltitude.TabIndex = 98;
            this.velranexLabelMAltitude.Text = "__m:";
            // 
            // velranexLabelMHighestPoint
            // 
            this.velranexLabelMHighestPoint.AutoSize = true;
            this.velranexLabelMHighestPoint.BackColor = global::System.Drawing.SystemColors.Window;
            this.velranexLabelMHighestPoint.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexLabelMHighestPoint.MinimumSize = new global::System.Drawing.Size(0, 15);
            this.velranexLabelMHighestPoint.Name = "velranexLabelMHighestPoint";
            this.velranexLabelMHighestPoint.Size = new global::System.Drawing.Size(30, 15);
            this.velranexLabelMHighestPoint.TabIndex = 98;
            this.velranexLabelMHighestPoint.Text = "__m:";
            this.velranexLabelMHighestPoint.Hide();
            // 
            // velranexLabelMHeight
            // 
            this.velranexLabelMHeight.AutoSize = true;
            this.velranexLabelMHeight.BackColor = global::System.Drawing.SystemColors.Window;
            this.velranexLabelMHeight.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexLabelMHeight.Location = new global::System.Drawing.Point(182, 48);
            this.velranexLabelMHeight.MinimumSize = new global::System.Drawing.Size(0, 15);
            this.velranexLabelMHeight.Name = "velranexLabelMHeight";
            this.velranexLabelMHeight.Size = new global::System.Drawing.Size(30, 15);
            this.velranexLabelMHeight.TabIndex = 97;
            this.velranexLabelMHeight.Text = "__m:";
            // 
            // velranexLabelMWidth
            // 
            this.velranexLabelMWidth.AutoSize = true;
            this.velranexLabelMWidth.BackColor = global::System.Drawing.SystemColors.Window;
            this.velranexLabelMWidth.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexLabelMWidth.Location = new global::System.Drawing.Point(182, 21);
            this.velranexLabelMWidth.MinimumSize = new global::System.Drawing.Size(0, 15);
            this.velranexLabelMWidth.Name = "velranexLabelMWidth";
            this.velranexLabelMWidth.Size = new global::System.Drawing.Size(30, 15);
            this.velranexLabelMWidth.TabIndex = 96;
            this.velranexLabelMWidth.Text = "__m:";
            // 
            // velranexLabelAltitude
            // 
            this.velranexLabelAltitude.AutoSize = true;
            this.velranexLabelAltitude.BackColor = global::System.Drawing.SystemColors.Window;
            this.velranexLabelAltitude.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexLabelAltitude.Location = new global::System.Drawing.Point(7, 103);
            this.velranexLabelAltitude.MinimumSize = new global::System.Drawing.Size(0, 15);
            this.velranexLabelAltitude.Name = "velranexLabelAltitude";
            this.velranexLabelAltitude.Size = new global::System.Drawing.Size(77, 15);
            this.velranexLabelAltitude.TabIndex = 95;
            this.velranexLabelAltitude.Text = "__Site altitude:";
            // 
            // velranexLabelDepth
            // 
            this.velranexLabelDepth.AutoSize = true;
            this.velranexLabelDepth.BackColor = global::System.Drawing.SystemColors.Window;
            this.velranexLabelDepth.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexLabelDepth.Location = new global::System.Drawing.Point(7, 76);
            this.velranexLabelDepth.MinimumSize = new global::System.Drawing.Size(0, 15);
            this.velranexLabelDepth.Name = "velranexLabelDepth";
            this.velranexLabelDepth.Size = new global::System.Drawing.Size(113, 15);
            this.velranexLabelDepth.TabIndex = 94;
            this.velranexLabelDepth.Text = "__Depth of building D:";
            // 
            // velranexLabelHighestPoint
            // 
            this.velranexLabelHighestPoint.AutoSize = true;
            this.velranexLabelHighestPoint.BackColor = global::System.Drawing.SystemColors.Window;
            this.velranexLabelHighestPoint.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexLabelHighestPoint.MinimumSize = new global::System.Drawing.Size(0, 15);
            this.velranexLabelHighestPoint.Name = "velranexLabelHighestPoint";
            this.velranexLabelHighestPoint.Size = new global::System.Drawing.Size(77, 15);
            this.velranexLabelHighestPoint.TabIndex = 95;
            this.velranexLabelHighestPoint.Text = "__Highest Point:";
            this.velranexLabelHighestPoint.Hide();
            // 
            // velranexLabelHeight
            // 
            this.velranexLabelHeight.AutoSize = true;
            this.velranexLabelHeight.BackColor = global::System.Drawing.SystemColors.Window;
            this.velranexLabelHeight.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexLabelHeight.Location = new global::System.Drawing.Point(7, 49);
            this.velranexLabelHeight.MinimumSize = new global::System.Drawing.Size(0, 15);
            this.velranexLabelHeight.Name = "velranexLabelHeight";
            this.velranexLabelHeight.Size = new global::System.Drawing.Size(115, 15);
            this.velranexLabelHeight.TabIndex = 93;
            this.velranexLabelHeight.Text = "__Height of building H:";
            // 
            // velranexLabelWidth
            // 
            this.velranexLabelWidth.AutoSize = true;
            this.velranexLabelWidth.BackColor = global::System.Drawing.SystemColors.Window;
            this.velranexLabelWidth.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.velranexLabelWidth.Location = new global::System.Drawing.Point(7, 22);
            this.velranexLabelWidth.MinimumSize = new global::System.Drawing.Size(0, 15);
            this.velranexLabelWidth.Name = "velranexLabelWidth";
            this.velranexLabelWidth.Size = new global::System.Drawing.Size(115, 15);
            this.velranexLabelWidth.TabIndex = 92;
            this.velranexLabelWidth.Text = "__Width of building W:";
            // 
            // comboItemGermanEc
            // 
            this.comboItemGermanEc.Text = "comboItem1";
            // 
            // errorProviderW
            // 
            this.errorProviderW.BlinkStyle = global::System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProviderW.ContainerControl = this;
            // 
            // errorProviderH
            // 
            this.errorProviderH.BlinkStyle = global::System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProviderH.ContainerControl = this;
            // 
            // errorProviderD
            // 
            this.errorProviderD.ContainerControl = this;
            this.errorProviderD.BlinkStyle = global::System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            // 
            // DLG_WindModuleConfig
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = global::System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.velranexPanelTop);
            this.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.Name = "DLG_WindModuleConfig";
            this.Size = new global::System.Drawing.Size(667, 542);
            this.Load += new global::System.EventHandler(this.DLG_WindModuleConfig_Load);
            this.velranexPanelTop.ResumeLayout(false);
            this.velranexPanelTop.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.velranexPanelLeft.ResumeLayout(false);
            this.velranexGroupBoxV2CpeSettings.ResumeLayout(false);
            this.velranexGroupBoxV2InternalPressureCoef.ResumeLayout(false);
            this.velranexGroupBoxCountry.ResumeLayout(false);
            this.velranexGroupBoxProperties.ResumeLayout(false);
            this.velranexGroupBoxProperties.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.errorProviderW)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.errorProviderH)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.errorProviderD)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Fallback defaults used when no country is selected. Index 0 is whichever country sorts
        /// first. The selection fires the country handler, which builds the provider and view. Cpe
        /// index 1 is Elev, and the drawing gets W 10, H 20, D 10 directly.
        /// </summary>
        private void InitWithoutProperties() 
        {
            this.velranexComboBoxCountries.SelectedIndex = 0;
            this.velranexComboBoxInternalPressure.SelectedIndex = 0;
            this.velranexComboBoxCPE.SelectedIndex = 1;
            this.VelranexNumericTextBoxWidth.SetNumericValue(10);
            this.VelranexNumericTextBoxHeight.SetNumericValue(20);
            this.VelranexNumericTextBoxDepth.SetNumericValue(10);
            this.VelranexNumericTextBoxAltitude.SetNumericValue(0);
            this.pictureBoxDraw.SetW(10);
            this.pictureBoxDraw.SetH(20);
            this.pictureBoxDraw.SetD(10);
        }

        /// <summary>
        /// Runs on Load and on both radio buttons' CheckedChanged, so one switch calls it twice,
        /// once for each radio. Automatic mode removes and hides the manual control and shows both
        /// panels. Manual mode docks the lazily created control over panelMain and hides the left
        /// and right panels.
        /// </summary>
        private void TogglePanels()
        {
            if (this.velranexRadioButtonAutomatic.Checked)
            {
                if (this._displayType == DisplayType.Inertie_Roof)
                {
                    if (m_manualWindAndSnow_dlg != null)
                    {
                        this.panelMain.Controls.Remove(this.m_manualWindAndSnow_dlg);
                        this.m_manualWindAndSnow_dlg.Visible = false;
                    }
                }
                else
                {
                    if (m_manual_dlg != null)
                    {
                        this.panelMain.Controls.Remove(this.m_manual_dlg);
                        this.m_manual_dlg.Visible = false;
                    }
                }

                this.panelMain.Visible = true;
                this.velranexPanelLeft.Visible = true;
                this.velranexPanelRight.Visible = true;

                // Only Inertie_Amadeus reaches here without a selection, because ApplyDisplay
                // selects a France item for every other type.
                if (this.velranexComboBoxCountries.SelectedIndex == -1)
                {
                    InitWithoutProperties();
                }
            }
            else if (this.velranexRadioButtonManual.Checked)
            {
                if (this._displayType == DisplayType.Inertie_Roof)
                {
                    if (this.m_manualWindAndSnow_dlg == null)
                    {
                        this.m_manualWindAndSnow_dlg = new DLG_ManualWindAndSnowSettings(this.m_pTranslator);
                        this.m_manualWindAndSnow_dlg.Dock = DockStyle.Fill;
                        
                    }
                    this.panelMain.Controls.Add(this.m_manualWindAndSnow_dlg);
                    this.m_manualWindAndSnow_dlg.Visible = true;

                }
                else
                {
                    if (this.m_manual_dlg == null)
                    {
                        this.m_manual_dlg = new DLG_ManualSettings(this.m_pTranslator);
                        this.m_manual_dlg.Dock = DockStyle.Fill;
                    }
                    this.panelMain.Controls.Add(this.m_manual_dlg);
                    this.m_manual_dlg.Visible = true;
                }

                this.velranexPanelLeft.Visible = false;
                this.velranexPanelRight.Visible = false;
                
            }
        }

        /// <summary>
        /// The view is sized to the right panel and anchored on all four sides so it follows later
        /// resizes. Clearing the panel first means only the current country's view is hosted.
        /// </summary>
        unsafe private void PaintProperties()
        {
            this.m_pView.MakeTranslation(this.m_pTranslator);
            this.m_pView.Size = this.velranexPanelRight.Size;
            this.m_pView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            this.velranexPanelRight.Controls.Clear();
            this.velranexPanelRight.Controls.Add(m_pView);
        }

        /// <summary>
        /// Index 0, closed structure, has nothing to edit, so the button is off. Any other mode
        /// enables it except for Switzerland, whose reduced list is handled by RebuildCpi.
        /// </summary>
        unsafe private void SetButtons()
        {
            if (this.velranexComboBoxInternalPressure.SelectedIndex == 0)
            {
                this.velranexButtonCpi.Enabled = false;
            }
            else if (this.velranexComboBoxInternalPressure.SelectedIndex == 1)
            {
                this.velranexButtonCpi.Enabled = (this.m_iCountryId != WindLoadCountry.SwitzerCH);
            }
            else
            {
                this.velranexButtonCpi.Enabled = (this.m_iCountryId != WindLoadCountry.SwitzerCH);
            }
        }

        /// <summary>
        /// The dialog opens with the stored pair, and values are copied back only on OK. Cancel
        /// keeps the old pair, and the dialog is disposed either way.
        /// </summary>
        unsafe private void velranexButtonCpiManually_Click()
        {
            DLG_CpiManual dLG_CpiManual = new DLG_CpiManual(this.m_pTranslator);
            dLG_CpiManual.SetCpiS(this.m_dPositivePresure);
            dLG_CpiManual.SetCpiD(this.m_dNegaivePresure);

            if (dLG_CpiManual.ShowDialog() == DialogResult.OK)
            {
                this.m_dPositivePresure = dLG_CpiManual.GetCpiS();
                this.m_dNegaivePresure = dLG_CpiManual.GetCpiD();
            }
            if (dLG_CpiManual != null)
            {
                dLG_CpiManual.Dispose();
            }
        }

        /// <summary>
        /// The four side percentages are seeded into the dialog and replaced only when it returns
        /// OK.
        /// </summary>
        unsafe private void velranexButtonCpiAutomatically_Click()
        {
            DLG_CpiAutomatic dLG_CpiAutomatic = new DLG_CpiAutomatic(this.m_pTranslator);
            dLG_CpiAutomatic.SetLSidePrecent(this.m_dLSidePercent);
            dLG_CpiAutomatic.SetRSidePrecent(this.m_dRSidePercent);
            dLG_CpiAutomatic.SetFrontPrecent(this.m_dFrontPercent);
            dLG_CpiAutomatic.SetRearPrecent(this.m_dRearPercent);

            if (dLG_CpiAutomatic.ShowDialog() == DialogResult.OK)
            {
                this.m_dLSidePercent = dLG_CpiAutomatic.GetLSidePrecent();
                this.m_dRSidePercent = dLG_CpiAutomatic.GetRSidePrecent();
                this.m_dFrontPercent = dLG_CpiAutomatic.GetFrontPrecent();
                this.m_dRearPercent = dLG_CpiAutomatic.GetRearPrecent();
            }
        }

        unsafe private double GetNumericValueForTextBox(VelranexNumericTextBox text_box) 
        {
            double val = text_box.GetNumericValue();
            return val;
        }

        /// <summary>
        /// The negative check does not stop the range checks, which still test the original value.
        /// With maximum 1000, 1500 shows "less than 1000" and sets the text to "1000". With a lower
        /// bound of 200, an entry of −5 shows both messages and ends at "200". Each text assignment
        /// raises TextChanged, so the drawing follows.
        /// </summary>
        private void ValidateTextBoxForNumeric(object sender, double maximum, double minimum)
        {
            VelranexNumericTextBox text_box = (VelranexNumericTextBox) sender;
            double val = text_box.GetNumericValue();
            
            if (val < 0.0)
            {
                MessageBox.Show(this.m_value_should_be_greather_than_zero_msg, this.m_variable_error_msg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                text_box.Text = "0";
                text_box.Focus();
            }

            if (val > maximum)
            {
                MessageBox.Show(this.m_value_should_be_less_than + " " + maximum, this.m_variable_error_msg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                double max_value = maximum;
                text_box.Text = max_value.ToString();
                text_box.Focus();
            }
            else if (val < minimum)
            {
                MessageBox.Show(this.m_value_should_be_greater_than + " " + minimum, this.m_variable_error_msg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                double min_value = minimum;
                text_box.Text = min_value.ToString();
                text_box.Focus();
            }
        }

        /// <summary>
        /// Passing double.MinValue disables the lower bound, leaving only the zero check and the
        /// maximum.
        /// </summary>
        private void ValidateTextBoxForNumeric(object sender, double maximum)
        {
            this.ValidateTextBoxForNumeric(sender, maximum, double.MinValue);
        }

        /// <summary>
        /// A null selection returns early; this happens while the sort helper clears and refills
        /// the list. Otherwise the old provider is deleted and the three error marks are cleared.
        /// The item is mapped to a country and a new provider is created. Items not matched here
        /// leave the provider null and return.
        /// </summary>
        unsafe private void velranexComboBoxCountries_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.velranexComboBoxCountries.SelectedItem == null)
            {
                return;
            }

            this.SuspendLayout();

            if (this.m_pModuleProvider != null)
            {
                Module1.delete(this.m_pModuleProvider, 8UL);
                this.m_pModuleProvider = null;
            }

            this.errorProviderD.SetError(this.velranexLabelMDepth, "");
            this.errorProviderW.SetError(this.velranexLabelMWidth, "");
            this.errorProviderH.SetError(this.velranexLabelMHeight, "");

            if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemFrance) || this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemFrance_FD_DTU_365_P3_2010_10))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.FrankoF);
                this.m_iCountryId = WindLoadCountry.FrankoF;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemGermanDin))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.GermanDIN);
                this.m_iCountryId = WindLoadCountry.GermanDIN;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemGermanEc))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.AllemagneEC);
                this.m_iCountryId = WindLoadCountry.AllemagneEC;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemSpain))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.Espagne);
                this.m_iCountryId = WindLoadCountry.Espagne;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemPortugal))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.Portugal);
                this.m_iCountryId = WindLoadCountry.Portugal;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemUK))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.GreatBritain);
                this.m_iCountryId = WindLoadCountry.GreatBritain;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemSwitzerland))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.SwitzerCH);
                this.m_iCountryId = WindLoadCountry.SwitzerCH;
                // For Switzerland, RebuildCpi runs here and again below. The second call selects
                // the same reduced list again.
                this.RebuildCpi();
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemBelgium))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.Belgium);
                this.m_iCountryId = WindLoadCountry.Belgium;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemNetherlands))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.Netherlands);
                this.m_iCountryId = WindLoadCountry.Netherlands;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemSweden))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.Sweden);
                this.m_iCountryId = WindLoadCountry.Sweden;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemNorway))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.Norway);
                this.m_iCountryId = WindLoadCountry.Norway;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemDenmark))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.Denmark);
                this.m_iCountryId = WindLoadCountry.Denmark;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemAustria))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.Austria);
                this.m_iCountryId = WindLoadCountry.Austria;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemCzech))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.Czech);
                this.m_iCountryId = WindLoadCountry.Czech;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemSlovenia))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.Slovenia);
                this.m_iCountryId = WindLoadCountry.Slovenia;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemHungary))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.Hungary);
                this.m_iCountryId = WindLoadCountry.Hungary;
            }
            else if (this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemRomania))
            {
                this.m_pModuleProvider = Module1.adc(this.m_pFactory, WindLoadCountry.Romania);
                this.m_iCountryId = WindLoadCountry.Romania;
            }
            else
            {
                return;
            }

            // Rebuilding the Cpi list resets the internal pressure mode on each country change.
            // The new view is then created from the factory and provider, and its events are
            // hooked to this control.
            this.RebuildCpi();            
            this.m_pView = Module1.uv(this.m_viewFactory, this.m_pModuleProvider);

            this.m_pView.PropertyChanged += new CountryControlEventHandler(this.onPropertyChanged);

            this.m_pView.DepartmentChangedEvent += new HN_IView.DepartmentChanged(this.OnDepartmentChangedEvent);


   
            // Only the roof layout combined with plain France asks the view to show snow load. The
            // FD DTU France item does not take this branch.
            if (_displayType == DisplayType.Inertie_Roof && this.velranexComboBoxCountries.SelectedItem.Equals(this.comboItemFrance))
            {
                ((DLG_FrancePropertiesView)this.m_pView).ShowSnowLoad();
            }
            
            // The view's layout stays suspended while it is placed, sized and translated, then
            // both layouts resume together.
            this.m_pView.SuspendLayout();
            this.PaintProperties();

            this.Translate();
            this.ResumeLayout();
            this.m_pView.ResumeLayout();

        }

        /// <summary>
        /// After the designer state is in place, TogglePanels decides which panels show, and
        /// SetButtons sets the Cpi button for the selected mode.
        /// </summary>
        private void DLG_WindModuleConfig_Load(object sender, EventArgs e)
        {
            this.TogglePanels();
            this.SetButtons();
        }
        
        private void velranexRadioButtonAutomatic_CheckedChanged(object sender, EventArgs e)
        {
            this.TogglePanels();
        }

        private void velranexRadioButtonManual_CheckedChanged(object sender, EventArgs e)
        {
            this.TogglePanels();
        }
            
        /// <summary>
        /// Fires on every text change, including texts written by the validators and by
        /// OnDepartmentChangedEvent. The value is narrowed to float for the drawing.
        /// </summary>
        private void VelranexNumericTextBoxWidth_TextChanged(object sender, EventArgs e)
        {
            float value_w = (float)this.VelranexNumericTextBoxWidth.GetNumericValue();
            this.pictureBoxDraw.SetW(value_w);
        }

        private void VelranexNumericTextBoxHeight_TextChanged(object sender, EventArgs e)
        {
            float value_h = (float)this.VelranexNumericTextBoxHeight.GetNumericValue();
            this.pictureBoxDraw.SetH(value_h);
        }

        private void VelranexNumericTextBoxDepth_TextChanged(object sender, EventArgs e)
        {
            float value_d = (float)this.VelranexNumericTextBoxDepth.GetNumericValue();
            this.pictureBoxDraw.SetD(value_d);
        }

        /// <summary>
        /// Index 0 does nothing. Index 1 opens the manual dialog, and any other index opens the
        /// automatic one. In the Swiss list index 1 means Automatically, but SetButtons keeps the
        /// button disabled there.
        /// </summary>
        unsafe private void velranexButtonCpi_Click(object sender, EventArgs e)
        {
            if (this.velranexComboBoxInternalPressure.SelectedIndex == 0)
            {
                return;
            }

            if (this.velranexComboBoxInternalPressure.SelectedIndex == 1)
            {
                this.velranexButtonCpiManually_Click();
            }
            else
            {
                this.velranexButtonCpiAutomatically_Click();
            }
        }

        private void velranexComboBoxInternalPressure_SelectedValueChanged(object sender, EventArgs e)
        {
            this.SetButtons();
        }

        /// <summary>
        /// Swiss input goes through the country-specific validator. Other countries cap width at
        /// 1000 with no lower bound beyond the zero check.
        /// </summary>
        private void VelranexNumericTextBoxWidth_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.m_iCountryId == WindLoadCountry.SwitzerCH)
            {
                this.ValidateSwizz();
            }
            else
            {
                this.ValidateTextBoxForNumeric(sender, 1000.0);
            }
        }

        private void VelranexNumericTextBoxDepth_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.m_iCountryId == WindLoadCountry.SwitzerCH)
            {
                this.ValidateSwizz();
            }
            else
            {
                this.ValidateTextBoxForNumeric(sender, 1000.0);
            }
        }

        /// <summary>
        /// Once a view exists, the allowed range comes from it. Before any country is chosen, only
        /// the zero check and a 100000 maximum apply, matching the default range label.
        /// </summary>
        unsafe private void VelranexNumericTextBoxAltitude_Validated(object sender, EventArgs e)
        {
            HN_IView vView = this.m_pView;
            if (vView != null)
            {
                this.ValidateTextBoxForNumeric(sender, m_pView.GetMaxAltitude(), vView.GetMinAltitude());
                return;
            }
            this.ValidateTextBoxForNumeric(sender, 100000.0);
        }


        /// <summary>
        /// Compares the displayed texts with String.CompareTo, which uses the current culture.
        /// Sorting after translation therefore orders by the translated names.
        /// </summary>
        private int SortComboBoxAscendingAlphabetically(DevComponents.Editors.ComboItem p1, DevComponents.Editors.ComboItem p2)
        {
            return p1.Text.CompareTo(p2.Text);
        }

        /// <summary>
        /// Item texts are translated first, so the sort uses translated names. Only items currently
        /// in the list are sorted and put back, and comboItemGermanEc gets a text but is not added.
        /// </summary>
        private void TranslateAndSortCountryComboBoxItems()
        {
            this.comboItemFrance.Text = this.m_pTranslator.GetTranslation("comboItemFrance", this.comboItemFrance.Text);
            this.comboItemGermanDin.Text = this.m_pTranslator.GetTranslation("comboItemGermanDin", this.comboItemGermanDin.Text);
            this.comboItemGermanEc.Text = this.m_pTranslator.GetTranslation("comboItemGermanEc", this.comboItemGermanEc.Text);
            this.comboItemSpain.Text = this.m_pTranslator.GetTranslation("comboItemSpain", this.comboItemSpain.Text);
            this.comboItemPortugal.Text = this.m_pTranslator.GetTranslation("comboItemPortugal", this.comboItemPortugal.Text);
            this.comboItemUK.Text = this.m_pTranslator.GetTranslation("comboItemUK", this.comboItemUK.Text);
            this.comboItemSwitzerland.Text = this.m_pTranslator.GetTranslation("comboItemSwitzerland", this.comboItemSwitzerland.Text);
            this.comboItemBelgium.Text = this.m_pTranslator.GetTranslation("comboItemBelgium", this.comboItemBelgium.Text);
            this.comboItemNetherlands.Text = this.m_pTranslator.GetTranslation("comboItemNetherlands", this.comboItemNetherlands.Text);
            this.comboItemSweden.Text = this.m_pTranslator.GetTranslation("comboItemSweden", this.comboItemSweden.Text);
            this.comboItemNorway.Text = this.m_pTranslator.GetTranslation("comboItemNorway", this.comboItemNorway.Text);
            this.comboItemDenmark.Text = this.m_pTranslator.GetTranslation("comboItemDenmark", this.comboItemDenmark.Text);
            this.comboItemAustria.Text = this.m_pTranslator.GetTranslation("comboItemAustria", this.comboItemAustria.Text);
            this.comboItemSlovenia.Text = this.m_pTranslator.GetTranslation("comboItemSlovenia", this.comboItemSlovenia.Text);
            this.comboItemCzech.Text = this.m_pTranslator.GetTranslation("comboItemCzech", this.comboItemCzech.Text);
            this.comboItemHungary.Text = this.m_pTranslator.GetTranslation("comboItemHungary", this.comboItemHungary.Text);
            this.comboItemRomania.Text = this.m_pTranslator.GetTranslation("comboItemRomania", this.comboItemRomania.Text);
            this.comboItemFrance_FD_DTU_365_P3_2010_10.Text = this.m_pTranslator.GetTranslation("comboItemFrance_FD_DTU_365_P3_2010_10", this.comboItemFrance_FD_DTU_365_P3_2010_10.Text);
            
            List<DevComponents.Editors.ComboItem> tmp_lst = new List<DevComponents.Editors.ComboItem>();
            foreach (DevComponents.Editors.ComboItem itm_ci in this.velranexComboBoxCountries.Items)
            {
                tmp_lst.Add(itm_ci);
            }
            tmp_lst.Sort(SortComboBoxAscendingAlphabetically);

            // The country chosen before is chosen again after the items are re-added, which fires
            // the selection-change handler: it rebuilds the provider and the country's view.
            object tmp_selected = this.velranexComboBoxCountries.SelectedItem;
            this.velranexComboBoxCountries.Items.Clear();
            this.velranexComboBoxCountries.Items.AddRange(tmp_lst.ToArray());
            this.velranexComboBoxCountries.SelectedItem = tmp_selected;
        }

        /// <summary>
        /// Runs when the view reports a department change. The current altitude is clamped into the
        /// view's range by writing the limit as text; for example, with limits 0 and 1000, 1200
        /// becomes "1000". The range label then shows the new limits in place of @(1) and @(2).
        /// </summary>
        unsafe private void OnDepartmentChangedEvent()
        {
            if (this.m_pView != null)
            {
                string minimum, maximum, tmp_cloudburst;
                double dMinimum, dMaximum;

                double altitude = this.VelranexNumericTextBoxAltitude.GetNumericValue();
                dMinimum = this.m_pView.GetMinAltitude();
                dMaximum = this.m_pView.GetMaxAltitude();

                double tmp_altitude_min = dMinimum;
                minimum = tmp_altitude_min.ToString();

                double tmp_altitude_max = dMaximum;
                maximum = tmp_altitude_max.ToString();

                if (altitude < dMinimum)
                {
                    this.VelranexNumericTextBoxAltitude.Text = minimum;
                }
                else if (altitude > dMaximum)
                {
                    this.VelranexNumericTextBoxAltitude.Text = maximum;
                }

                tmp_cloudburst = this.m_pTranslator.GetTranslation("velranexLabelAltitudeMinMax", "");
                if (!string.IsNullOrEmpty(tmp_cloudburst))
                {
                    this.velranexLabelAltitudeMinMax.Text = tmp_cloudburst.Replace("@(1)", minimum).Replace("@(2)", maximum);
                }
            }
        }



    }



}
