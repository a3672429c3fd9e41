/*
 * Edits the Infill1 cross-section dimension settings held in an HN_DimensionConfiguration. Each of
 * seven dimension kinds gets inside/outside checkboxes and prefix, distance and rank text boxes,
 * and two more checkboxes hold view flags kept on the list itself. InitializeInfill1FromUserConfig
 * copies the model into the controls and keeps the model, and SaveInfill1ToUserConfiguration later
 * writes the controls back into it, so the load must come first. The checkbox handlers stop both
 * boxes of a pair from staying checked, and Translate fills the label captions separately.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Presentation.Winforms.Translation;
using Kernel.dotnet;
using DevComponents.WPF.Controls;

namespace Presentation.WPF.UserControls
{
    /// <summary>
    /// Interaction logic for UC_DimConfig_Infill1.xaml
    /// </summary>
    public partial class UC_DimConfig_Infill1 : UserControl
    {
        /// <summary>
        /// Translator passed to Translate; it is kept here but read nowhere else in the class.
        /// </summary>
        H_Translate translate;

        /// <summary>
        /// Model stored by InitializeInfill1FromUserConfig and read again by
        /// SaveInfill1ToUserConfiguration, which therefore throws a NullReferenceException if
        /// called before any load.
        /// </summary>
        HN_DimensionConfiguration _model;

        public UC_DimConfig_Infill1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each label's caption comes from the translator, keyed by the message group string and a
        /// message number, with the English wording passed as the third argument; checkboxes and
        /// text boxes get no translated text here.
        /// </summary>
        public void Translate(H_Translate _translate)
        {
            translate = _translate;
            lb_Inside.Content = translate.TranslateMessage("DRAWGENMSK", 101, "Inside");
            lb_Outside.Content = translate.TranslateMessage("DRAWGENMSK", 81, "Outside");
            lb_Prefix.Content = translate.TranslateMessage("DRAWGENMSK", 113, "Prefix");
            lb_Distance.Content = translate.TranslateMessage("DRAWGENMSK", 73, "Distance");
            lb_No.Content = translate.TranslateMessage("DRAWGENMSK", 112, "No.");
            lb_Infill1.Content = translate.TranslateMessage("DRAWGENMSK", 91, "Infill1");
            lb_Infill1TotalDimension.Content = translate.TranslateMessage("DRAWGENMSK", 95, "Total dimension:");
            lb_Infill1AxisDimension.Content = translate.TranslateMessage("DRAWGENMSK", 75, "Axis dimension:");
            lb_Infill1ClearanceDimension.Content = translate.TranslateMessage("DRAWGENMSK", 103, "Clearance dimension:");
            lb_Infill1RebateDimension.Content = translate.TranslateMessage("DRAWGENMSK", 90, "Rebate dimension:");
            lb_Infill1GlassDimension.Content = translate.TranslateMessage("DRAWGENMSK", 97, "Glass dimension:");
            lb_Infill1PaneOutside.Content = translate.TranslateMessage("DRAWGENMSK", 162, "Pane outside:");
            lb_Infill1PaneInside.Content = translate.TranslateMessage("DRAWGENMSK", 163, "Pane inside:");
            lb_Infill1ViewDimension.Content = translate.TranslateMessage("DRAWGENMSK", 77, "View dimension:");
        }

        /// <summary>
        /// The indices 0 to 6 map to total, axis, clearance, rebate, glass, pane outside and pane
        /// inside, the same order the save method uses; changing one side without the other would
        /// write values into the wrong dimension.
        /// </summary>
        public void InitializeInfill1FromUserConfig(HN_DimensionConfiguration model)
        {
            _model = model;
            // The same list is fetched again in the save method, so both methods work against
            // whatever this call returns on the stored model.
            HN_CrossSectionDimensionConfigList list = _model.CrossSectionDimConfigForInfill1();
            // Distance and Rank are shown through ToString, so a distance of 12.5 appears as
            // "12.5" and a rank of 3 as "3", both in the current culture's format.
            HN_CrossSectionDimensionConfig config = list.GetDimensionConfiguration(0);
            cb_Infill1TotalDimensionInside.IsChecked = config.ViewInside;
            cb_Infill1TotalDimensionOutside.IsChecked = config.ViewOutside;
            tb_Infill1TotalDimensionPrefix.Text = config.Prefix;
            tb_Infill1TotalDimensionDistance.Text = config.Distance.ToString();
            tb_Infill1TotalDimensionNo.Text = config.Rank.ToString();
            config = list.GetDimensionConfiguration(1);
            cb_Infill1AxisDimensionInside.IsChecked = config.ViewInside;
            cb_Infill1AxisDimensionOutside.IsChecked = config.ViewOutside;
            tb_Infill1AxisDimensionPrefix.Text = config.Prefix;
            tb_Infill1AxisDimensionDistance.Text = config.Distance.ToString();
            tb_Infill1AxisDimensionNo.Text = config.Rank.ToString();
            config = list.GetDimensionConfiguration(2);
            cb_Infill1ClearanceDimensionInside.IsChecked = config.ViewInside;
            cb_Infill1ClearanceDimensionOutside.IsChecked = config.ViewOutside;
            tb_Infill1ClearanceDimensionPrefix.Text = config.Prefix;
            tb_Infill1ClearanceDimensionDistance.Text = config.Distance.ToString();
            tb_Infill1ClearanceDimensionNo.Text = config.Rank.ToString();
            config = list.GetDimensionConfiguration(3);
            cb_Infill1RebateDimensionInside.IsChecked = config.ViewInside;
            cb_Infill1RebateDimensionOutside.IsChecked = config.ViewOutside;
            tb_Infill1RebateDimensionPrefix.Text = config.Prefix;
            tb_Infill1RebateDimensionDistance.Text = config.Distance.ToString();
            tb_Infill1RebateDimensionNo.Text = config.Rank.ToString();
            config = list.GetDimensionConfiguration(4);
            cb_Infill1GlassDimensionInside.IsChecked = config.ViewInside;
            cb_Infill1GlassDimensionOutside.IsChecked = config.ViewOutside;
            tb_Infill1GlassDimensionPrefix.Text = config.Prefix;
            tb_Infill1GlassDimensionDistance.Text = config.Distance.ToString();
            tb_Infill1GlassDimensionNo.Text = config.Rank.ToString();
            config = list.GetDimensionConfiguration(5);
            cb_Infill1PaneOutsideInside.IsChecked = config.ViewInside;
            cb_Infill1PaneOutsideOutside.IsChecked = config.ViewOutside;
            tb_Infill1PaneOutsidePrefix.Text = config.Prefix;
            tb_Infill1PaneOutsideDistance.Text = config.Distance.ToString();
            tb_Infill1PaneOutsideNo.Text = config.Rank.ToString();
            config = list.GetDimensionConfiguration(6);
            cb_Infill1PaneInsideInside.IsChecked = config.ViewInside;
            cb_Infill1PaneInsideOutside.IsChecked = config.ViewOutside;
            tb_Infill1PaneInsidePrefix.Text = config.Prefix;
            tb_Infill1PaneInsideDistance.Text = config.Distance.ToString();
            tb_Infill1PaneInsideNo.Text = config.Rank.ToString();
            // The view-dimension pair has no entry in the indexed configs; its flags live on the
            // list object.
            cb_Infill1ViewDimensionInside.IsChecked = list.ViewInside;
            cb_Infill1ViewDimensionOutside.IsChecked = list.ViewOutside;
        }

        /// <summary>
        /// Values are assigned onto the config objects the list returns and onto the list itself;
        /// nothing here validates the text or reports back, and an exception partway through leaves
        /// the earlier entries already changed.
        /// </summary>
        public void SaveInfill1ToUserConfiguration()
        {
            // Uses the model saved at load time, not a fresh argument, so the control writes into
            // the same configuration it was filled from.
            HN_CrossSectionDimensionConfigList list = _model.CrossSectionDimConfigForInfill1();
            HN_CrossSectionDimensionConfig config = list.GetDimensionConfiguration(0);
            // The casts from bool? to bool require every checkbox to hold true or false; a null,
            // indeterminate state would throw InvalidOperationException here and in the matching
            // lines below.
            config.ViewInside = (bool)cb_Infill1TotalDimensionInside.IsChecked;
            config.ViewOutside = (bool)cb_Infill1TotalDimensionOutside.IsChecked;
            config.Prefix = tb_Infill1TotalDimensionPrefix.Text;
            config.Distance = tb_Infill1TotalDimensionDistance.Text.ToDouble();
            // Rank is read as a double and then cast to short, which drops the fraction: "3.7"
            // becomes 3.7 and then 3, and "-2.9" becomes -2.
            config.Rank = (short)tb_Infill1TotalDimensionNo.Text.ToDouble();
            config = list.GetDimensionConfiguration(1);
            config.ViewInside = (bool)cb_Infill1AxisDimensionInside.IsChecked;
            config.ViewOutside = (bool)cb_Infill1AxisDimensionOutside.IsChecked;
            config.Prefix = tb_Infill1AxisDimensionPrefix.Text;
            config.Distance = tb_Infill1AxisDimensionDistance.Text.ToDouble();
            config.Rank = (short)tb_Infill1AxisDimensionNo.Text.ToDouble();
            config = list.GetDimensionConfiguration(2);
            config.ViewInside = (bool)cb_Infill1ClearanceDimensionInside.IsChecked;
            config.ViewOutside = (bool)cb_Infill1ClearanceDimensionOutside.IsChecked;
            config.Prefix = tb_Infill1ClearanceDimensionPrefix.Text;
            config.Distance = tb_Infill1ClearanceDimensionDistance.Text.ToDouble();
            config.Rank = (short)tb_Infill1ClearanceDimensionNo.Text.ToDouble();
            config = list.GetDimensionConfiguration(3);
            config.ViewInside = (bool)cb_Infill1RebateDimensionInside.IsChecked;
            config.ViewOutside = (bool)cb_Infill1RebateDimensionOutside.IsChecked;
            config.Prefix = tb_Infill1RebateDimensionPrefix.Text;
            config.Distance = tb_Infill1RebateDimensionDistance.Text.ToDouble();
            config.Rank = (short)tb_Infill1RebateDimensionNo.Text.ToDouble();
            config = list.GetDimensionConfiguration(4);
            config.ViewInside = (bool)cb_Infill1GlassDimensionInside.IsChecked;
            config.ViewOutside = (bool)cb_Infill1GlassDimensionOutside.IsChecked;
            config.Prefix = tb_Infill1GlassDimensionPrefix.Text;
            config.Distance = tb_Infill1GlassDimensionDistance.Text.ToDouble();
            config.Rank = (short)tb_Infill1GlassDimensionNo.Text.ToDouble();
            config = list.GetDimensionConfiguration(5);
            config.ViewInside = (bool)cb_Infill1PaneOutsideInside.IsChecked;
            config.ViewOutside = (bool)cb_Infill1PaneOutsideOutside.IsChecked;
            config.Prefix = tb_Infill1PaneOutsidePrefix.Text;
            config.Distance = tb_Infill1PaneOutsideDistance.Text.ToDouble();
            config.Rank = (short)tb_Infill1PaneOutsideNo.Text.ToDouble();
            config = list.GetDimensionConfiguration(6);
            config.ViewInside = (bool)cb_Infill1PaneInsideInside.IsChecked;
            config.ViewOutside = (bool)cb_Infill1PaneInsideOutside.IsChecked;
            config.Prefix = tb_Infill1PaneInsidePrefix.Text;
            config.Distance = tb_Infill1PaneInsideDistance.Text.ToDouble();
            config.Rank = (short)tb_Infill1PaneInsideNo.Text.ToDouble();
            // The list-level view flags are written last, after all seven per-dimension entries.
            list.ViewInside = (bool)cb_Infill1ViewDimensionInside.IsChecked;
            list.ViewOutside = (bool)cb_Infill1ViewDimensionOutside.IsChecked;
        }

        #region CheckBox Logic, some parts are duplicated. 

        // CheckBox Logic:
        // Inside and outside checkboxes within a dimension category cannot both be checked.

        // Method to make sure that both checkboxes are not checked
        private void ChangeCheckBoxes(CheckBox checkboxChanged, CheckBox secondCheckbox)
        {
            // Only a box that has just become checked clears its partner; unchecking does nothing,
            // so both boxes may be unchecked at once. Setting the partner to false cannot start a
            // loop, because the partner's own handler sees false and returns.
            if ((bool)checkboxChanged.IsChecked)
                secondCheckbox.IsChecked = false;
        }

        // Infill1.
        private void cb_Infill1TotalDimensionInside_CheckedChanged(object sender, System.EventArgs e)
        {
            // Every handler below passes its own box first and its partner second, so whichever
            // box of a pair was checked last stays checked; for example, checking outside while
            // inside is checked leaves only outside checked.
            ChangeCheckBoxes(cb_Infill1TotalDimensionInside, cb_Infill1TotalDimensionOutside);
        }

        private void cb_Infill1TotalDimensionOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1TotalDimensionOutside, cb_Infill1TotalDimensionInside);
        }

        private void cb_Infill1AxisDimensionInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1AxisDimensionInside, cb_Infill1AxisDimensionOutside);
        }


        private void cb_Infill1AxisDimensionOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1AxisDimensionOutside, cb_Infill1AxisDimensionInside);
        }


        private void cb_Infill1ClearanceDimensionInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1ClearanceDimensionInside, cb_Infill1ClearanceDimensionOutside);
        }


        private void cb_Infill1ClearanceDimensionOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1ClearanceDimensionOutside, cb_Infill1ClearanceDimensionInside);
        }


        private void cb_Infill1RebateDimensionInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1RebateDimensionInside, cb_Infill1RebateDimensionOutside);
        }


        private void cb_Infill1RebateDimensionOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1RebateDimensionOutside, cb_Infill1RebateDimensionInside);
        }


        private void cb_Infill1GlassDimensionInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1GlassDimensionInside, cb_Infill1GlassDimensionOutside);
        }


        private void cb_Infill1GlassDimensionOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1GlassDimensionOutside, cb_Infill1GlassDimensionInside);
        }


        private void cb_Infill1PaneOutsideInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1PaneOutsideInside, cb_Infill1PaneOutsideOutside);
        }


        private void cb_Infill1PaneOutsideOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1PaneOutsideOutside, cb_Infill1PaneOutsideInside);
        }


        private void cb_Infill1PaneInsideInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1PaneInsideInside, cb_Infill1PaneInsideOutside);
        }


        private void cb_Infill1PaneInsideOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1PaneInsideOutside, cb_Infill1PaneInsideInside);
        }


        private void cb_Infill1ViewDimensionInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1ViewDimensionInside, cb_Infill1ViewDimensionOutside);
        }


        private void cb_Infill1ViewDimensionOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill1ViewDimensionOutside, cb_Infill1ViewDimensionInside);
        }


        /// <summary>
        /// Clears all sixteen checkboxes and leaves the text boxes and the model untouched, so a
        /// later save would store every view flag as false. Setting a box to false never unchecks
        /// its partner through ChangeCheckBoxes, so the order of these assignments does not matter.
        /// </summary>
        public void UncheckInfill1Checkboxes()
        {
            cb_Infill1TotalDimensionInside.IsChecked = false;
            cb_Infill1TotalDimensionOutside.IsChecked = false;
            cb_Infill1AxisDimensionInside.IsChecked = false;
            cb_Infill1AxisDimensionOutside.IsChecked = false;
            cb_Infill1ClearanceDimensionInside.IsChecked = false;
            cb_Infill1ClearanceDimensionOutside.IsChecked = false;
            cb_Infill1RebateDimensionInside.IsChecked = false;
            cb_Infill1RebateDimensionOutside.IsChecked = false;
            cb_Infill1GlassDimensionInside.IsChecked = false;
            cb_Infill1GlassDimensionOutside.IsChecked = false;
            cb_Infill1PaneInsideInside.IsChecked = false;
            cb_Infill1PaneInsideOutside.IsChecked = false;
            cb_Infill1PaneOutsideInside.IsChecked = false;
            cb_Infill1PaneOutsideOutside.IsChecked = false;
            cb_Infill1ViewDimensionInside.IsChecked = false;
            cb_Infill1ViewDimensionOutside.IsChecked = false;
        }

        #endregion
    }
}
