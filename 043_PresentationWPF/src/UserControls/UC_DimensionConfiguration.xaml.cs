/*
 * Hosts the dimension settings dialog: a left column of distance boxes and checkboxes, a font
 * picker, and three child panels (framework, infill 1, infill 2) chosen from a list.
 * InitializeControlsFromUserConfig stores the HN_DimensionConfiguration model, fills the left side
 * and the font, and hands the same model to each child control. SaveToUserConfiguration writes the
 * left side and font back into that stored model and asks each child to save its part. The list
 * selection decides which child panel is visible and which child the Uncheck All button acts on.
 */
using DevComponents.WPF.Controls;
using Presentation.Winforms.Translation;
using System.Windows.Controls;
using System.Windows.Media;
using Kernel.dotnet;

namespace Presentation.WPF.UserControls
{
    /// <summary>
    /// Interaction logic for UC_DimensionConfiguration.xaml
    /// </summary>
    public partial class UC_DimensionConfiguration : UserControl
    {
        //--------------------------------------------------------------------------------------- 
        #region Attributes and Properties

        H_Translate translate;
        /// <summary>
        /// The model is set only by InitializeControlsFromUserConfig, so that call must come before
        /// SaveToUserConfiguration, which reads and writes through this field.
        /// </summary>
        HN_DimensionConfiguration _model;

        #endregion

        //--------------------------------------------------------------------------------------- 
        #region Constructors

        public UC_DimensionConfiguration()
        {
            // Texts are applied after the XAML has built the named controls, since Translate
            // writes into them.
            InitializeComponent();
            Translate();
            // Makes sure one list entry is selected at startup, so the panel switching and Uncheck
            // All always have a case to act on.
            SelectFrameworkItemIfNothingSelected();
        }

        void SelectFrameworkItemIfNothingSelected()
        {
            // The cast yields null both when nothing is selected and when the selection is not a
            // ListBoxItem.
            if (lb_Items.SelectedItem as ListBoxItem == null) // Nothing selected
                lb_Items.SelectedItem = lbItem_Framework; // Select Framework if nothing selected
        }
        #endregion

        //--------------------------------------------------------------------------------------- 
        #region Methods (public)

        void Translate()
        {
            // One translator instance is created here and shared with the three child controls so
            // they translate from the same source.
            translate = new H_Translate("DRAWGENMSK");
            _dimensionConfigControl.Translate(translate);
            _infill1ConfigControl.Translate(translate);
            _infill2ConfigControl.Translate(translate);

            // Each call passes a section, a message number and the English text used for that
            // label.
            gb_DistanceDimension.Header = translate.TranslateMessage("DRAWGENMSK", 74, "Distance dimension");
            lb_FirstDimLine.Content = translate.TranslateMessage("DRAWGENMSK", 72, "1st dimension line");
            lb_OutsideFirstDimLine.Content = translate.TranslateMessage("DRAWGENMSK", 82, "Outside:");
            lb_InsideFirstDimLine.Content = translate.TranslateMessage("DRAWGENMSK", 102, "Inside:");
            lb_DimLines.Content = translate.TranslateMessage("DRAWGENMSK", 107, "Dim. lines:");
            lb_GlassLength.Content = translate.TranslateMessage("DRAWGENMSK", 96, "Glass length");
            lb_Standard.Content = translate.TranslateMessage("DRAWGENMSK", 117, "Standard:");
            lb_CornerMulion.Content = translate.TranslateMessage("DRAWGENMSK", 88, "Corner mulion:");
            lb_World.Content = translate.TranslateMessage("DRAWGENMSK", 122, "World");
            lb_Drawing.Content = translate.TranslateMessage("DRAWGENMSK", 127, "Drawing");
            lb_DimensionProfDepths.Content = translate.TranslateMessage("DRAWGENMSK", 106, "Dimension profile depths");
            cb_LeftTop.Content = translate.TranslateMessage("DRAWGENMSK", 104, "Left/top");
            cb_RightBottom.Content = translate.TranslateMessage("DRAWGENMSK", 114, "Right/bottom");
            cb_GlassDimension.Content = translate.TranslateMessage("DRAWGENMSK", 98, "Glass dimensions");
            cb_Background.Content = translate.TranslateMessage("DRAWGENMSK", 100, "Background");
            lb_FontName.Content = translate.TranslateMessage("DRAWGENMSK", 108, "Name");
            bt_UncheckAll.Content = translate.TranslateMessage("DRAWGENMSK", 159, "Uncheck All");
            // lb_FontName was already set a few lines up; this later GENERAL_SETTINGS text is the
            // one that remains.
            lb_FontName.Content = translate.TranslateMessage("GENERAL_SETTINGS", 8, "Font Name");
            lbItem_Framework.Content = translate.TranslateMessage("GENERAL_SETTINGS", 21, "Framework");
            lbItem_Infill1.Content = translate.TranslateMessage("GENERAL_SETTINGS", 22, "Infill1");
            lbItem_Infill2.Content = translate.TranslateMessage("GENERAL_SETTINGS", 23, "Infill2");
        }

        public void InitializeControlsFromUserConfig(HN_DimensionConfiguration model)
        {
            _model = model;
            // The left side and fonts read the _model field, so it is assigned first.
            InitializeLeftSideOfDialogFromUserConfig();
            InitializeFonts();
            _dimensionConfigControl.InitializeFrameworkFromUserConfig(model);
            _infill1ConfigControl.InitializeInfill1FromUserConfig(model);
            _infill2ConfigControl.InitializeInfill2FromUserConfig(model);
        }

        void InitializeFonts()
        {
            // If no installed family matches the stored name, SelectedItem becomes null and the
            // combo shows no choice.
            cbx_FontName.SelectedItem = GetFontByName(_model.FontName);
        }

        /// <summary>
        /// Scans the installed system font families and returns the first whose ToString form
        /// equals fontName exactly (case-sensitive); for example a stored "Arial" matches only a
        /// family that prints as "Arial". Returns null when there is no match or fontName is null.
        /// </summary>
        FontFamily GetFontByName(string fontName)
        {
            FontFamily foundFont = null;
            var allFonts = Fonts.SystemFontFamilies;
            foreach (var font in allFonts)
            {
                if (font.ToString() == fontName)
                    return font;
            }
            return foundFont;
        }

        public void SaveToUserConfiguration()
        {
            SaveLeftSideOfDialogToUserConfig();
            // With no font selected the stored name is left unchanged, so a name that matched no
            // installed font survives a save.
            if (cbx_FontName.SelectedItem != null)
                _model.FontName = cbx_FontName.SelectedItem.ToString();
            _dimensionConfigControl.SaveFrameworkToUserConfiguration();
            _infill1ConfigControl.SaveInfill1ToUserConfiguration();
            _infill2ConfigControl.SaveInfill2ToUserConfiguration();
        }

        void InitializeLeftSideOfDialogFromUserConfig()
        {
            tb_Outside.Text = _model.DistanceDimensionLineOutside.ToString();
            tb_Inside.Text = _model.DistanceDimensionLineInside.ToString();
            tb_DimLines.Text = _model.DistanceDimensionLines.ToString();
            tb_Standard.Text = _model.Distance1Standard.ToString();
            tb_CornerMulion.Text = _model.Distance2CornerMulion.ToString();
            tb_Drawing.Text = _model.Distance4bDrawing.ToString();
            tb_World.Text = _model.Distance4wWorld.ToString();
            // Nullable checkbox states take the model's bools, so they start as plain true or
            // false.
            cb_LeftTop.IsChecked = _model.WithSideDimensionLeft;
            cb_RightBottom.IsChecked = _model.WithSideDimensionRight;
            cb_GlassDimension.IsChecked = _model.WithGlassDimension;
            cb_Background.IsChecked = _model.WithBackground;
        }

        void SaveLeftSideOfDialogToUserConfig()
        {
            _model.DistanceDimensionLineOutside = tb_Outside.Text.ToDouble();
            _model.DistanceDimensionLineInside = tb_Inside.Text.ToDouble();
            _model.DistanceDimensionLines = tb_DimLines.Text.ToDouble();
            _model.Distance1Standard = tb_Standard.Text.ToDouble();
            _model.Distance2CornerMulion = tb_CornerMulion.Text.ToDouble();
            _model.Distance4bDrawing = tb_Drawing.Text.ToDouble();
            _model.Distance4wWorld = tb_World.Text.ToDouble();
            // IsChecked is a nullable bool, and Value requires each checkbox to hold true or false
            // rather than the indeterminate null.
            _model.WithSideDimensionLeft = cb_LeftTop.IsChecked.Value;
            _model.WithSideDimensionRight = cb_RightBottom.IsChecked.Value;
            _model.WithGlassDimension = cb_GlassDimension.IsChecked.Value;
            _model.WithBackground = cb_Background.IsChecked.Value;
        }
        #endregion

        //--------------------------------------------------------------------------------------- 
        #region Event-Handler

        void bt_UncheckAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only the child control matching the selected list entry has its checkboxes cleared;
            // with no matching selection nothing happens.
            var selectedListViewItem = lb_Items.SelectedItem as ListBoxItem;
            if (selectedListViewItem == lbItem_Framework)
            {
                _dimensionConfigControl.UncheckFrameworksCheckboxes();
                return;
            }
            if (selectedListViewItem == lbItem_Infill1)
            {
                _infill1ConfigControl.UncheckInfill1Checkboxes();
                return;
            }
            if (selectedListViewItem == lbItem_Infill2)
            {
                _infill2ConfigControl.UncheckInfill2Checkboxes();
                return;
            }
        }

        /// <summary>
        /// Shows exactly one of the three panels to match the selected entry; the other two are set
        /// Hidden, which keeps their layout space so the dialog does not resize when switching.
        /// </summary>
        void ListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A selection that matches none of the three entries leaves the current visibility as
            // it is.
            var selectedListViewItem = lb_Items.SelectedItem as ListBoxItem;
            if (selectedListViewItem == lbItem_Framework)
            {
                uc_Infill1.Visibility = System.Windows.Visibility.Hidden;
                uc_Infill2.Visibility = System.Windows.Visibility.Hidden;
                uc_Framework.Visibility = System.Windows.Visibility.Visible;
                return;
            }
            if (selectedListViewItem == lbItem_Infill1)
            {
                uc_Framework.Visibility = System.Windows.Visibility.Hidden;
                uc_Infill2.Visibility = System.Windows.Visibility.Hidden;
                uc_Infill1.Visibility = System.Windows.Visibility.Visible;
                return;
            }
            if (selectedListViewItem == lbItem_Infill2)
            {
                uc_Framework.Visibility = System.Windows.Visibility.Hidden;
                uc_Infill1.Visibility = System.Windows.Visibility.Hidden;
                uc_Infill2.Visibility = System.Windows.Visibility.Visible;
                return;
            }
        }

        #endregion
    }
}
