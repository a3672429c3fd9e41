using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using HDialogsDataModels;

namespace HDialogs.GlassPanelTable
{
    public partial class Dlg_WU_GlassPanelTable
    {
        public bool AskAboutUpdatePriceTable()
        {
            var dialogMessage = _translate.TranslateMessage("GLASS_TAB", 300, "You have modified the comprehensive price. Adapt the price table?");
            DialogResult result = MessageBox.Show(dialogMessage, "", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
            return (result == DialogResult.Yes);
        }

        public UserControl GetUserControl()
        {
            return this;
        }
        public void OpenView()
        {
            Show();
        }
        public void InvalidateModel()
        {
            ApplyPriceTableToModel();

            if (rbGlass.Checked)
            {
                _dataModel.FixedGlazingArticleType = FIXED_GLAZING_ARTICLE_TYPE.GLASS;
            }
            else if (rbPanel.Checked)
            {
                _dataModel.FixedGlazingArticleType = FIXED_GLAZING_ARTICLE_TYPE.PANEL;
            }
            else if (rbDoorPanel.Checked)
            {
                _dataModel.FixedGlazingArticleType = FIXED_GLAZING_ARTICLE_TYPE.DOOR_PANEL;
            }
            else if (rbAluminiumSheet.Checked)
            {
                _dataModel.FixedGlazingArticleType = FIXED_GLAZING_ARTICLE_TYPE.ALUMINIUM_SHEET;
            }

            dlgSolarFactorUw.CommitChangesToModel();
        }

        void UpdateFirstAndLastComponentsColorsFromSurfaceFinish(IHN_DbIdExpressionModel expressionModel)
        {

            string firstComponentColor = ColorFromSurfaceFinishText;
            if (!expressionModel.UseExpression)
            {
                firstComponentColor = DefaultColorBecauseSurfaceFinishIsVariableText;
            }

            _dataModel.TechnicalPart.SolarFactorUw.AlphaFieldsAreReadOnly = rbFromTable.Checked;
            _dataModel.TechnicalPart.SolarFactorUw.AlphaUndefinedBecauseSurfaceFinishIsVariable = !expressionModel.UseExpression;
            foreach (var label in _firstAndLastLabelOnCompositionsList)
            {
                label.Text = firstComponentColor;
            }

            _presenter.UpdateSidesColorsUsingTechnicalData();
        }

        void UpdateFirstAndLastComponentsColorsFromTechnicalColor()
        {
            string firstComponentColor = ColorDefinedInTechnicalTabText;

            _dataModel.TechnicalPart.SolarFactorUw.AlphaFieldsAreReadOnly = rbFromTable.Checked;
            foreach (var label in _firstAndLastLabelOnCompositionsList)
            {
                label.Text = firstComponentColor;
            }

            _presenter.UpdateSidesColorsUsingTechnicalData();
        }

        private void SurfaceFinish_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "UseExpression")
            {
                var surfaceFinishModel = (IHN_DbIdExpressionModel) sender;
                if (!_blockEvent)
                {
                    UpdateFirstAndLastComponentsColorsFromSurfaceFinish(surfaceFinishModel);
                }
            }

            if (e.PropertyName == "Code")
            {
                _presenter.UpdateSolarFactorValueFromSurfaceFinish();
            }
        }

        private void DisplayPaintedFacesPicker(bool show)
        {
            if (!show)
            {
                lNumberPaintedFaces.Hide();
                cbNumberPaintedFaces.Hide();
                return;
            }

            lNumberPaintedFaces.Show();
            cbNumberPaintedFaces.Show();
        }

        private void UpdateGlassSummary()
        {
            bool show = !_dataModel.StrictModeWithFixedType && _dataModel.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.GLASS;
            ShowGlassSummary(show);
            if (!show)
                return;

            _presenter.EvaluateGlassSummary();
        }

        private void ShowGlassSummary(bool visible)
        {
            gbSummary.Visible = visible;
            if (visible)
            {
                tlpGeneralPanel.RowStyles[2].Height = 78;
                tlpGeneralPanel.RowStyles[2].SizeType = SizeType.Absolute;
            }
            else
            {
                tlpGeneralPanel.RowStyles[2].Height = 0;
                tlpGeneralPanel.RowStyles[2].SizeType = SizeType.Absolute;
            }
        }

        private void UpdatePaleteAndPriceTableVisibility()
        {
            if (_dataModel.CommercialPart.PalettePrice == null)
            {
                ptPalettePriceTable.Visible = false;
                return;
            }

            dtbPriceMeterSquare.Visible = true;
            priceSymbol6.Visible = true;
            ptPalettePriceTable.Visible = false;
            if (_dataModel.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.ALUMINIUM_SHEET)
            {
                dtbPriceMeterSquare.Visible = false;
                priceSymbol6.Visible = false;
                ptPalettePriceTable.Visible = true;
                ptPalettePriceTable.Enabled = rbPricePerSquare.Checked;
                rbPriceTable.Visible = false;
                rbFromSystem.Visible = false;
                colorPreview.Visible = false;
                bColorChooser.Visible = false;
                rbFromTable.Checked = true;
                rbPricePerSquare.Checked = true;
                dgvPriceTable.Visible = false;
                bUpdatePrices.Visible = false;
                if (!rbPriceTypeSurface.Checked)
                {
                    ptPalettePriceTable.Visible = false;
                }

                ptPalettePriceTable.ShowAllUnitColumns();
            }
            else
            {
                rbPriceTable.Visible = true;
                rbFromSystem.Visible = true;
                colorPreview.Visible = true;
                bColorChooser.Visible = true;
                dgvPriceTable.Visible = true;
                bUpdatePrices.Visible = true;
            }
        }

        public void ChangeTotalThickness()
        {
            var componentsSet = _dataModel.Compositions.GetFlatComponentsList();
            foreach (var component in componentsSet)
            {
                if (component.ThicknessExpression.Trim() == "@")
                {
                    tbTotalThicknessInput.Enabled = true;
                    break;
                }
                tbTotalThicknessInput.Enabled = false;
            }
        }

        private void NtbAmount_TextChanged(object sender, EventArgs e)
        {
            if (ntbAmount.Text.Equals("0"))
            {
                ntbAmount.Text = "1";
            }
        }

        private void Dlg_WU_GlassPanelTable_BindingComplete(object sender, BindingCompleteEventArgs e)
        {
            if (e.BindingCompleteState != BindingCompleteState.Success)
            {
                errorProvider.SetError((Control)sender, e.ErrorText);
            }
            else
            {
                errorProvider.SetError((Control)sender, string.Empty);
            }
        }

        private void Compositions_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ValidCompositions")
            {
                this.FillCompositionsGrid(this._dataModel.Compositions);
                this._presenter.ValidateExtendFieldInComposition();
            }
        }

        private void SetZeroToNullPriceTableCells()
        {
            foreach (DataGridViewRow row in dgvPriceTable.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.Value == null)
                        cell.Value = FormatPriceByCurrencyPrecision(0);
                }
            }
        }

        private void Translation(Presentation.Winforms.Translation.H_Translate translate)
        {
            translate.Begin();
            this.gbBasic.Text = translate.TranslateComponent(this.gbBasic, 9);
            this.lDescription.Text = translate.TranslateComponent(this.lDescription, 34);
            this.lDataType.Text = translate.TranslateComponent(this.lDataType, 20);
            this.rbGlass.Text = translate.TranslateComponent(this.rbGlass, 21);
            this.rbPanel.Text = translate.TranslateComponent(this.rbPanel, 22);
            this.rbDoorPanel.Text = translate.TranslateComponent(this.rbDoorPanel, 55);
            this.rbAluminiumSheet.Text = translate.TranslateComponent(this.rbAluminiumSheet, 56);
            this.tbDefinition.Text = translate.TranslateComponent(this.tbDefinition, 603);
            this.gbGeneral.Text = translate.TranslateComponent(this.gbGeneral, 10);
            this.lMaxWidth.Text = translate.TranslateComponent(this.lMaxWidth, 12);
            this.lMaxHeight.Text = translate.TranslateComponent(this.lMaxHeight, 11);
            this.lMinSurface.Text = translate.TranslateComponent(this.lMinSurface, 25);
            this.lMaxSurface.Text = translate.TranslateComponent(this.lMaxSurface, 13);
            this.lGenWeight.Text = translate.TranslateComponent(this.lGenWeight, 15);
            this.lMaxHWRatio.Text = translate.TranslateComponent(this.lMaxHWRatio, 14);
            this.lTotalThickness.Text = translate.TranslateComponent(this.lTotalThickness, 19);
            this.lTotalThicknessVInside.Text = translate.TranslateComponent(this.lTotalThicknessVInside, 52);
            this.lTotalThicknessVInsulation.Text = translate.TranslateComponent(this.lTotalThicknessVInsulation, 53);
            this.lTotalThicknessVOutside.Text = translate.TranslateComponent(this.lTotalThicknessVOutside, 54);
            this.lTotalThicknessV.Text = translate.TranslateComponent(this.lTotalThicknessV, 19);
            this.rbFromTable.Text = translate.TranslateComponent(this.rbFromTable, 615);
            this.rbFromSystem.Text = translate.TranslateComponent(this.rbFromSystem, 636);
            this.rbFromTableForGlass.Text = translate.TranslateComponent(this.rbFromTableForGlass, 635);
            this.rbFromSystemForGlass.Text = translate.TranslateComponent(this.rbFromSystemForGlass, 636);
            this.lInsade.Text = translate.TranslateComponent(this.lInsade, 202);
            this.lOutside.Text = translate.TranslateComponent(this.lOutside, 203);

            this.tpCommercialData.Text = translate.TranslateComponent(tpCommercialData, 604);
            this.lCurrency.Text = translate.TranslateComponent(this.lCurrency, 408);

            this.lPrice.Text = translate.TranslateComponent(this.lPrice, 304);
            this.rbPriceTypeSurface.Text = translate.TranslateComponent(this.rbPriceTypeSurface, 305);
            this.rbPriceTypePiece.Text = translate.TranslateComponent(this.rbPriceTypePiece, 306);
            this.lPricePerSquare.Text = translate.TranslateComponent(this.lPricePerSquare, 406);
            this.lStep.Text = translate.TranslateComponent(this.lStep, 303);
            this.lNumberPaintedFaces.Text = translate.TranslateComponent(this.lNumberPaintedFaces, 613);
            this.rbMinSurfaceToBeInvoiced.Text = translate.TranslateComponent(this.rbMinSurfaceToBeInvoiced, 610);

            this.gbAdditionalPrices.Text = translate.TranslateComponent(this.gbAdditionalPrices, 57);
            this.rbComprehensivePrice.Text = translate.TranslateComponent(this.rbComprehensivePrice, 26);
            this.lAdditionalPricePiece.Text = translate.TranslateComponent(this.lAdditionalPricePiece, 16);
            this.lAdditionalPriceM2.Text = translate.TranslateComponent(this.lAdditionalPriceM2, 17);
            this.lAdditionalPriceKg.Text = translate.TranslateComponent(this.lAdditionalPriceKg, 40);
            this.lAdditionalPriceM.Text = translate.TranslateComponent(this.lAdditionalPriceM, 41);

            this.gbIrregularShapedGlass.Text = translate.TranslateComponent(this.lAdditionalPriceM, 307);

            this.gbSurcharges.Text = translate.TranslateComponent(this.gbSurcharges, 45);
            this.tpSurface.Text = translate.TranslateComponent(this.tpSurface, 46);
            this.tpHeightWidthRatio.Text = translate.TranslateComponent(this.tpHeightWidthRatio, 49);

            this.gbSupplier.Text = translate.TranslateComponent(this.gbSupplier, 35);
            this.IOrderNumber.Text = translate.TranslateComponent(this.IOrderNumber, 670);

            this.gbCalculationVariable.Text = translate.TranslateComponent(this.gbCalculationVariable, 28);
            this.lCost.Text = translate.TranslateComponent(this.lCost, 29);
            this.lSurface.Text = translate.TranslateComponent(this.lSurface, 30);
            this.lPerimeter.Text = translate.TranslateComponent(this.lPerimeter, 31);
            this.lWeight.Text = translate.TranslateComponent(this.lWeight, 42);
            this.lSurchIrregShapedGlass.Text = translate.TranslateComponent(this.lSurchIrregShapedGlass, 308);
            this.lSurchOnSurface.Text = translate.TranslateComponent(this.lSurchOnSurface, 43);
            this.lSurchHWRatio.Text = translate.TranslateComponent(this.lSurchHWRatio, 44);

            this.gbPriceTable.Text = translate.TranslateComponent(this.gbPriceTable, 107);
            if (this.rbPriceTypePiece.Checked)
                this.rbPricePerSquare.Text = translate.TranslateComponent(this.rbPricePerSquare, 106);
            if (this.rbPriceTypeSurface.Checked)
                this.rbPricePerSquare.Text = translate.TranslateComponent(this.rbPricePerSquare, 104);
            this.rbPriceTable.Text = translate.TranslateComponent(this.rbPriceTable, 105);
            this.bUpdatePrices.Text = translate.TranslateComponent(this.bUpdatePrices, 1);

            this.tpTechnicalData.Text = translate.TranslateComponent(this.tpTechnicalData, 605);

            this.gbSolarFactorUw.Text = translate.TranslateComponent(this.gbSolarFactorUw, 614);

            this.gbStatics.Text = translate.TranslateComponent(this.gbStatics, 443);
            if (this.rbGlass.Checked)
            {
                this.lEdgeDeflection.Text = translate.TranslateComponent(this.lEdgeDeflection, 425);
            }
            else
            {
                this.lEdgeDeflection.Text = translate.TranslateComponent(this.lEdgeDeflection, 437);
            }

            this.CHK_Swaping.Text = translate.TranslateComponent(this.CHK_Swaping, 58);
            this.GRBOX_SwapingDimension.Text = translate.TranslateComponent(this.GRBOX_SwapingDimension, 59);

            this.gbGlass.Text = translate.TranslateComponent(this.gbGlass, 21);
            this.cbLowEmission.Text = translate.TranslateComponent(this.cbLowEmission, 418);
            this.cbBreathingGlass.Text = translate.TranslateComponent(this.cbBreathingGlass, 419);
            this.lArmourType.Text = translate.TranslateComponent(this.lArmourType, 420);
            this.lSpacer.Text = translate.TranslateComponent(this.lSpacer, 421);

            this.gbPanel.Text = translate.TranslateComponent(this.gbPanel, 22);
            this.lSpacerType.Text = translate.TranslateComponent(this.lSpacerType, 421);
            this.lGroove.Text = translate.TranslateComponent(this.lGroove, 422);

            this.gbSurfaceFinishOnly.Text = translate.TranslateComponent(this.gbSurfaceFinishOnly, 615);

            this.gbColor.Text = translate.TranslateComponent(this.gbColor, 400);
            this.gbSurfaceFinishAndColor.Text = translate.TranslateComponent(this.gbSurfaceFinishAndColor, 616);

            this.tbDesigner.Text = translate.TranslateComponent(this.tbDesigner, 606);

            this.tsbAddInsideImage.Text = translate.TranslateComponent(this.tsbAddInsideImage, 617);
            this.tsbAddOutsideImage.Text = translate.TranslateComponent(this.tsbAddOutsideImage, 618);
            this.tsbRotateRearImage.ToolTipText = translate.TranslateComponent(this.tsbRotateRearImage, 643);
            this.tsbMirrorRearImage.ToolTipText = translate.TranslateComponent(this.tsbMirrorRearImage, 644);
            this.tsbRemoveSelectedImage.ToolTipText = translate.TranslateComponent(this.tsbRemoveSelectedImage, 645);

            this.chName.Text = translate.TranslateComponent(this.chName, 630);
            this.chThickness.Text = translate.TranslateComponent(this.chThickness, 631);
            this.chExtended.Text = translate.TranslateComponent(this.chExtended, 632);
            this.chMaterial.Text = translate.TranslateComponent(this.chMaterial, 633);
            this.chWeight.Text = translate.TranslateComponent(this.chWeight, 634);
            this.chColor.Text = translate.TranslateComponent(this.chColor, 635);

            this.gbGeneralView.Text = translate.TranslateComponent(this.gbGeneralView, 669);

            translate.End();

            ColorFromSurfaceFinishText = translate.TranslateMessage("GLASS_TAB", 621, "Color from surface finish");
            DefaultColorBecauseSurfaceFinishIsVariableText = translate.TranslateMessage("GLASS_TAB", 622, "Default color since surface finish is variable");
            ColorDefinedInTechnicalTabText = translate.TranslateMessage("GLASS_TAB", 623, "Color defined in 'Technical data' tab");
            HeightWidthText = translate.TranslateMessage("GLASS_TAB", 32, "H/W");
            SurchargesOnSurfaceNotCorrect = translate.TranslateMessage("GLASS_TAB", 426, "The surcharges on the surface are not correct. They don't contain a maximum value.");
            SurchargesOnHeightWidthNotCorrect = translate.TranslateMessage("GLASS_TAB", 427, "The surcharges on the height-width ratio are not correct. They don't contain a maximum value.");

            AppendColumnText = translate.TranslateMessage("BUTT_TXT", 51, "Append Column");
            InsertColumnText = translate.TranslateMessage("BUTT_TXT", 50, "Insert Column");
            DeleteColumnText = translate.TranslateMessage("BUTT_TXT", 53, "Delete Column");
            EditColumnText = translate.TranslateMessage("BUTT_TXT", 52, "Edit Column");

            AppendLineText = translate.TranslateMessage("BUTT_TXT", 41, "Append Line");
            InsertLineText = translate.TranslateMessage("BUTT_TXT", 40, "Insert Line");
            DeleteLineText = translate.TranslateMessage("BUTT_TXT", 43, "Delete Line");
            RepeatLineText = translate.TranslateMessage("BUTT_TXT", 46, "Repeat Line");
            EditLineText = translate.TranslateMessage("BUTT_TXT", 42, "Edit Line");

            DialogInputText = translate.TranslateMessage("GLASS_TAB", 637, "Input");
            InputHeightText = translate.TranslateMessage("GLASS_TAB", 431, "Height:");
            InputWidthText = translate.TranslateMessage("GLASS_TAB", 430, "Width:");

            CreateCompoundText = translate.TranslateMessage("GLASS_TAB", 638, "Create compound");
            RemoveCompoundText = translate.TranslateMessage("GLASS_TAB", 639, "Remove compound");

            CompoundText = translate.TranslateMessage("GLASS_TAB", 197, "Compound");

            InputLineExists = translate.TranslateMessage("GLASS_TAB", 641, "Line exists, please choose another");
            InputColumnExists = translate.TranslateMessage("GLASS_TAB", 642, "Column exists, please choose another");

            AmountOfPanel = translate.TranslateMessage("GLASS_TAB", 18, "Amount of panes:");
            AmountOfGlass = translate.TranslateMessage("GLASS_TAB", 646, "Amount of glass:");
            AmountOfDoorPanel = translate.TranslateMessage("GLASS_TAB", 647, "Amount of door panes:");
            AmountOfAluminiumSheet = translate.TranslateMessage("GLASS_TAB", 648, "Amount of sheets:");

            ZoomAllContext = translate.TranslateMessage("GLASS_TAB", 655, "Zoom All");
            ViewFromFront = translate.TranslateMessage("GLASS_TAB", 656, "View from front");
            ViewFromBack = translate.TranslateMessage("GLASS_TAB", 657, "View from back");
            ViewFromTop = translate.TranslateMessage("GLASS_TAB", 658, "View from top");
            ViewFromBottom = translate.TranslateMessage("GLASS_TAB", 659, "View from bottom");
            ViewFromLeft = translate.TranslateMessage("GLASS_TAB", 660, "View from left");
            ViewFromRight = translate.TranslateMessage("GLASS_TAB", 661, "View from right");

            MinimumSurfaceCanNotBeZero = translate.TranslateMessage("GLASS_TAB", 666, "Minimal Surface Cannot be set to zero");

            gbSummary.Text = translate.TranslateMessage("GLASS_TAB", 82, "Summary");
            lSummaryTypeOfGlass.Text = translate.TranslateMessage("GLASS_SUMMARY", 101, "Type of glass: ");
            lSummaryGlass.Text = translate.TranslateMessage("GLASS_SUMMARY", 100, "Type of glass: ");

            this.toolTip.SetToolTip(this.bEditor, translate.TranslateMessage("GLASS_TAB", 671, "Edit Description"));
            this.toolTip.SetToolTip(this.bEditDescription, translate.TranslateMessage("GLASS_TAB", 672, "Description Language"));
            this.toolTip.SetToolTip(this.bInformation, translate.TranslateMessage("GLASS_TAB", 673, "Information"));
            this.toolTip.SetToolTip(this.bComalu, translate.TranslateMessage("GLASS_TAB", 654, "Comalu"));
            this.toolTip.SetToolTip(this.bColorChooser, translate.TranslateMessage("GLASS_TAB", 674, "Choose Color"));
            this.toolTip.SetToolTip(this.bColorChooserForGlass, translate.TranslateMessage("GLASS_TAB", 674, "Choose Color"));

            Presentation.Winforms.Translation.H_Translate translate2 = new Presentation.Winforms.Translation.H_Translate("DDX");

            InputNumberRangeError = translate2.TranslateMessageWithValues("DDX", 2, "Please input an integer between @(1) and @(2).", new[] { "0", "1000" });
            InputIsNotANumber = translate2.TranslateMessage("DDX", 1, "Input a number please.");
        }

        #region addLine
        private string LineInputValidator(string input)
        {
            int number = 0;
            bool isNumeric = int.TryParse(input, out number);

            if (isNumeric)
            {
                if (number < 0 || number > 1000)
                {
                    return InputNumberRangeError;
                }
            }
            else
            {
                return InputIsNotANumber;
            }

            foreach (DataGridViewRow row in dgvPriceTable.Rows)
            {
                if (row.HeaderCell.Value.ToString() == input)
                {
                    return InputLineExists;
                }
            }

            return null;
        }

        private string ColumnInputValidator(string input)
        {
            int number = 0;
            bool isNumeric = int.TryParse(input, out number);

            if (isNumeric)
            {
                if (number < 0 || number > 1000)
                {
                    return InputNumberRangeError;
                }
            }
            else
            {
                return InputIsNotANumber;
            }

            foreach (DataGridViewColumn column in dgvPriceTable.Columns)
            {
                if (column.HeaderCell.Value.ToString() == input)
                {
                    return InputColumnExists;
                }
            }
            return null;
        }
        private void addLine_Click(object sender, EventArgs e)
        {
            string newValue = CommonControls.InputDialog.OpenInputDialog(DialogInputText, InputHeightText, "0", LineInputValidator);
            if (newValue == null)
                return;

            DataGridViewRow newRow = new DataGridViewRow();
            newRow.HeaderCell.Value = newValue;
            newRow.HeaderCell.ContextMenuStrip = cmRowEdit;

            AddRow(newRow);
            SetZeroToNullPriceTableCells();
        }
        #endregion
        #region appendLine
        private void appendLine_Click(object sender, EventArgs e)
        {
            if (activeRowIndex == -1)
            {
                return;
            }

            string newValue = CommonControls.InputDialog.OpenInputDialog(DialogInputText, InputHeightText, "0", LineInputValidator);
            if (newValue == null)
                return;

            DataGridViewRow newRow = new DataGridViewRow();
            newRow.HeaderCell.Value = newValue;
            newRow.HeaderCell.ContextMenuStrip = cmRowEdit;

            AddRow(newRow);
            SetZeroToNullPriceTableCells();
        }
        #endregion
        #region insertLine
        private void insertLine_Click(object sender, EventArgs e)
        {
            if (activeRowIndex <= 1)
            {
                return;
            }

            string newValue = CommonControls.InputDialog.OpenInputDialog(DialogInputText, InputHeightText, "0.0", LineInputValidator);
            if (newValue == null)
                return;

            DataGridViewRow newRow = new DataGridViewRow();
            newRow.HeaderCell.ContextMenuStrip = cmRowEdit;
            newRow.HeaderCell.Value = newValue;

            AddRow(newRow);
            SetZeroToNullPriceTableCells();
        }
        #endregion
        #region deleteLine
        private void deleteLine_Click(object sender, EventArgs e)
        {
            if (activeRowIndex == -1)
            {
                return;
            }

            dgvPriceTable.Rows.RemoveAt(activeRowIndex);
            activeRowIndex = -1;
        }
        #endregion
        #region repeatLine
        private void repeatLine_Click(object sender, EventArgs e)
        {
            if (activeRowIndex == -1)
            {
                return;
            }

            string newValue = CommonControls.InputDialog.OpenInputDialog(DialogInputText, InputHeightText, "0", LineInputValidator);
            if (newValue == null) return;

            DataGridViewRow currentRow = dgvPriceTable.Rows[activeRowIndex];
            DataGridViewRow newRow = (DataGridViewRow)currentRow.Clone();
            newRow.Cells.Clear();
            foreach (DataGridViewCell cell in currentRow.Cells)
            {
                DataGridViewCell newCell = (DataGridViewCell)cell.Clone();
                newCell.Value = cell.Value;
                newRow.Cells.Add(newCell);
            }

            newRow.HeaderCell.ContextMenuStrip = cmRowEdit;
            newRow.HeaderCell.Value = newValue;

            AddRow(newRow);
            SetZeroToNullPriceTableCells();
        }
        #endregion
        #region editLine
        private void editLine_Click(object sender, EventArgs e)
        {
            if (activeRowIndex == -1)
            {
                return;
            }

            DataGridViewRow currentRow = dgvPriceTable.Rows[activeRowIndex];
            string value = CommonControls.InputDialog.OpenInputDialog(DialogInputText, InputHeightText, currentRow.HeaderCell.Value.ToString(), LineInputValidator);
            if (value == null)
            {
                return;
            }
            ModifyRowValue(currentRow, value);
        }
        #endregion
        private void SortColumns()
        {
            var columns = new SortedSet<DataGridViewColumn>(Comparer<DataGridViewColumn>.Create((x, y) => double.Parse(x.HeaderText) > double.Parse(y.HeaderText) ? 1 : -1));
            foreach (DataGridViewColumn column in dgvPriceTable.Columns)
            {
                columns.Add(column);
            }
            int i = 0;
            foreach (DataGridViewColumn column in columns)
            {
                column.DisplayIndex = i++;
            }
        }

        private void ModifyRowValue(DataGridViewRow selectedRow, string newValue)
        {
            selectedRow.HeaderCell.Value = newValue;

            dgvPriceTable.Rows.Remove(selectedRow);
            AddRow(selectedRow);
        }

        private void AddRow(DataGridViewRow newRow)
        {
            var newHeight = Double.Parse(newRow.HeaderCell.Value.ToString());
            var index = dgvPriceTable.Rows.Count;
            for (int i = 0; i < dgvPriceTable.Rows.Count; i++)
            {
                var currentHeight = Double.Parse(dgvPriceTable.Rows[i].HeaderCell.Value.ToString());
                if (currentHeight > newHeight)
                {
                    index = i;
                    break;
                }
            }

            dgvPriceTable.Rows.Insert(index, newRow);
        }
    }
}
