/*
 * Event handlers and match predicates for the glass panel table control. Binding-complete handlers
 * show or clear an error-provider message on their text box. Property-changed handlers check the
 * property name, then either recalculate composition weight and thickness before the presenter
 * re-evaluates the glass summary, or push a new maximum level to a surcharge list. The thickness
 * handlers copy expression strings from the compositions into the sending text box. The help
 * methods pass a table choice code and this control's window handle to the dialog callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using EvnoroComponents;
using DevComponents.AdvTree;
using HDialogsDataModels;
using HDialogs.CommonControls;
using HPermissionManagement;
using Presentation.Winforms.Translation;

namespace HDialogs.GlassPanelTable
{
    public partial class Dlg_WU_GlassPanelTable : UserControl, HIPermission
    {
        #region Events

        private void OnMinSurfaceBindingComplete(object s, BindingCompleteEventArgs e)
        {
            // The error is shown only when binding fails and a maximum surface is set. A failed
            // binding with MaximumSurface null clears the error instead.
            if (e.BindingCompleteState != BindingCompleteState.Success && _dataModel.GeneralPart.MaximumSurface.HasValue)
            {
                errorProvider.SetError(dtbMinSurface, e.ErrorText);
            }
            else
            {
                errorProvider.SetError(dtbMinSurface, string.Empty);
            }
        }

        private void OnMaxSurfaceBindingComplete(object s, BindingCompleteEventArgs e)
        {
            // The error text comes from the binding. On success it is replaced by an empty string
            // so a message left from an earlier failure disappears.
            if (e.BindingCompleteState != BindingCompleteState.Success)
            {
                errorProvider.SetError(dtbMaxSurface, e.ErrorText);
            }
            else
            {
                errorProvider.SetError(dtbMaxSurface, string.Empty);
            }
        }

        private void OnAmountPanesChanged(object o, PropertyChangedEventArgs e)
        {
            // The handler receives every property change from its source, so it acts only when the
            // name is exactly "AmountPanes".
            if (e.PropertyName == "AmountPanes")
            {
                // Recolcola il peso in kg/mq totale della vetycamera 
                _dataModel.Compositions.CalculateWeight();

                // Recalcola lo spessore della vetrocamera
                _dataModel.Compositions.CalculateThickness();

                // Runs after both recalculations, so the summary is evaluated only once weight and
                // thickness have been recomputed for the new pane count.
                _presenter.EvaluateGlassSummary();
            }
        }

        private void OnComprehensivePriceBindingComplete(object s, BindingCompleteEventArgs e)
        {
            if (e.BindingCompleteState != BindingCompleteState.Success)
            {
                errorProvider.SetError(dtbComprehensivePrice, e.ErrorText);
            }
            else
            {
                errorProvider.SetError(dtbComprehensivePrice, string.Empty);
            }
        }

        private bool MatchesCommercialCurrency(HN_Currency x)
        {
            // Matches on CurrencyId rather than on object identity, so a separate instance with
            // the same id still matches.
            return x.CurrencyId == _dataModel.CommercialPart.Currency.CurrencyId;
        }

        private void ShowPsiTableHelp()
        {
            // All three help methods follow this pattern and differ only in which SolarFactorUw
            // choice code they pass.
            _initialData.GlassTableCallback.ShowHelpDialog(_dataModel.TechnicalPart.SolarFactorUw.PsiTableChoiceCode, Handle);
        }

        private void ShowUgTableHelp()
        {
            _initialData.GlassTableCallback.ShowHelpDialog(_dataModel.TechnicalPart.SolarFactorUw.UgTableChoiceCode, Handle);
        }

        private void ShowAlphaTableHelp()
        {
            _initialData.GlassTableCallback.ShowHelpDialog(_dataModel.TechnicalPart.SolarFactorUw.AlphaTableChoiceCode, Handle);
        }

        private void OnMaximumSurfaceChanged(object o, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MaximumSurface")
            {
                // GetValueOrDefault turns a null MaximumSurface into 0. Clearing the maximum
                // therefore sets the level to 0 rather than skipping the call.
                slSurfaceSurcharge.SetMaxLevelWhichMustBeAchieved(_dataModel.GeneralPart.MaximumSurface.GetValueOrDefault(), SurchargesOnSurfaceNotCorrect);
            }
        }

        private void OnMaxLateralRatioChanged(object o, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MaxLateralRatio")
            {
                slWHSurcharges.SetMaxLevelWhichMustBeAchieved(_dataModel.GeneralPart.MaxLateralRatio, SurchargesOnHeightWidthNotCorrect);
            }
        }

        private void SetTotalThicknessText(object sender, EventArgs e)
        {
            // The handler must only be attached to TextBox controls. Any other sender makes this
            // cast throw InvalidCastException.
            var textBox = (TextBox)sender;
            textBox.Text = _dataModel.Compositions.TotalThicknessForExpression;
        }

        private void SetInsideThicknessText(object sender, EventArgs e)
        {
            var textBox = (TextBox)sender;
            textBox.Text = _dataModel.Compositions.TotalThicknessForExpressionInside;
        }

        private void SetInsulationThicknessText(object sender, EventArgs e)
        {
            var textBox = (TextBox)sender;
            textBox.Text = _dataModel.Compositions.TotalThicknessForExpressionInsulation;
        }

        private void SetOutsideThicknessText(object sender, EventArgs e)
        {
            var textBox = (TextBox)sender;
            textBox.Text = _dataModel.Compositions.TotalThicknessForExpressionOutside;
        }

        #endregion

        #region Private helpers
        private bool MatchesArmourClass(IHN_ChoiceItem x)
        {
            // Compares the item's ChoiceIndex with the model's armour class, for use as a
            // predicate when searching choice lists.
            return x.ChoiceIndex == _dataModel.TechnicalPart.ArmourClass;
        }

        private bool MatchesSpacerType(IHN_ChoiceItem x)
        {
            return x.ChoiceIndex == _dataModel.TechnicalPart.SpacerType;
        }

        private bool MatchesSpacerTypeChoice(IHN_ChoiceItem x)
        {
            return x.ChoiceIndex == _dataModel.TechnicalPart.SpacerType;
        }
        #endregion
    }
}
