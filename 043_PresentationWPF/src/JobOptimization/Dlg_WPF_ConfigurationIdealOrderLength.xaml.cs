/*
 * Dialog for editing ideal order length settings of a profile group, with all data handling
 * delegated to an IdealOrderLengthModel whose view model is the DataContext. The constructor
 * translates the fixed texts, builds the model around the profile selection control and hides the
 * insulated column when bGedaemmt is false. OK, Apply and Discard forward to the model's
 * SaveChanges, ApplyChanges and DiscardChanges, and OK then closes the window. LostFocus handlers
 * pass numeric boxes through Validate, which warns with a translated message and clamps the value
 * into range. BoolInverterConverter negates bool values in both binding directions.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Presentation.WPF.UserControls;

namespace Presentation.WPF.JobOptimization
{
    /// <summary>
    /// Interaktionslogik für Dlg_WPF_ConfigurationIdealOrderLength.xaml
    /// </summary>
    public partial class Dlg_WPF_ConfigurationIdealOrderLength : Window
    {
        /// <summary>
        /// Set once in the constructor; every button and list handler goes through it, and its view
        /// model wraps the working copy that the bindings edit.
        /// </summary>
        public IdealOrderLengthModel Model { get; private set; }

        /// <summary>
        /// Templates for Validate: @(1) is replaced by the minimum and @(2) by the maximum.
        /// Translate passes each default text to TranslateMessage with a message number and stores
        /// the returned text.
        /// </summary>
        private string _validErrIntBetween = "__Please input an integer between @(1) and @(2).";
        private string _validErrIntGreater = "__Please input an integer greater than @(1).";


        /// <summary>
        /// bGedaemmt decides whether the insulated fields stay visible; bArtikelListe is only
        /// passed on to the model.
        /// </summary>
        public Dlg_WPF_ConfigurationIdealOrderLength(Kernel.dotnet.HN_ProfileGroupIdealOrderLengthPtr modelBase, bool bGedaemmt, bool bArtikelListe)
        {
            // Must run before Translate, which reads the current Header, Content and Text of the
            // named controls and passes them as defaults.
            InitializeComponent();

            Translate();

            // The model receives the ProfileSelection control so it can read the selected profiles
            // and recolour them after changes.
            Model = new IdealOrderLengthModel(modelBase, bArtikelListe, ProfileSelection);
            ProfileSelection.SetOwner(this);

            this.DataContext = Model.ViewModel;

            // Visibility.Hidden keeps the layout space of the hidden controls, so the
            // non-insulated fields stay where they are.
            if (!bGedaemmt)
            {
                this.lInsulated.Visibility = Visibility.Hidden;
                this.tbLimitOfMinorQuantityInsulated.Visibility = Visibility.Hidden;
                this.lInsulatedUnitsQuantity.Visibility = Visibility.Hidden;
                this.tbMinorQuantitySurchargeInsulated.Visibility = Visibility.Hidden;
                this.lCurrencyLabel1.Visibility = Visibility.Hidden;
                this.tbModificationOfProfilePriceInsulated.Visibility = Visibility.Hidden;
                this.lInsulatedUnitsMoif.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Three Begin/End sections are used, and each TranslateMessage call pairs a message number
        /// with the control's current text as the default. Message 41 serves both the range radio
        /// button and the range group box.
        /// </summary>
        public void Translate()
        {
            Winforms.Translation.Translation translation = Winforms.Translation.Translation.amadeusTranslationInterface;
            translation.Begin("DDX"); // common/ReferenceText
            this._validErrIntBetween = translation.TranslateMessage(2, this._validErrIntBetween);
            this._validErrIntGreater = translation.TranslateMessage(13, this._validErrIntGreater);
            translation.End();


            translation.Begin("CONF_OPTI");
            this.Title = translation.TranslateMessage(40, this.Title);

            this.gbProfileSelection.Header = translation.TranslateMessage(43, this.gbProfileSelection.Header as string);

            this.gbProperties.Header = translation.TranslateMessage(119, this.gbProperties.Header as string);
            this.lSelectedText.Content = translation.TranslateMessage(116, this.lSelectedText.Content as string);

            this.gbOptimizationMode.Header = translation.TranslateMessage(69, this.gbOptimizationMode.Header as string);
            this.rbRangeOfOptimization.Content = translation.TranslateMessage(41, this.rbRangeOfOptimization.Content as string);
            this.rbListOfLengths.Content = translation.TranslateMessage(82, this.rbListOfLengths.Content as string);
            this.cbMultipleLengths.Content = translation.TranslateMessage(36, this.cbMultipleLengths.Content as string);

            this.gbRangeOfOptimization.Header = translation.TranslateMessage(41, this.gbRangeOfOptimization.Header as string);
            this.lSearchRangeFrom.Content = translation.TranslateMessage(46, this.lSearchRangeFrom.Content as string);
            this.lSearchRangeTo.Content = translation.TranslateMessage(47, this.lSearchRangeTo.Content as string);
            this.lStep.Content = translation.TranslateMessage(48, this.lStep.Content as string);
            this.lAlternativeLength.Content = translation.TranslateMessage(101, this.lAlternativeLength.Content as string);
            this.lMaximumAllowedWastage.Content = translation.TranslateMessage(67, this.lMaximumAllowedWastage.Content as string);

            this.gbModificationOfProfilePrice.Header = translation.TranslateMessage(42, this.gbModificationOfProfilePrice.Header as string);
            this.lCurrency.Content = translation.TranslateMessage(112, this.lCurrency.Content as string);
            this.lLimitOfMinorQuantity.Content = translation.TranslateMessage(49, this.lLimitOfMinorQuantity.Content as string);
            this.lMinorQuantitySurcharge.Content = translation.TranslateMessage(50, this.lMinorQuantitySurcharge.Content as string);
            this.lModificationOfProfilePrice.Content = translation.TranslateMessage(52, this.lModificationOfProfilePrice.Content as string);

            this.gbGeneralInformation.Header = translation.TranslateMessage(70, this.gbGeneralInformation.Header as string);
            this.lMinimumOrderLength.Content = translation.TranslateMessage(44, this.lMinimumOrderLength.Content as string);
            this.lMaximumOrderLength.Content = translation.TranslateMessage(45, this.lMaximumOrderLength.Content as string);

            this.btnDiscardText.Text = translation.TranslateMessage(117, this.btnDiscardText.Text);

            this.lInsulated.Content = translation.TranslateMessage(53, this.lInsulated.Content as string);
            this.lNonInsulated.Content = translation.TranslateMessage(54, this.lNonInsulated.Content as string);

            translation.End();


            translation.Begin("BUTT_TXT");
            this.btnApplyText.Text = translation.TranslateMessage(25, this.btnApplyText.Text);
            this.btnOk.Content = translation.TranslateMessage(1, this.btnOk.Content as string);
            this.btnCancel.Content = translation.TranslateMessage(2, this.btnCancel.Content as string);
            translation.End();
        }

        /// <summary>
        /// Builds a label of comma-separated article numbers, capped near 100 characters. Example:
        /// with 10 profiles, if text is 95 characters long at i = 7 and the next number has 8
        /// characters, 103 &gt; 100, so " (+3)" is appended for profiles 7 to 9 and the loop stops.
        /// An empty selection gives an empty label.
        /// </summary>
        public void ProfileSelectionChanged()
        {
            string text = "";
            List<Kernel.dotnet.HN_LengthPartPtr> Profiles = ProfileSelection.SelectedProfiles;
            for (int i = 0; i < Profiles.Count; ++i)
            {
                Kernel.dotnet.HN_LengthPartPtr pProfile = Profiles[i];
                string artNum = pProfile.ArticleNumber;
                // The check ignores the two-character separator added below, so the joined text
                // can reach 102 characters before any suffix.
                if (text.Length + artNum.Length > 100)  // Vorsichtssicher kleiner halten, weil evtl. noch Büchste hinzukommt.
                {
                    text += " (+" + (Profiles.Count - i).ToString() + ")";
                    break;
                }

                if (i > 0)
                {
                    text += ", ";
                }

                text += artNum;
            }

            lSelected.Content = text;
        }

        /// <summary>
        /// The model writes all changes before the window closes.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Model.SaveChanges();
            Close();
        }

        /// <summary>
        /// Closes without calling the model, so edits already written by Apply stay and unapplied
        /// edits in the working copy are dropped with the dialog.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Both currency labels show the new symbol, and both surcharge boxes take its decimal
        /// places; Refresh makes them redraw their values with the new precision.
        /// </summary>
        private void cbCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.lCurrencyLabel1.Content = Model.ViewModel.SelectedCurrency.Symbol;
            this.lCurrencyLabel2.Content = Model.ViewModel.SelectedCurrency.Symbol;

            this.tbMinorQuantitySurchargeInsulated.DecimalPlaces = Model.ViewModel.SelectedCurrency.NrDecimalDigits;
            this.tbMinorQuantitySurchargeNonInsulated.DecimalPlaces = Model.ViewModel.SelectedCurrency.NrDecimalDigits;
            this.tbMinorQuantitySurchargeInsulated.Refresh();
            this.tbMinorQuantitySurchargeNonInsulated.Refresh();
        }

        /// <summary>
        /// The list dialog works on the model's working copy.
        /// </summary>
        private void btnInt32List_Click(object sender, RoutedEventArgs e)
        {
            Model.ShowDlgInt32List();
        }

        /// <summary>
        /// The wastage box is enabled exactly when OptiMultiLength in the view model is true.
        /// </summary>
        private void cbMultipleLengths_Click(object sender, RoutedEventArgs e)
        {
            this.tbMaximumAllowedWastage.IsEnabled = Model.ViewModel.OptiMultiLength;
        }

        /// <summary>
        /// List mode and range mode exclude each other: the list button is enabled only in list
        /// mode, and the range, step and alternative length boxes only in range mode.
        /// </summary>
        private void rbListOfLengths_CheckedChanged(object sender, RoutedEventArgs e)
        {
            bool value = Model.ViewModel.UseList;
            btnInt32List.IsEnabled = value;
            this.tbSearchRangeFrom.IsEnabled = !value;
            this.tbSearchRangeTo.IsEnabled = !value;
            this.tbStep.IsEnabled = !value;
            this.tbAlternativeLength.IsEnabled = !value;
        }

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            Model.ApplyChanges();
        }

        private void btnDiscard_Click(object sender, RoutedEventArgs e)
        {
            Model.DiscardChanges();
        }

        /// <summary>
        /// Accepts values in [min, max], and a null max means no upper limit. When max is null the
        /// check can only fail below min, so the else branch that reads max.Value runs only when
        /// max is set. Example: min 0, max 20000, value 25000 gives the between message with 0 and
        /// 20000, and the box is set to 20000.
        /// </summary>
        private void Validate(UC_NumberTextBox ctrl, UInt32 min, UInt32? max)
        {
            if ((ctrl.Value >= min) && (!max.HasValue || ctrl.Value <= max)) return;

            string message;
            if (max.HasValue) message = _validErrIntBetween;
            else message = _validErrIntGreater;
            if(message.Contains("@(1)")) message = message.Replace("@(1)", min.ToString());
            if (message.Contains("@(2)")) message = message.Replace("@(2)", max.ToString());

            MessageBox.Show(message, "", MessageBoxButton.OK, MessageBoxImage.Warning);
            if (ctrl.Value < min) ctrl.Value = min;
            else ctrl.Value = max.Value;
        }

        /// <summary>
        /// The From and To boxes share the range limits supplied by the view model.
        /// </summary>
        private void tbSearchRangeFrom_LostFocus(object sender, RoutedEventArgs e)
        {
            this.Validate(this.tbSearchRangeFrom, Model.ViewModel.SearchRangeMinInt, Model.ViewModel.SearchRangeMaxInt);
        }
        private void tbSearchRangeTo_LostFocus(object sender, RoutedEventArgs e)
        {
            this.Validate(this.tbSearchRangeTo, Model.ViewModel.SearchRangeMinInt, Model.ViewModel.SearchRangeMaxInt);
        }

        /// <summary>
        /// Order lengths are limited to 0 through 20000, the same for minimum and maximum.
        /// </summary>
        private void tbMinimumOrderLength_LostFocus(object sender, RoutedEventArgs e)
        {
            const int valueMax = 20000;
            this.Validate(this.tbMinimumOrderLength, 0, valueMax);
        }
        private void tbMaximumOrderLength_LostFocus(object sender, RoutedEventArgs e)
        {
            const int valueMax = 20000;
            this.Validate(this.tbMaximumOrderLength, 0, valueMax);
        }

        /// <summary>
        /// The step must be at least 1 and has no upper limit.
        /// </summary>
        private void tbStep_LostFocus(object sender, RoutedEventArgs e)
        {
            this.Validate(this.tbStep, 1, null);
        }

        private void tbAlternativeLength_LostFocus(object sender, RoutedEventArgs e)
        {
            // The lower limit is the current From value, so the alternative length cannot lie
            // below the start of the search range.
            this.Validate(this.tbAlternativeLength, (uint)this.tbSearchRangeFrom.Value, Model.ViewModel.SearchRangeMaxInt);
        }

        private void tbMaximumAllowedWastage_LostFocus(object sender, RoutedEventArgs e)
        {
            this.Validate(this.tbMaximumAllowedWastage, 1, null);
        }
    }





    /// <summary>
    /// Lets a binding use the negation of a bool. Values that are not bool pass through unchanged
    /// in both directions.
    /// </summary>
    public class BoolInverterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                return !(bool)value;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                return !(bool)value;
            }
            return value;
        }
    }
}
