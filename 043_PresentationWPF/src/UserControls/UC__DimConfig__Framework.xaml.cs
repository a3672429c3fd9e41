/*
 * Shows and edits the framework cross-section dimension settings held by an
 * HN_DimensionConfiguration, with one row of controls per dimension kind. The one-argument
 * InitializeFrameworkFromUserConfig stores the model and copies its values into checkboxes and
 * text boxes. SaveFrameworkToUserConfiguration later reads the same controls back and writes them
 * onto the entries it fetches at the same indices, so both methods must keep one index-to-row
 * mapping: 0 total, 1 axis, 2 clearance, 3 rebate, 4 glass, 5 pane outside, 6 pane inside. The
 * view dimension row has no entry and is stored on the list itself. Translate sets the label texts
 * apart from the model, and the checkbox handlers stop any Inside/Outside pair from being checked
 * together.
 */
using DevComponents.WPF.Controls;
using Kernel.dotnet;
using Presentation.Winforms.Translation;
using System;
using System.Windows.Controls;

namespace Presentation.WPF.UserControls
{
    /// <summary>
    /// Denna klass och dess xaml fil genom elementet hante ramdimensioneringsinställningar.
    /// </summary>
    public partial class UC__DimConfig_Framework : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Holds the translator passed to the latest Translate call.
        /// </summary>
        H_Translate translate;
        /// <summary>
        /// Set only by the one-argument InitializeFrameworkFromUserConfig and null until then, so
        /// the parameterless overload and SaveFrameworkToUserConfiguration must not run before that
        /// call.
        /// </summary>
        HN_DimensionConfiguration _model;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public UC__DimConfig_Framework()
        {
            // Builds the controls declared in the XAML; every named checkbox, text box and label
            // used below exists only after this call.
            InitializeComponent();
        }

        /// <summary>
        /// Entry point when a configuration is opened: remembers the model for later saving, then
        /// fills the controls from it.
        /// </summary>
        public void InitializeFrameworkFromUserConfig(HN_DimensionConfiguration model)
        {
            // Must be assigned before the call below, because the parameterless overload reads
            // _model.
            _model = model;
            // The model's values replace whatever the controls showed before.
            InitializeFrameworkFromUserConfig();
        }

        /// <summary>
        /// Översätter elementens texter till det valda språket
        /// Tar emot den valda översättaren.
        /// </summary>
        public void Translate(H_Translate _translate)
        {
            // Stored in the field so the translator stays available after this call; each label
            // below is set from message group "DRAWGENMSK" by number, with the English text passed
            // as the third argument.
            translate = _translate;

            // Dimension Inside
            lb_Inside.Content = translate.TranslateMessage("DRAWGENMSK", 101, "Inside"); // message = "Inside";

            // Dimension Outside
            lb_Outside.Content = translate.TranslateMessage("DRAWGENMSK", 81, "Outside"); //  message = "Outside";

            // Dimesion Prefix
            lb_Prefix.Content = translate.TranslateMessage("DRAWGENMSK", 113, "Prefix"); // message = "Prefix";

            // Dimension Distance
            lb_Distance.Content = translate.TranslateMessage("DRAWGENMSK", 73, "Distance"); // message = "Distance";

            // Dimension Rank
            lb_No.Content = translate.TranslateMessage("DRAWGENMSK", 112, "No."); //  message = "No.";


            // Tab1 ram dimensionering
            // Framework dimensioning
            lb_Framework.Content = translate.TranslateMessage("DRAWGENMSK", 160, "Framework"); // message = "Framework";

            // framework: Total dimension
            lb_FrameworkTotalDimension.Content = translate.TranslateMessage("DRAWGENMSK", 95, "Total dimension:"); // message = "Total dimension:";

            // framework: Axis dimension
            lb_FrameworkAxisDimension.Content = translate.TranslateMessage("DRAWGENMSK", 75, "Axis dimension:"); // message = "Axis dimension:";

            // framework: Clearance dimension
            lb_FrameworkClearanceDimension.Content = translate.TranslateMessage("DRAWGENMSK", 103, "Clearance dimension:"); // message = "Clearance dimension:";

            // framework: Rebate dimension
            lb_FrameworkRebateDimension.Content = translate.TranslateMessage("DRAWGENMSK", 90, "Rebate dimension:"); // message = "Rebate dimension:";

            // framework: Glass dimension
            lb_FrameworkGlassDimension.Content = translate.TranslateMessage("DRAWGENMSK", 97, "Glass dimension:"); // message = "Glass dimension:";

            // framework: Pane outside
            lb_FrameworkPaneOutside.Content = translate.TranslateMessage("DRAWGENMSK", 162, "Pane outside:"); // message = "Pane outside:";

            // framework: Pane inside
            lb_FrameworkPaneInside.Content = translate.TranslateMessage("DRAWGENMSK", 163, "Pane inside:"); // message = "Pane inside:";

            // framework: View dimension
            lb_FrameworkViewDimension.Content = translate.TranslateMessage("DRAWGENMSK", 77, "View dimension:"); // message = "View dimension:";

        }

        /// <summary>
        /// Metoden hämtar information från modellen och
        /// populerar förhandsgranksningsytan med information om ramdimensioneringens utformning för möterier.
        /// </summary>
        public void InitializeFrameworkFromUserConfig()
        {

            // --------------- Framework Dimensions -----------------------------------

            HN_CrossSectionDimensionConfigList framConfigList = _model.CrossSectionDimConfigForFramework();

            // Framework total dimension
            HN_CrossSectionDimensionConfig config = framConfigList.GetDimensionConfiguration(0);
            // The row's controls map onto the entry's fields: the two checkboxes take ViewInside
            // and ViewOutside, and the three text boxes take Prefix, Distance and Rank as text. If
            // the CheckedChanged handlers are attached to these boxes, an entry with both flags
            // true ends up showing only Outside, because checking Outside unchecks Inside.
            cb_FrameworkTotalDimensionInside.IsChecked = config.ViewInside;
            cb_FrameworkTotalDimensionOutside.IsChecked = config.ViewOutside;
            tb_FrameworkTotalDimensionPrefix.Text = config.Prefix;
            tb_FrameworkTotalDimensionDistance.Text = config.Distance.ToString();
            tb_FrameworkTotalDimensionNo.Text = config.Rank.ToString();

            // Framework axis dimension
            config = framConfigList.GetDimensionConfiguration(1);
            cb_FrameworkAxisDimensionInside.IsChecked = config.ViewInside;
            cb_FrameworkAxisDimensionOutside.IsChecked = config.ViewOutside;
            tb_FrameworkAxisDimensionPrefix.Text = config.Prefix;
            tb_FrameworkAxisDimensionDistance.Text = config.Distance.ToString();
            tb_FrameworkAxisDimensionNo.Text = config.Rank.ToString();

            // Framework clearance dimension
            config = framConfigList.GetDimensionConfiguration(2);
            cb_FrameworkClearanceDimensionInside.IsChecked = config.ViewInside;
            cb_FrameworkClearanceDimensionOutside.IsChecked = config.ViewOutside;
            tb_FrameworkClearanceDimensionPrefix.Text = config.Prefix;
            tb_FrameworkClearanceDimensionDistance.Text = config.Distance.ToString();
            // Rank is shown as the stored whole number; any fraction typed before an earlier save
            // was already dropped then.
            tb_FrameworkClearanceDimensionNo.Text = config.Rank.ToString();

            // Framework rebate dimension
            config = framConfigList.GetDimensionConfiguration(3);
            cb_FrameworkRebateDimensionInside.IsChecked = config.ViewInside;
            cb_FrameworkRebateDimensionOutside.IsChecked = config.ViewOutside;
            tb_FrameworkRebateDimensionPrefix.Text = config.Prefix;
            tb_FrameworkRebateDimensionDistance.Text = config.Distance.ToString();
            tb_FrameworkRebateDimensionNo.Text = config.Rank.ToString();

            // Framework glass dimension
            config = framConfigList.GetDimensionConfiguration(4);
            // Index 4 is the glass row; the load and save methods share no constant, so the
            // literal indices in both must stay the same.
            cb_FrameworkGlassDimensionInside.IsChecked = config.ViewInside;
            cb_FrameworkGlassDimensionOutside.IsChecked = config.ViewOutside;
            tb_FrameworkGlassDimensionPrefix.Text = config.Prefix;
            tb_FrameworkGlassDimensionDistance.Text = config.Distance.ToString();
            tb_FrameworkGlassDimensionNo.Text = config.Rank.ToString();

            // Framework pane outside dimension
            config = framConfigList.GetDimensionConfiguration(5);
            // Index 5 feeds the pane outside row, whose checkboxes are named by row then side, so
            // PaneOutsideInside is the Inside box of that row.
            cb_FrameworkPaneOutsideInside.IsChecked = config.ViewInside;
            cb_FrameworkPaneOutsideOutside.IsChecked = config.ViewOutside;
            tb_FrameworkPaneOutsidePrefix.Text = config.Prefix;
            tb_FrameworkPaneOutsideDistance.Text = config.Distance.ToString();
            tb_FrameworkPaneOutsideNo.Text = config.Rank.ToString();

            // Framework pane inside dimension
            config = framConfigList.GetDimensionConfiguration(6);
            // Index 6 feeds the pane inside row, named the same way as the pane outside row.
            cb_FrameworkPaneInsideInside.IsChecked = config.ViewInside;
            cb_FrameworkPaneInsideOutside.IsChecked = config.ViewOutside;
            tb_FrameworkPaneInsidePrefix.Text = config.Prefix;
            tb_FrameworkPaneInsideDistance.Text = config.Distance.ToString();
            tb_FrameworkPaneInsideNo.Text = config.Rank.ToString();

            // Framework view dimension
            cb_FrameworkViewDimensionInside.IsChecked = framConfigList.ViewInside;
            // The view dimension has no list entry: its two flags come from the list object
            // itself, and it has no prefix, distance or rank fields.
            cb_FrameworkViewDimensionOutside.IsChecked = framConfigList.ViewOutside;
        }

        /// <summary>
        /// Metoden hämtar information från förhandsgransknings ytan och sparar i modellen.
        /// </summary>
        public void SaveFrameworkToUserConfiguration()
        {
            // Fetches the framework list again from the stored model, then writes each row onto
            // the entry at the same index it was loaded from.
            HN_CrossSectionDimensionConfigList framConfigList = _model.CrossSectionDimConfigForFramework();

            // Framework total dimension
            HN_CrossSectionDimensionConfig config = framConfigList.GetDimensionConfiguration(0);
            // .Value reads the nullable IsChecked; a checkbox left in the indeterminate (null)
            // state would make this throw InvalidOperationException, so the boxes are expected to
            // hold only true or false.
            config.ViewInside = cb_FrameworkTotalDimensionInside.IsChecked.Value;
            config.ViewOutside = cb_FrameworkTotalDimensionOutside.IsChecked.Value;
            config.Prefix = tb_FrameworkTotalDimensionPrefix.Text;
            config.Distance = tb_FrameworkTotalDimensionDistance.Text.ToDouble();
            config.Rank = (short) tb_FrameworkTotalDimensionNo.Text.ToDouble();

            // Framework axis dimension
            config = framConfigList.GetDimensionConfiguration(1);
            config.ViewInside = cb_FrameworkAxisDimensionInside.IsChecked.Value;
            config.ViewOutside = cb_FrameworkAxisDimensionOutside.IsChecked.Value;
            config.Prefix = tb_FrameworkAxisDimensionPrefix.Text;
            config.Distance = tb_FrameworkAxisDimensionDistance.Text.ToDouble();
            // Same parsing and truncation as the total dimension row; a row added to the load
            // method needs a matching block here at the same index.
            config.Rank = (short)tb_FrameworkAxisDimensionNo.Text.ToDouble();

            // Framework clearance dimension
            config = framConfigList.GetDimensionConfiguration(2);
            config.ViewInside = cb_FrameworkClearanceDimensionInside.IsChecked.Value;
            config.ViewOutside = cb_FrameworkClearanceDimensionOutside.IsChecked.Value;
            config.Prefix = tb_FrameworkClearanceDimensionPrefix.Text;
            config.Distance = tb_FrameworkClearanceDimensionDistance.Text.ToDouble();
            config.Rank = (short)tb_FrameworkClearanceDimensionNo.Text.ToDouble();

            // Framework rebate dimension
            config = framConfigList.GetDimensionConfiguration(3);
            config.ViewInside = cb_FrameworkRebateDimensionInside.IsChecked.Value;
            config.ViewOutside = cb_FrameworkRebateDimensionOutside.IsChecked.Value;
            config.Prefix = tb_FrameworkRebateDimensionPrefix.Text;
            config.Distance = tb_FrameworkRebateDimensionDistance.Text.ToDouble();
            config.Rank = (short)tb_FrameworkRebateDimensionNo.Text.ToDouble();

            // Framework glass dimension
            config = framConfigList.GetDimensionConfiguration(4);
            config.ViewInside = cb_FrameworkGlassDimensionInside.IsChecked.Value;
            config.ViewOutside = cb_FrameworkGlassDimensionOutside.IsChecked.Value;
            config.Prefix = tb_FrameworkGlassDimensionPrefix.Text;
            config.Distance = tb_FrameworkGlassDimensionDistance.Text.ToDouble();
            config.Rank = (short)tb_FrameworkGlassDimensionNo.Text.ToDouble();

            // Framework pane outside dimension
            config = framConfigList.GetDimensionConfiguration(5);
            config.ViewInside = cb_FrameworkPaneOutsideInside.IsChecked.Value;
            config.ViewOutside = cb_FrameworkPaneOutsideOutside.IsChecked.Value;
            config.Prefix = tb_FrameworkPaneOutsidePrefix.Text;
            config.Distance = tb_FrameworkPaneOutsideDistance.Text.ToDouble();
            config.Rank = (short)tb_FrameworkPaneOutsideNo.Text.ToDouble();

            // Framework pane inside dimension
            config = framConfigList.GetDimensionConfiguration(6);
            config.ViewInside = cb_FrameworkPaneInsideInside.IsChecked.Value;
            config.ViewOutside = cb_FrameworkPaneInsideOutside.IsChecked.Value;
            config.Prefix = tb_FrameworkPaneInsidePrefix.Text;
            config.Distance = tb_FrameworkPaneInsideDistance.Text.ToDouble();
            // Index 6 must match the pane inside row as loaded, or these values would be saved
            // onto a different dimension kind.
            config.Rank = (short)tb_FrameworkPaneInsideNo.Text.ToDouble();

            // Framework view dimension
            framConfigList.ViewInside = cb_FrameworkViewDimensionInside.IsChecked.Value;
            // Written onto the list itself, mirroring how the load method reads the view dimension
            // flags.
            framConfigList.ViewOutside = cb_FrameworkViewDimensionOutside.IsChecked.Value;

        }


        #region Inside, Outside checkboxes framework

        /// <summary>
        /// Metoden gör så att man inte kan ha "inside" och "outside" checkad samtidigt.
        /// </summary>
        private void ChangeCheckBoxes(CheckBox checkboxChanged, CheckBox secondCheckbox)
        {
            // Acts only when the box just changed is now checked; unchecking never touches the
            // partner, so both boxes may end up unchecked but not both checked.
            if (checkboxChanged.IsChecked.Value == true)
            {
                // If the partner's own handler runs because of this change, it sees an unchecked
                // box and returns without acting, so the pair cannot keep toggling each other.
                secondCheckbox.IsChecked = false;
            }
        }

        // Framework Total Dimension
        private void cb_FrameworkTotalDimensionInside_CheckedChanged(object sender, EventArgs e)
        {
            // Each handler ignores sender and passes its own box first and its partner second; the
            // opposite handler swaps the order, which makes the rule symmetric.
            ChangeCheckBoxes(cb_FrameworkTotalDimensionInside, cb_FrameworkTotalDimensionOutside);
        }

        private void cb_FrameworkTotalDimensionOutside_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCheckBoxes(cb_FrameworkTotalDimensionOutside, cb_FrameworkTotalDimensionInside);
        }

        // Framework Axis Dimension
        private void cb_FrameworkAxisDimensionInside_CheckedChanged(object sender, EventArgs e)
        {
            // Same pairing for the axis row: checking Inside clears Outside.
            ChangeCheckBoxes(cb_FrameworkAxisDimensionInside, cb_FrameworkAxisDimensionOutside);
        }

        private void cb_FrameworkAxisDimensionOutside_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCheckBoxes(cb_FrameworkAxisDimensionOutside, cb_FrameworkAxisDimensionInside);
        }

        // Framework Dimension Dimension Clearance Dimension
        private void cb_FrameworkClearanceDimensionInside_CheckedChanged(object sender, EventArgs e)
        {
            // Clearance row, same rule; the handler is bound by name, so renaming a checkbox also
            // means renaming or rewiring its handler.
            ChangeCheckBoxes(cb_FrameworkClearanceDimensionInside, cb_FrameworkClearanceDimensionOutside);
        }

        private void cb_FrameworkClearanceDimensionOutside_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCheckBoxes(cb_FrameworkClearanceDimensionOutside, cb_FrameworkClearanceDimensionInside);
        }

        // Framework Rebate Dimension
        private void cb_FrameworkRebateDimensionInside_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCheckBoxes(cb_FrameworkRebateDimensionInside, cb_FrameworkRebateDimensionOutside);
        }

        private void cb_FrameworkRebateDimensionOutside_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCheckBoxes(cb_FrameworkRebateDimensionOutside, cb_FrameworkRebateDimensionInside);
        }

        // Framework Glass Dimension
        private void cb_FrameworkGlassDimensionInside_CheckedChanged(object sender, EventArgs e)
        {
            // Glass row, same rule as the other rows.
            ChangeCheckBoxes(cb_FrameworkGlassDimensionInside, cb_FrameworkGlassDimensionOutside);
        }

        private void cb_FrameworkGlassDimensionOutside_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCheckBoxes(cb_FrameworkGlassDimensionOutside, cb_FrameworkGlassDimensionInside);
        }

        // Framework Pane Outside
        private void cb_FrameworkPaneOutsideInside_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCheckBoxes(cb_FrameworkPaneOutsideInside, cb_FrameworkPaneOutsideOutside);
        }

        private void cb_FrameworkPaneOutsideOutside_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCheckBoxes(cb_FrameworkPaneOutsideOutside, cb_FrameworkPaneOutsideInside);
        }

        // Framework Pane Inside
        private void cb_FrameworkPaneInsideInside_CheckedChanged(object sender, EventArgs e)
        {
            // The pane inside row pairs its own two boxes only and is not linked to the pane
            // outside row.
            ChangeCheckBoxes(cb_FrameworkPaneInsideInside, cb_FrameworkPaneInsideOutside);
        }

        private void cb_FrameworkPaneInsideOutside_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCheckBoxes(cb_FrameworkPaneInsideOutside, cb_FrameworkPaneInsideInside);
        }

        // Framework View Dimension
        private void cb_FrameworkViewDimensionInside_CheckedChanged(object sender, EventArgs e)
        {
            // The view dimension pair follows the same rule even though its flags are stored on
            // the list rather than on an entry.
            ChangeCheckBoxes(cb_FrameworkViewDimensionInside, cb_FrameworkViewDimensionOutside);
        }

        private void cb_FrameworkViewDimensionOutside_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCheckBoxes(cb_FrameworkViewDimensionOutside, cb_FrameworkViewDimensionInside);
        }
        #endregion
        

         /// <summary>
        /// Metoden avmarkerar alla Frames checkboxar som hör till mötfästruktur.
        /// </summary>
        public void UncheckFrameworksCheckboxes()
        {
            // Clears every Inside and Outside box of the eight rows; only the controls change, and
            // the model gets these values only when SaveFrameworkToUserConfiguration runs.
            cb_FrameworkTotalDimensionInside.IsChecked = false;
            cb_FrameworkTotalDimensionOutside.IsChecked = false;

            cb_FrameworkAxisDimensionInside.IsChecked = false;
            cb_FrameworkAxisDimensionOutside.IsChecked = false;

            cb_FrameworkClearanceDimensionInside.IsChecked = false;
            cb_FrameworkClearanceDimensionOutside.IsChecked = false;

            cb_FrameworkRebateDimensionInside.IsChecked = false;
            cb_FrameworkRebateDimensionOutside.IsChecked = false;

            cb_FrameworkGlassDimensionInside.IsChecked = false;
            cb_FrameworkGlassDimensionOutside.IsChecked = false;

            // Pane inside comes before pane outside here; the order does not matter because
            // setting false never changes another box.
            cb_FrameworkPaneInsideInside.IsChecked = false;
            cb_FrameworkPaneInsideOutside.IsChecked = false;

            cb_FrameworkPaneOutsideInside.IsChecked = false;
            cb_FrameworkPaneOutsideOutside.IsChecked = false;

            cb_FrameworkViewDimensionInside.IsChecked = false;
            // After this line all sixteen boxes are false, which a later save stores as false for
            // every ViewInside and ViewOutside flag, the list's own pair included.
            cb_FrameworkViewDimensionOutside.IsChecked = false;
        }
    }
}
