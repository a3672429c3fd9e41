/*
 * A WPF user control that shows and edits the Infill2 cross-section dimension settings held by an
 * HN_DimensionConfiguration. Translate fills the label captions. InitializeInfill2FromUserConfig
 * stores the model and copies seven indexed dimension entries plus two overall view flags into
 * check boxes and text boxes. SaveInfill2ToUserConfiguration reads the same controls back into the
 * entries, so it needs Initialize to have run first. The paired check-box handlers keep each row's
 * inside/outside choice exclusive, and UncheckInfill2Checkboxes clears every flag at once.
 */
#region

using System.Windows.Controls;
using DevComponents.WPF.Controls;
using Kernel.dotnet;
using Presentation.Winforms.Translation;

#endregion

namespace Presentation.WPF.UserControls
{
    public partial class UC_DimConfig_Infill2 : UserControl
    {
        #region Data

        /// <summary>
        /// Holds the translator from the most recent Translate call; nothing else in this class
        /// reads it.
        /// </summary>
        private H_Translate translate   = null;
        /// <summary>
        /// Set only by InitializeInfill2FromUserConfig; SaveInfill2ToUserConfiguration dereferences
        /// it, so calling Save before Initialize throws a NullReferenceException.
        /// </summary>
        private HN_DimensionConfiguration _model;

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent creates every lb_, cb_ and tb_ control used below, so no other
        /// member can run before it; labels keep their markup text until Translate is called.
        /// </summary>
        public UC_DimConfig_Infill2()
        {
            InitializeComponent();
        }

        #endregion

        #region Translation
        /// <summary>
        /// Each caption is looked up in the "DRAWGENMSK" message group by its number, with the
        /// English text passed as the third argument; calling again with another translator
        /// relabels the control in place.
        /// </summary>
        public void Translate(H_Translate _translate)
        {
            translate = _translate;
            lb_Inside.Content = translate.TranslateMessage("DRAWGENMSK", 101, "Inside");
            lb_Outside.Content = translate.TranslateMessage("DRAWGENMSK", 81, "Outside");
            lb_Prefix.Content = translate.TranslateMessage("DRAWGENMSK", 113, "Prefix");
            lb_Distance.Content = translate.TranslateMessage("DRAWGENMSK", 73, "Distance");
            lb_No.Content = translate.TranslateMessage("DRAWGENMSK", 112, "No.");
            lb_Infill2.Content = translate.TranslateMessage("DRAWGENMSK", 92, "Infill2");
            lb_Infill2TotalDimension.Content = translate.TranslateMessage("DRAWGENMSK", 95, "Total dimension:");
            lb_Infill2AxisDimension.Content = translate.TranslateMessage("DRAWGENMSK", 75, "Axis dimension:");
            lb_Infill2ClearanceDimension.Content = translate.TranslateMessage("DRAWGENMSK", 103, "Clearance dimension:");
            lb_Infill2RebateDimension.Content = translate.TranslateMessage("DRAWGENMSK", 90, "Rebate dimension:");
            lb_Infill2GlassDimension.Content = translate.TranslateMessage("DRAWGENMSK", 97, "Glass dimension:");
            lb_Infill2PaneOutside.Content = translate.TranslateMessage("DRAWGENMSK", 162, "Pane outside:");
            lb_Infill2PaneInside.Content = translate.TranslateMessage("DRAWGENMSK", 163, "Pane inside:");
            lb_Infill2ViewDimension.Content = translate.TranslateMessage("DRAWGENMSK", 77, "View dimension:");
        }

        #endregion

        /// <summary>
        /// Rows map to fixed entry indices: 0 total, 1 axis, 2 clearance, 3 rebate, 4 glass, 5 pane
        /// outside, 6 pane inside; SaveInfill2ToUserConfiguration relies on the same mapping, so a
        /// row added or reordered here must change there too.
        /// </summary>
        public void InitializeInfill2FromUserConfig(HN_DimensionConfiguration model)
        {
            _model = model;
            // Save calls this again on the stored model rather than keeping this reference, so
            // both methods read and write whatever object this call returns at that moment.
            var config = _model.CrossSectionDimConfigForInfill2();
            var dimension = config.GetDimensionConfiguration(0);
            // Inside is set before outside; if the change handlers below react to these
            // assignments, an entry loaded with both flags true ends up with only outside checked,
            // because checking outside clears inside.
            cb_Infill2TotalDimensionInside.IsChecked = dimension.ViewInside;
            cb_Infill2TotalDimensionOutside.IsChecked = dimension.ViewOutside;
            tb_Infill2TotalDimensionPrefix.Text = dimension.Prefix;
            tb_Infill2TotalDimensionDistance.Text = dimension.Distance.ToString();
            tb_Infill2TotalDimensionNo.Text = dimension.Rank.ToString();
            dimension = config.GetDimensionConfiguration(1);
            cb_Infill2AxisDimensionInside.IsChecked = dimension.ViewInside;
            cb_Infill2AxisDimensionOutside.IsChecked = dimension.ViewOutside;
            tb_Infill2AxisDimensionPrefix.Text = dimension.Prefix;
            tb_Infill2AxisDimensionDistance.Text = dimension.Distance.ToString();
            tb_Infill2AxisDimensionNo.Text = dimension.Rank.ToString();
            dimension = config.GetDimensionConfiguration(2);
            cb_Infill2ClearanceDimensionInside.IsChecked = dimension.ViewInside;
            cb_Infill2ClearanceDimensionOutside.IsChecked = dimension.ViewOutside;
            tb_Infill2ClearanceDimensionPrefix.Text = dimension.Prefix;
            tb_Infill2ClearanceDimensionDistance.Text = dimension.Distance.ToString();
            tb_Infill2ClearanceDimensionNo.Text = dimension.Rank.ToString();
            dimension = config.GetDimensionConfiguration(3);
            cb_Infill2RebateDimensionInside.IsChecked = dimension.ViewInside;
            cb_Infill2RebateDimensionOutside.IsChecked = dimension.ViewOutside;
            tb_Infill2RebateDimensionPrefix.Text = dimension.Prefix;
            tb_Infill2RebateDimensionDistance.Text = dimension.Distance.ToString();
            tb_Infill2RebateDimensionNo.Text = dimension.Rank.ToString();
            dimension = config.GetDimensionConfiguration(4);
            cb_Infill2GlassDimensionInside.IsChecked = dimension.ViewInside;
            cb_Infill2GlassDimensionOutside.IsChecked = dimension.ViewOutside;
            tb_Infill2GlassDimensionPrefix.Text = dimension.Prefix;
            tb_Infill2GlassDimensionDistance.Text = dimension.Distance.ToString();
            tb_Infill2GlassDimensionNo.Text = dimension.Rank.ToString();
            dimension = config.GetDimensionConfiguration(5);
            cb_Infill2PaneOutsideInside.IsChecked = dimension.ViewInside;
            cb_Infill2PaneOutsideOutside.IsChecked = dimension.ViewOutside;
            tb_Infill2PaneOutsidePrefix.Text = dimension.Prefix;
            tb_Infill2PaneOutsideDistance.Text = dimension.Distance.ToString();
            tb_Infill2PaneOutsideNo.Text = dimension.Rank.ToString();
            dimension = config.GetDimensionConfiguration(6);
            cb_Infill2PaneInsideInside.IsChecked = dimension.ViewInside;
            cb_Infill2PaneInsideOutside.IsChecked = dimension.ViewOutside;
            tb_Infill2PaneInsidePrefix.Text = dimension.Prefix;
            tb_Infill2PaneInsideDistance.Text = dimension.Distance.ToString();
            tb_Infill2PaneInsideNo.Text = dimension.Rank.ToString();
            // The two overall view flags belong to the config itself, not to any indexed entry,
            // and so are loaded after the seven rows.
            cb_Infill2ViewDimensionInside.IsChecked = config.ViewInside;
            cb_Infill2ViewDimensionOutside.IsChecked = config.ViewOutside;
        }

        /// <summary>
        /// Writes every control back into the entries in the same 0 to 6 order used by Initialize.
        /// IsChecked is a nullable bool and .Value throws if a box is in the indeterminate state;
        /// this class only ever assigns true or false.
        /// </summary>
        public void SaveInfill2ToUserConfiguration()
        {
            var config = _model.CrossSectionDimConfigForInfill2();
            var dimension = config.GetDimensionConfiguration(0);
            dimension.ViewInside = cb_Infill2TotalDimensionInside.IsChecked.Value;
            dimension.ViewOutside = cb_Infill2TotalDimensionOutside.IsChecked.Value;
            dimension.Prefix = tb_Infill2TotalDimensionPrefix.Text;
            dimension.Distance = tb_Infill2TotalDimensionDistance.Text.ToDouble();
            // The rank text is parsed as a double and then cast to short, which drops the fraction
            // toward zero: text parsed as 3.7 is stored as 3, and -2.9 as -2.
            dimension.Rank = (short)tb_Infill2TotalDimensionNo.Text.ToDouble();
            dimension = config.GetDimensionConfiguration(1);
            dimension.ViewInside = cb_Infill2AxisDimensionInside.IsChecked.Value;
            dimension.ViewOutside = cb_Infill2AxisDimensionOutside.IsChecked.Value;
            dimension.Prefix = tb_Infill2AxisDimensionPrefix.Text;
            dimension.Distance = tb_Infill2AxisDimensionDistance.Text.ToDouble();
            dimension.Rank = (short)tb_Infill2AxisDimensionNo.Text.ToDouble();
            dimension = config.GetDimensionConfiguration(2);
            dimension.ViewInside = cb_Infill2ClearanceDimensionInside.IsChecked.Value;
            dimension.ViewOutside = cb_Infill2ClearanceDimensionOutside.IsChecked.Value;
            dimension.Prefix = tb_Infill2ClearanceDimensionPrefix.Text;
            dimension.Distance = tb_Infill2ClearanceDimensionDistance.Text.ToDouble();
            dimension.Rank = (short)tb_Infill2ClearanceDimensionNo.Text.ToDouble();
            dimension = config.GetDimensionConfiguration(3);
            dimension.ViewInside = cb_Infill2RebateDimensionInside.IsChecked.Value;
            dimension.ViewOutside = cb_Infill2RebateDimensionOutside.IsChecked.Value;
            dimension.Prefix = tb_Infill2RebateDimensionPrefix.Text;
            dimension.Distance = tb_Infill2RebateDimensionDistance.Text.ToDouble();
            dimension.Rank = (short)tb_Infill2RebateDimensionNo.Text.ToDouble();
            dimension = config.GetDimensionConfiguration(4);
            dimension.ViewInside = cb_Infill2GlassDimensionInside.IsChecked.Value;
            dimension.ViewOutside = cb_Infill2GlassDimensionOutside.IsChecked.Value;
            dimension.Prefix = tb_Infill2GlassDimensionPrefix.Text;
            dimension.Distance = tb_Infill2GlassDimensionDistance.Text.ToDouble();
            dimension.Rank = (short)tb_Infill2GlassDimensionNo.Text.ToDouble();
            dimension = config.GetDimensionConfiguration(5);
            dimension.ViewInside = cb_Infill2PaneOutsideInside.IsChecked.Value;
            dimension.ViewOutside = cb_Infill2PaneOutsideOutside.IsChecked.Value;
            dimension.Prefix = tb_Infill2PaneOutsidePrefix.Text;
            dimension.Distance = tb_Infill2PaneOutsideDistance.Text.ToDouble();
            dimension.Rank = (short)tb_Infill2PaneOutsideNo.Text.ToDouble();
            dimension = config.GetDimensionConfiguration(6);
            dimension.ViewInside = cb_Infill2PaneInsideInside.IsChecked.Value;
            dimension.ViewOutside = cb_Infill2PaneInsideOutside.IsChecked.Value;
            dimension.Prefix = tb_Infill2PaneInsidePrefix.Text;
            dimension.Distance = tb_Infill2PaneInsideDistance.Text.ToDouble();
            dimension.Rank = (short)tb_Infill2PaneInsideNo.Text.ToDouble();
            // Like the rows, the overall flags are assigned straight from the check boxes, so two
            // unchecked boxes save both as false.
            config.ViewInside = cb_Infill2ViewDimensionInside.IsChecked.Value;
            config.ViewOutside = cb_Infill2ViewDimensionOutside.IsChecked.Value;
        }

        /// <summary>
        /// Makes a pair mutually exclusive: checking one box clears its partner, while unchecking
        /// does nothing, so both boxes may be off but not both on. If the partner's own handler
        /// runs because of that change, it sees an unchecked box and leaves the first one alone, so
        /// the pair never flips back and forth.
        /// </summary>
        private void ChangeCheckBoxes(CheckBox checkboxChanged, CheckBox secondCheckbox)
        {
            // Reads .Value, so an indeterminate changed box would throw here just as it would on
            // save.
            if (checkboxChanged.IsChecked.Value)
                secondCheckbox.IsChecked = false;
        }

        /// <summary>
        /// Each handler passes its own box first and its partner second; swapping the arguments
        /// would clear the box the user just checked whenever the partner was already on.
        /// </summary>
        private void cb_Infill2TotalDimensionInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2TotalDimensionInside, cb_Infill2TotalDimensionOutside);
        }

        /// <summary>
        /// Mirror of the handler above for the outside box of the total-dimension row; every row
        /// below repeats this inside/outside pairing.
        /// </summary>
        private void cb_Infill2TotalDimensionOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2TotalDimensionOutside, cb_Infill2TotalDimensionInside);
        }

        private void cb_Infill2AxisDimensionInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2AxisDimensionInside, cb_Infill2AxisDimensionOutside);
        }

        private void cb_Infill2AxisDimensionOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2AxisDimensionOutside, cb_Infill2AxisDimensionInside);
        }

        private void cb_Infill2ClearanceDimensionInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2ClearanceDimensionInside, cb_Infill2ClearanceDimensionOutside);
        }

        private void cb_Infill2ClearanceDimensionOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2ClearanceDimensionOutside, cb_Infill2ClearanceDimensionInside);
        }

        private void cb_Infill2RebateDimensionInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2RebateDimensionInside, cb_Infill2RebateDimensionOutside);
        }

        private void cb_Infill2RebateDimensionOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2RebateDimensionOutside, cb_Infill2RebateDimensionInside);
        }

        private void cb_Infill2GlassDimensionInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2GlassDimensionInside, cb_Infill2GlassDimensionOutside);
        }

        private void cb_Infill2GlassDimensionOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2GlassDimensionOutside, cb_Infill2GlassDimensionInside);
        }

        /// <summary>
        /// The pane rows repeat the inside/outside words: PaneOutsideInside is the inside flag of
        /// the pane-outside row, and its partner is PaneOutsideOutside.
        /// </summary>
        private void cb_Infill2PaneOutsideInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2PaneOutsideInside, cb_Infill2PaneOutsideOutside);
        }

        private void cb_Infill2PaneOutsideOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2PaneOutsideOutside, cb_Infill2PaneOutsideInside);
        }

        private void cb_Infill2PaneInsideInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2PaneInsideInside, cb_Infill2PaneInsideOutside);
        }

        private void cb_Infill2PaneInsideOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2PaneInsideOutside, cb_Infill2PaneInsideInside);
        }

        /// <summary>
        /// The overall view pair follows the same exclusive rule as the seven dimension rows, so at
        /// most one of config.ViewInside and config.ViewOutside is saved as true from this control.
        /// </summary>
        private void cb_Infill2ViewDimensionInside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2ViewDimensionInside, cb_Infill2ViewDimensionOutside);
        }

        private void cb_Infill2ViewDimensionOutside_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangeCheckBoxes(cb_Infill2ViewDimensionOutside, cb_Infill2ViewDimensionInside);
        }

        /// <summary>
        /// Clears all sixteen check boxes, both flags of each of the eight pairs, without touching
        /// the text boxes or the model; the entries change only if SaveInfill2ToUserConfiguration
        /// runs afterwards, which then writes false for every view flag.
        /// </summary>
        public void UncheckInfill2Checkboxes()
        {
            // Setting false never triggers the exclusive rule in ChangeCheckBoxes, because it acts
            // only on a box that is checked, so the order of these assignments does not matter.
            cb_Infill2TotalDimensionInside.IsChecked = false;
            cb_Infill2TotalDimensionOutside.IsChecked = false;
            cb_Infill2AxisDimensionInside.IsChecked = false;
            cb_Infill2AxisDimensionOutside.IsChecked = false;
            cb_Infill2ClearanceDimensionInside.IsChecked = false;
            cb_Infill2ClearanceDimensionOutside.IsChecked = false;
            cb_Infill2RebateDimensionInside.IsChecked = false;
            cb_Infill2RebateDimensionOutside.IsChecked = false;
            cb_Infill2GlassDimensionInside.IsChecked = false;
            cb_Infill2GlassDimensionOutside.IsChecked = false;
            cb_Infill2PaneInsideInside.IsChecked = false;
            cb_Infill2PaneInsideOutside.IsChecked = false;
            cb_Infill2PaneOutsideInside.IsChecked = false;
            cb_Infill2PaneOutsideOutside.IsChecked = false;
            cb_Infill2ViewDimensionInside.IsChecked = false;
            cb_Infill2ViewDimensionOutside.IsChecked = false;
        }
    }
}
