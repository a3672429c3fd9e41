/*
 * Keeps the price grid and the data model's price table in step, lets the user edit grid columns
 * through a header context menu, pads prices to the selected currency's decimal digits, and
 * reconfigures the dialog when the article type changes between panel, glass, door panel and
 * aluminium sheet. The grid is filled from the model by ModelToPriceTable and copied back by
 * ApplyPriceTableToModel, and both sides write numbers with "." as the decimal separator so the
 * text survives the round trip. The column menu handlers rely on activeColumnIndex, which
 * dgvPriceTable_CellMouseDown records before the menu opens, and _blockEvent lets programmatic
 * radio and combo changes skip the model-changing parts of the handlers. Updating prices runs in a
 * fixed order: the presenter updates, the grid is copied into the model, the presenter applies the
 * prices, and only on success is the grid rebuilt from the rounded model.
 */
using DevComponents.DotNetBar.Controls;
using System;
using System.Windows.Forms;
using System.Globalization;
using HDialogsDataModels;
using HPermissionManagement;
using HDialogs.CommonControls;

namespace HDialogs.GlassPanelTable
{
    public partial class Dlg_WU_GlassPanelTable : UserControl, HIPermission
    {
        /// <summary>
        /// Asks for a value with "0" prefilled; a null result means the dialog was cancelled and
        /// nothing changes. The new text-box column takes the entered string as its Name and goes
        /// to the end of the grid.
        /// </summary>
        private void addColumn_Click(object sender, EventArgs e)
        {
            string result = InputDialog.OpenInputDialog(DialogInputText, InputWidthText, "0", ColumnInputValidator);
            if (result == null)
            {
                return;
            }

            DataGridViewColumn column = new DataGridViewColumn();
            DataGridViewCell cell = new DataGridViewTextBoxCell();

            column.CellTemplate = cell;
            // The column context menu is what lets a right-click on this header reach the edit,
            // delete, append and insert handlers below.
            column.HeaderCell.ContextMenuStrip = cmColumnEdit;
            column.Name = result;

            dgvPriceTable.Columns.Add(column);

            // SortColumns runs first and SetZeroToNullPriceTableCells second, once the column is
            // in the grid, so that the cells the new column added to every row are included.
            SortColumns();
            SetZeroToNullPriceTableCells();
        }

        /// <summary>
        /// Needs a column picked by an earlier mouse-down: -1 means none, which is also what a
        /// row-header click records and what deleteColumn leaves behind.
        /// </summary>
        private void appendColumn_Click(object sender, EventArgs e)
        {
            if (activeColumnIndex == -1)
            {
                return;
            }
            string result = InputDialog.OpenInputDialog(DialogInputText, InputWidthText, "0", ColumnInputValidator);
            if (result == null)
            {
                return;
            }

            DataGridViewColumn sourceColumn = dgvPriceTable.Columns[activeColumnIndex];

            // The DataGridViewColumn(cellTemplate) constructor gives the new column the same cell
            // type as the clicked one; it is still added at the end and then goes through
            // SortColumns.
            DataGridViewColumn column = new DataGridViewColumn(sourceColumn.CellTemplate);
            column.HeaderCell.ContextMenuStrip = cmColumnEdit;
            column.Name = result;

            dgvPriceTable.Columns.Add(column);
            SortColumns();
            SetZeroToNullPriceTableCells();
        }

        /// <summary>
        /// Runs only when the recorded column index is 2 or more; below that the click is ignored.
        /// Like appendColumn, it adds the column at the end and calls SortColumns rather than
        /// placing it at a chosen index.
        /// </summary>
        private void insertColumn_Click(object sender, EventArgs e)
        {
            if (activeColumnIndex <= 1)
            {
                return;
            }

            string result = InputDialog.OpenInputDialog(DialogInputText, InputWidthText, "0", ColumnInputValidator);
            if (result == null)
            {
                return;
            }
            DataGridViewColumn sourceColumn = dgvPriceTable.Columns[activeColumnIndex];

            DataGridViewColumn column = new DataGridViewColumn(sourceColumn.CellTemplate);
            column.HeaderCell.ContextMenuStrip = cmColumnEdit;
            column.Name = result;

            dgvPriceTable.Columns.Add(column);
            SortColumns();
            SetZeroToNullPriceTableCells();
        }

        /// <summary>
        /// Removing a column also removes its cell from every row. The index is reset because the
        /// remaining columns shift left, so a stale index would point to a different column.
        /// </summary>
        private void deleteColumn_Click(object sender, EventArgs e)
        {
            if (activeColumnIndex >= 0)
            {
                dgvPriceTable.Columns.RemoveAt(activeColumnIndex);
                activeColumnIndex = -1;
            }
        }

        /// <summary>
        /// The dialog starts from the column's current Name. HeaderText is set along with Name
        /// because ApplyPriceTableToModel reads the header text, not the Name. The cell count does
        /// not change, so no zero filling is needed.
        /// </summary>
        private void editColumn_Click(object sender, EventArgs e)
        {
            if (activeColumnIndex >= 0)
            {
                DataGridViewColumn column = dgvPriceTable.Columns[activeColumnIndex];
                string result = InputDialog.OpenInputDialog(DialogInputText, InputWidthText, column.Name, ColumnInputValidator);
                if (result == null)
                {
                    return;
                }
                column.HeaderText = result;
                column.Name = result;
                SortColumns();
            }
        }

        /// <summary>
        /// Rebuilds the model's price table from scratch out of the grid's current contents, so
        /// rows and columns deleted in the grid also disappear from the model.
        /// </summary>
        public void ApplyPriceTableToModel()
        {
            var table = _dataModel.CommercialPart.PriceTable;
            table.Columns.Clear();
            table.Rows.Clear();
            foreach (DataGridViewColumn col in dgvPriceTable.Columns)
            {
                int label = 0;
                // A failed TryParse leaves the label at 0, so a header such as "12.5" or empty
                // text is stored as column 0, while "1200" becomes 1200.
                int.TryParse(col.HeaderText, out label);
                table.Columns.Add(label);
            }

            // The en-US number format uses "." as its decimal separator, which matches the text
            // FormatPriceByCurrencyPrecision writes into the cells.
            CultureInfo ukCulture = new CultureInfo("en-US");
            foreach (DataGridViewRow row in dgvPriceTable.Rows)
            {
                // Rows without a header value are left out of the model completely.
                if (row.HeaderCell.Value != null)
                {
                    int label;
                    int.TryParse(row.HeaderCell.Value.ToString(), out label);
                    IHN_PriceTableRowModel rowData = new HN_PriceTableRowModel(label);
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        double cellValue;
                        // NumberStyles.Float accepts a sign, a decimal point and an exponent but
                        // no thousands separators. "1,200.50" therefore fails and is stored as 0,
                        // the same as any other text that cannot be parsed.
                        double.TryParse(cell.Value.ToString(), System.Globalization.NumberStyles.Float, ukCulture.NumberFormat, out cellValue);
                        // Cells are appended in grid column order, so a row's Nth value belongs
                        // with the Nth column label added above.
                        rowData.Cells.Add(cellValue);
                    }
                    table.Rows.Add(rowData);
                }
            }
        }

        /// <summary>
        /// A model without a price table hides the whole price group box and leaves the grid as it
        /// was.
        /// </summary>
        private void ModelToPriceTable(IHN_GlassTableModel model)

        {
            if (model.CommercialPart.PriceTable == null)
            {
                gbPriceTable.Visible = false;
                return;
            }

            dgvPriceTable.Columns.Clear();

            dgvPriceTable.AutoGenerateColumns = false;
            dgvPriceTable.RowHeadersVisible = true;
            dgvPriceTable.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            // Name, HeaderText and DataPropertyName all receive the label's text, so
            // ApplyPriceTableToModel can parse the same integer back out of the header.
            foreach (int width in model.CommercialPart.PriceTable.Columns)
            {
                DataGridViewColumn col = new DataGridViewColumn();
                col.Name = width.ToString();
                col.HeaderText = width.ToString();
                col.DataPropertyName = width.ToString();
                DataGridViewCell cell = new DataGridViewTextBoxCell();
                col.CellTemplate = cell;
                col.HeaderCell.ContextMenuStrip = cmColumnEdit;

                dgvPriceTable.Columns.Add(col);
            }

            // The top-left corner cell carries the HeightWidthText caption and the select-all
            // glyph is hidden, so the corner works only as a label for the row and column headers.
            dgvPriceTable.TopLeftHeaderCell.Value = HeightWidthText;
            dgvPriceTable.SelectAllSignVisible = false;

            foreach (var rowData in model.CommercialPart.PriceTable.Rows)
            {
                DataGridViewRow row = new DataGridViewRow();
                // Each model value is shown as text padded to the currency's digits. For example,
                // 12.5 with a two-digit currency becomes "12.50".
                foreach (double val in rowData.Cells)
                {
                    DataGridViewCell cell = new DataGridViewTextBoxCell();
                    cell.Value = FormatPriceByCurrencyPrecision(val);
                    row.Cells.Add(cell);
                }
                // The row label goes into the header, where ApplyPriceTableToModel reads it back,
                // and the row context menu is attached so the row can be edited.
                row.HeaderCell.Value = rowData.RowName.ToString();
                row.HeaderCell.ContextMenuStrip = cmRowEdit;
                dgvPriceTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Re-pads every grid value to the new currency's digit count and then switches the seven
        /// price text boxes to the matching standard "N" format, for example "N2" for two digits.
        /// </summary>
        private void FormatPricesWithCurrency(IHN_Currency currency)
        {
            int precision = currency.DigitsAfterDot;
            foreach (DataGridViewRow row in dgvPriceTable.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.Value == null)
                    {
                        // An empty cell is first given 0 so it is formatted like the others: with
                        // two digits, 0 gives "0" and then "0.00".
                        cell.Value = 0;
                    }
                    cell.Value = FormatPriceByCurrencyPrecision(cell.Value.ToString(), precision);
                }
            }

            string numberFormat = "N" + precision;

            dtbComprehensivePrice.DecimalFormat = numberFormat;
            dtbAdditionalPricePerPiece.DecimalFormat = numberFormat;
            dtbAdditionalPricePerSquare.DecimalFormat = numberFormat;
            dtbAdditionalPricePerWeight.DecimalFormat = numberFormat;
            dtbAdditionalPricePerM.DecimalFormat = numberFormat;
            dtbPriceMeterSquare.DecimalFormat = numberFormat;
            dtbMinSurfaceToBeInvoiced.DecimalFormat = numberFormat;
        }

        /// <summary>
        /// With no currency chosen, the value is written as-is with "." as the separator and no
        /// padding, so 12.5 stays "12.5".
        /// </summary>
        private string FormatPriceByCurrencyPrecision(double input)
        {
            if (_dataModel.CommercialPart.Currency == null)
            {
                NumberFormatInfo numberFormat = new NumberFormatInfo();
                numberFormat.NumberDecimalSeparator = ".";

                return input.ToString(numberFormat);
            }
            return FormatPriceByCurrencyPrecision(input, _dataModel.CommercialPart.Currency.DigitsAfterDot);
        }

        /// <summary>
        /// With no currency the text is returned untouched, without being parsed, so whatever the
        /// user typed stays in the cell.
        /// </summary>
        private string FormatPriceByCurrencyPrecision(string input, IHN_Currency currency)
        {
            if (currency == null)
            {
                return input;
            }
            return FormatPriceByCurrencyPrecision(input, currency.DigitsAfterDot);
        }

        /// <summary>
        /// Parses with "." as the decimal separator. Text that fails to parse becomes 0, so "abc"
        /// with two digits ends up as "0.00".
        /// </summary>
        private string FormatPriceByCurrencyPrecision(string input, int decimalNumber)
        {
            double value = 0;
            NumberFormatInfo numberFormat = new NumberFormatInfo();
            numberFormat.NumberDecimalSeparator = ".";
            double.TryParse(input, System.Globalization.NumberStyles.Float, numberFormat, out value);
            return FormatPriceByCurrencyPrecision(value, decimalNumber);
        }

        /// <summary>
        /// Only adds trailing zeros and never rounds or cuts digits. With decimalNumber 2, 12
        /// becomes "12.00", 12.5 becomes "12.50", and 12.345 stays "12.345".
        /// </summary>
        private string FormatPriceByCurrencyPrecision(double input, int decimalNumber)
        {
            NumberFormatInfo numberFormat = new NumberFormatInfo();
            numberFormat.NumberDecimalSeparator = ".";
            string number = input.ToString(numberFormat);
            int pointIndex = number.IndexOf('.');
            int zeroNumber = 0;
            if (pointIndex == -1)
            {
                // No separator in the text means there are no fractional digits, so the full count
                // of zeros follows a newly added ".".
                zeroNumber = decimalNumber;
                number += ".";
            }
            else
            {
                // Moving past the "." turns the index into the position of the first fractional
                // digit, so Length minus it counts those digits. For "12.5", the "." is at 2, the
                // index becomes 3, and 4 - 3 = 1, so one zero is added for two-digit precision.
                pointIndex++;
                int charNumberAfterDot = number.Length - pointIndex;
                if (charNumberAfterDot < decimalNumber)
                {
                    zeroNumber = decimalNumber - charNumberAfterDot;
                }
            }
            string zeros = "";
            for (int i = 0; i < zeroNumber; i++)
            {
                zeros += "0";
            }
            number += zeros;
            return number;
        }

        /// <summary>
        /// Rounds the model's values to the currency's digit count and then rebuilds the grid from
        /// the model, so the grid shows exactly what was stored. It reads the currency's digit
        /// count directly, so a currency must be set.
        /// </summary>
        public void RebindPriceTable()
        {
            _dataModel.CommercialPart.PriceTable.RoundValuesTo((byte) _dataModel.CommercialPart.Currency.DigitsAfterDot);
            ModelToPriceTable(_dataModel);
        }

        /// <summary>
        /// Records the cell under the mouse for the column menu handlers. A column-header click
        /// gives row -1 and a real column index, while a row-header click gives column -1.
        /// </summary>
        private void dgvPriceTable_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            activeColumnIndex = e.ColumnIndex;
            activeRowIndex = e.RowIndex;
        }

        private void cbCurrency_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set while the dialog fills controls from code, so loading a record does not
            // overwrite the model's currency or reformat the grid.
            if (_blockEvent)
            {
                return;
            }
            HN_Currency currency = (HN_Currency)cbCurrency.SelectedItem;
            _dataModel.CommercialPart.Currency = currency;
            // The palette price table is given the same currency object before the grid and price
            // boxes are reformatted to its digit count.
            ptPalettePriceTable.SetCurrentCurrency(currency);
            FormatPricesWithCurrency(currency);
        }

        /// <summary>
        /// Re-pads the value after each edit with the model's currency. An empty cell is left
        /// empty, and with no currency the typed text is kept as-is.
        /// </summary>
        private void dgvPriceTable_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = dgvPriceTable.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell.Value == null)
            {
                return;
            }
            cell.Value = FormatPriceByCurrencyPrecision(cell.Value.ToString(), _dataModel.CommercialPart.Currency);
        }

        private void bUpdatePrices_Click(object sender, EventArgs e)
        {
            // ApplyPriceTableToModel must run before ApplyPrices so the presenter sees the table
            // as currently edited in the grid. The grid is rebuilt only when ApplyPrices reports
            // success, and the handle is passed through to it unchanged.
            _presenter.UpdatePrices();
            ApplyPriceTableToModel();
            var result = _presenter.ApplyPrices(this.Handle);
            if (result)
            {
                RebindPriceTable();
            }
        }

        /// <summary>
        /// CheckedChanged also fires when this button loses its check, so this handler runs when
        /// either price type is chosen and derives PriceTypeSurface from the current state rather
        /// than assuming piece pricing.
        /// </summary>
        private void rbPriceTypePiece_CheckedChanged(object sender, EventArgs e)
        {
            if (rbPriceTypePiece.Checked)
            {
                rbPricePerSquare.Text = _translate.TranslateMessage("GLASS_TAB",106, "__Price / piece");
            }
            
            _dataModel.CommercialPart.PriceTypeSurface = rbPriceTypePiece.Checked ? false : true;
            // Piece pricing forces the comprehensive price option on and locks it together with
            // the minimum invoiced surface. The surface handler unlocks them again.
            rbComprehensivePrice.Checked = true;
            rbComprehensivePrice.Enabled = false;
            dtbComprehensivePrice.Enabled = false;
            rbMinSurfaceToBeInvoiced.Enabled = false;
            dtbMinSurfaceToBeInvoiced.Enabled = false;

            UpdatePaleteAndPriceTableVisibility();

            // Surface-finish rule: with surface pricing, per-square calculation and an aluminium
            // sheet, the finish group is hidden and surface finish is forced on. For glass the
            // group is only hidden, and for every other case it is shown.
            if (_dataModel.CommercialPart.PriceTypeSurface && _dataModel.CommercialPart.PriceTypeCalculationPerSquare && _dataModel.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.FGAT_ALUMINIUMTYPE)
            {
                gbSurfaceFinishAndColor.Visible = false;
                _dataModel.TechnicalPart.UseSurfaceFinish = true;
            }
            else if(_dataModel.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.FGAT_GLASTTYPE)
            {
                gbSurfaceFinishAndColor.Visible = false;
            }
            else { gbSurfaceFinishAndColor.Visible = true; }
        }

        /// <summary>
        /// Unlocks the comprehensive price and minimum surface controls that piece pricing
        /// disabled, then applies the same surface-finish rule as the piece handler.
        /// </summary>
        private void rbPriceTypeSurface_CheckedChanged(object sender, EventArgs e)
        {
            if (rbPriceTypeSurface.Checked)
            {
                rbPricePerSquare.Text = _translate.TranslateMessage("GLASS_TAB",104, "__Price /m²");
            }

            rbComprehensivePrice.Enabled = true;
            dtbComprehensivePrice.Enabled = true;
            rbMinSurfaceToBeInvoiced.Enabled = true;
            dtbMinSurfaceToBeInvoiced.Enabled = true;

            _dataModel.CommercialPart.PriceTypeSurface = rbPriceTypeSurface.Checked;

            UpdatePaleteAndPriceTableVisibility();
            if (_dataModel.CommercialPart.PriceTypeSurface && _dataModel.CommercialPart.PriceTypeCalculationPerSquare && _dataModel.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.FGAT_ALUMINIUMTYPE)
            {
                gbSurfaceFinishAndColor.Visible = false;
                _dataModel.TechnicalPart.UseSurfaceFinish = true;
            }
            else if (_dataModel.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.FGAT_GLASTTYPE)
            {
                gbSurfaceFinishAndColor.Visible = false;
            }
            else { gbSurfaceFinishAndColor.Visible = true; }
        }

        /// <summary>
        /// Switches the dialog to the panel type. The surface finish group is moved into the right
        /// technical panel, because Controls.Add takes a control away from its previous parent.
        /// </summary>
        private void SwitchToPanelType(bool setDefaultValues)
        {
            _dataModel.FixedGlazingArticleType = FIXED_GLAZING_ARTICLE_TYPE.FGAT_PANELTYPE;
            _dataModel.TechnicalPart.UseSurfaceFinish = rbFromTable.Checked;

            pRightTechnicalData.Controls.Add(gbSurfaceFinishAndColor);
            DisplayCalculationVaraibleIrregularGlassAndSurchargesByType(_dataModel.FixedGlazingArticleType);
            DisplayPaintedFacesPicker(false);

            gbColor.Visible = false;
            gbSurfaceFinishAndColor.Visible = true;
            lEdgeDeflection.Text = _translate.TranslateMessage("GLASS_TAB",437,"__Panel edge deflection:");
            // When defaults are requested, the surcharge levels are cleared and fixed cost codes
            // for this type are written, each with Edit set to "0". Cost entries that may be null
            // are only written when present.
            if (setDefaultValues)
            {
                slSurfaceSurcharge.ClearLevels();
                slWHSurcharges.ClearLevels();
                _dataModel.CommercialPart.CostPrice.Text = "P20";
                _dataModel.CommercialPart.CostPrice.Edit = "0";
                if (_dataModel.CommercialPart.CostSurchargeIrregShapedGlass != null)
                {
                    _dataModel.CommercialPart.CostSurchargeIrregShapedGlass.Text = "000";
                    _dataModel.CommercialPart.CostSurchargeIrregShapedGlass.Edit = "0";
                }

                _dataModel.CommercialPart.CostSurface.Text = "P62";
                _dataModel.CommercialPart.CostSurface.Edit = "0";
                _dataModel.CommercialPart.CostPerimeter.Text = "P61";
                _dataModel.CommercialPart.CostPerimeter.Edit = "0";
                _dataModel.CommercialPart.CostWeight.Text = "P63";
                _dataModel.CommercialPart.CostWeight.Edit = "0";
                if (_dataModel.CommercialPart.CostSurchargeOnSurface != null)
                {
                    _dataModel.CommercialPart.CostSurchargeOnSurface.Text = "000";
                    _dataModel.CommercialPart.CostSurchargeOnSurface.Edit = "0";
                }

                if (_dataModel.CommercialPart.CostSurchargeHeightWidthRatio != null)
                {
                    _dataModel.CommercialPart.CostSurchargeHeightWidthRatio.Text = "000";
                    _dataModel.CommercialPart.CostSurchargeHeightWidthRatio.Edit = "0";
                }

            }

            picturePanel.BackgroundImageLayout = ImageLayout.Center;
            picturePanel.BackgroundImage = global::HDialogs.Properties.Resources.Panel;
            // Weight and thickness are recalculated for the new type, and the colours of the first
            // and last components come from the surface finish or the technical colour, depending
            // on UseSurfaceFinish.
            _dataModel.Compositions.CalculateWeight();
            _dataModel.Compositions.CalculateThickness();
            if (_dataModel.TechnicalPart.UseSurfaceFinish)
            {
                UpdateFirstAndLastComponentsColorsFromSurfaceFinish(_dataModel.TechnicalPart.SurfaceFinish);
            }
            else
            {
                UpdateFirstAndLastComponentsColorsFromTechnicalColor();
            }
            UpdatePaleteAndPriceTableVisibility();
            UpdateGlassSummary();
        }

        /// <summary>
        /// Switches the dialog to the glass type. Unlike the panel types it takes UseColorId from
        /// rbFromTableForGlass, shows the colour group, and hides the surface finish group.
        /// </summary>
        private void SwitchToGlassType(bool setDefaultValues)
        {
            _dataModel.FixedGlazingArticleType = FIXED_GLAZING_ARTICLE_TYPE.FGAT_GLASTTYPE;
            _dataModel.TechnicalPart.UseColorId = rbFromTableForGlass.Checked;

            pRightTechnicalData.Controls.Add(gbSurfaceFinishAndColor);
            DisplayCalculationVaraibleIrregularGlassAndSurchargesByType(_dataModel.FixedGlazingArticleType);
            DisplayPaintedFacesPicker(false);
            gbColor.Visible = true;
            gbSurfaceFinishAndColor.Visible = false;
            lEdgeDeflection.Text = _translate.TranslateMessage("GLASS_TAB", 425,"__Glass edge deflection:");
            // The glass defaults write a cost code into all seven cost entries, the three
            // surcharge entries included, and leave the surcharge levels as they are.
            if (setDefaultValues)
            {
                _dataModel.CommercialPart.CostPrice.Text = "220";
                _dataModel.CommercialPart.CostPrice.Edit = "0";
                _dataModel.CommercialPart.CostSurchargeIrregShapedGlass.Text = "221";
                _dataModel.CommercialPart.CostSurchargeIrregShapedGlass.Edit = "0";
                _dataModel.CommercialPart.CostSurface.Text = "262";
                _dataModel.CommercialPart.CostSurface.Edit = "0";
                _dataModel.CommercialPart.CostPerimeter.Text = "261";
                _dataModel.CommercialPart.CostPerimeter.Edit = "0";
                _dataModel.CommercialPart.CostWeight.Text = "263";
                _dataModel.CommercialPart.CostWeight.Edit = "0";
                _dataModel.CommercialPart.CostSurchargeOnSurface.Text = "222";
                _dataModel.CommercialPart.CostSurchargeOnSurface.Edit = "0";
                _dataModel.CommercialPart.CostSurchargeHeightWidthRatio.Text = "223";
                _dataModel.CommercialPart.CostSurchargeHeightWidthRatio.Edit = "0";
            }
            picturePanel.BackgroundImageLayout = ImageLayout.Center;
            picturePanel.BackgroundImage = global::HDialogs.Properties.Resources.GlassTab_32;

            _dataModel.Compositions.CalculateWeight();
            _dataModel.Compositions.CalculateThickness();
            // Glass always takes the outer component colours from the technical colour, whatever
            // the surface finish settings are.
            UpdateFirstAndLastComponentsColorsFromTechnicalColor();

            UpdatePaleteAndPriceTableVisibility();
            UpdateGlassSummary();
        }

        /// <summary>
        /// Switches the dialog to the door panel type. This follows the panel switch with its own
        /// cost codes and image.
        /// </summary>
        private void SwitchToDoorPanelType(bool setDefaultValues)
        {
            _dataModel.FixedGlazingArticleType = FIXED_GLAZING_ARTICLE_TYPE.FGAT_DOORPANELTYPE;
            _dataModel.TechnicalPart.UseSurfaceFinish = rbFromTable.Checked;
            pRightTechnicalData.Controls.Add(gbSurfaceFinishAndColor);
            DisplayCalculationVaraibleIrregularGlassAndSurchargesByType(_dataModel.FixedGlazingArticleType);
            DisplayPaintedFacesPicker(false);
            gbColor.Visible = false;
            gbSurfaceFinishAndColor.Visible = true;
            lEdgeDeflection.Text = _translate.TranslateMessage("GLASS_TAB", 437,"__Panel edge deflection:");

            if (setDefaultValues)
            {
                slSurfaceSurcharge.ClearLevels();
                slWHSurcharges.ClearLevels();
                _dataModel.CommercialPart.CostPrice.Text = "Q20";
                _dataModel.CommercialPart.CostPrice.Edit = "0";
                if (_dataModel.CommercialPart.CostSurchargeIrregShapedGlass != null)
                {
                    _dataModel.CommercialPart.CostSurchargeIrregShapedGlass.Text = "000";
                    _dataModel.CommercialPart.CostSurchargeIrregShapedGlass.Edit = "0";
                }

                _dataModel.CommercialPart.CostSurface.Text = "Q62";
                _dataModel.CommercialPart.CostSurface.Edit = "0";
                _dataModel.CommercialPart.CostPerimeter.Text = "Q61";
                _dataModel.CommercialPart.CostPerimeter.Edit = "0";
                _dataModel.CommercialPart.CostWeight.Text = "Q63";
                _dataModel.CommercialPart.CostWeight.Edit = "0";
                if (_dataModel.CommercialPart.CostSurchargeOnSurface != null)
                {
                    _dataModel.CommercialPart.CostSurchargeOnSurface.Text = "000";
                    _dataModel.CommercialPart.CostSurchargeOnSurface.Edit = "0";
                }

                if (_dataModel.CommercialPart.CostSurchargeHeightWidthRatio != null)
                {
                    _dataModel.CommercialPart.CostSurchargeHeightWidthRatio.Text = "000";
                    _dataModel.CommercialPart.CostSurchargeHeightWidthRatio.Edit = "0";
                }
            }

            picturePanel.BackgroundImageLayout = ImageLayout.Center;
            picturePanel.BackgroundImage = global::HDialogs.Properties.Resources.DoorPanel;

            _dataModel.Compositions.CalculateWeight();
            _dataModel.Compositions.CalculateThickness();
            if (_dataModel.TechnicalPart.UseSurfaceFinish)
            {
                UpdateFirstAndLastComponentsColorsFromSurfaceFinish(_dataModel.TechnicalPart.SurfaceFinish);
            }
            else
            {
                UpdateFirstAndLastComponentsColorsFromTechnicalColor();
            }

            // Only the first switch on a new record presets piece pricing and per-square
            // calculation, and IsNew is cleared so later switches keep what the user chose.
            // Checking the radio buttons from code also runs their CheckedChanged handlers.
            if (_initialData.IsNew)
            {
                rbPriceTypePiece.Checked = true;
                rbPricePerSquare.Checked = true;
                _initialData.IsNew = false;
            }
            UpdatePaleteAndPriceTableVisibility();
            UpdateGlassSummary();
        }

        /// <summary>
        /// Switches the dialog to the aluminium sheet type. The surface finish group goes into
        /// tableLayoutPanel15 instead of the right panel, and the painted faces picker is shown.
        /// </summary>
        private void SwitchToAluminiumSheetType(bool setDefaultValues)
        {
            _dataModel.FixedGlazingArticleType = FIXED_GLAZING_ARTICLE_TYPE.FGAT_ALUMINIUMTYPE;
            _dataModel.TechnicalPart.UseSurfaceFinish = rbFromTable.Checked;

            tableLayoutPanel15.Controls.Add(gbSurfaceFinishAndColor);

            DisplayCalculationVaraibleIrregularGlassAndSurchargesByType(_dataModel.FixedGlazingArticleType);
            DisplayPaintedFacesPicker(true);

            gbColor.Visible = false;
            // With surface pricing and per-square calculation, the surface finish group is hidden
            // and surface finish is forced on before the colours are chosen further down, so the
            // outer components then take the surface finish colours.
            if (_dataModel.CommercialPart.PriceTypeSurface && _dataModel.CommercialPart.PriceTypeCalculationPerSquare)
            {
                gbSurfaceFinishAndColor.Visible = false;
                _dataModel.TechnicalPart.UseSurfaceFinish = true;
            }
           else if (_dataModel.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.FGAT_GLASTTYPE)
            {
                gbSurfaceFinishAndColor.Visible = false;
            }
            else
            {
                gbSurfaceFinishAndColor.Visible = true;
            }
            lEdgeDeflection.Text = _translate.TranslateMessage("GLASS_TAB",437,"__Panel edge deflection:");
            if (setDefaultValues)
            {
                slSurfaceSurcharge.ClearLevels();
                slWHSurcharges.ClearLevels();
                _dataModel.CommercialPart.CostPrice.Text = "S20";
                _dataModel.CommercialPart.CostPrice.Edit = "0";
                if (_dataModel.CommercialPart.CostSurchargeIrregShapedGlass != null)
                {
                    _dataModel.CommercialPart.CostSurchargeIrregShapedGlass.Text = "000";
                    _dataModel.CommercialPart.CostSurchargeIrregShapedGlass.Edit = "0";
                }

                _dataModel.CommercialPart.CostSurface.Text = "S62";
                _dataModel.CommercialPart.CostSurface.Edit = "0";
                _dataModel.CommercialPart.CostPerimeter.Text = "S61";
                _dataModel.CommercialPart.CostPerimeter.Edit = "0";
                _dataModel.CommercialPart.CostWeight.Text = "S63";
                _dataModel.CommercialPart.CostWeight.Edit = "0";
                if (_dataModel.CommercialPart.CostSurchargeOnSurface != null)
                {
                    _dataModel.CommercialPart.CostSurchargeOnSurface.Text = "000";
                    _dataModel.CommercialPart.CostSurchargeOnSurface.Edit = "0";
                }

                if (_dataModel.CommercialPart.CostSurchargeHeightWidthRatio != null)
                {
                    _dataModel.CommercialPart.CostSurchargeHeightWidthRatio.Text = "000";
                    _dataModel.CommercialPart.CostSurchargeHeightWidthRatio.Edit = "0";
                }
            }

            picturePanel.BackgroundImageLayout = ImageLayout.Center;
            picturePanel.BackgroundImage = global::HDialogs.Properties.Resources.AluminiumSheet;

            _dataModel.Compositions.CalculateWeight();
            _dataModel.Compositions.CalculateThickness();
            if (_dataModel.TechnicalPart.UseSurfaceFinish)
            {
                UpdateFirstAndLastComponentsColorsFromSurfaceFinish(_dataModel.TechnicalPart.SurfaceFinish);
            }
            else
            {
                UpdateFirstAndLastComponentsColorsFromTechnicalColor();
            }
            UpdatePaleteAndPriceTableVisibility();
            UpdateGlassSummary();
        }

        /// <summary>
        /// The surcharge labels and controls, the irregular glass group and the surcharge group are
        /// shown only for glass. gbGlass follows the same flag except for aluminium, where it is
        /// hidden outright, so it too appears only for glass.
        /// </summary>
        private void DisplayCalculationVaraibleIrregularGlassAndSurchargesByType(FIXED_GLAZING_ARTICLE_TYPE fixedGlazingArticleType)
        {
            bool visible = false;
            if(fixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.FGAT_GLASTTYPE)
            {
                visible = true;
            }

            lSurchIrregShapedGlass.Visible = visible;
            ctSurchShapedGlass.Visible = visible;

            lSurchOnSurface.Visible = visible;
            ctSurchSurface.Visible = visible;

            lSurchHWRatio.Visible = visible;
            ctSurchHWRatio.Visible = visible;

            gbIrregularShapedGlass.Visible = visible;
            gbSurcharges.Visible = visible;

            if (fixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.FGAT_ALUMINIUMTYPE)
            {
                gbGlass.Visible = false;
            }
            else
            {
                gbGlass.Visible = visible;
            }

            // The statics group stays visible when at least one deflection value, absolute or
            // relative, is set.
            if (_dataModel.GeneralPart.DeflectionAbsolute == null && _dataModel.GeneralPart.DeflectionRelative == null)
            {
                gbStatics.Visible = false;
            }
            else
            {
                gbStatics.Visible = true;
            }
        }

        /// <summary>
        /// The control setup before the _blockEvent check runs on every call, including unchecking
        /// and loading from code. The panel type's surcharge sliders and editors are disabled, and
        /// the psi group is enabled only when automatic psi is configured.
        /// </summary>
        private void rbPanel_CheckedChanged(object sender, EventArgs e)
        {
            if (rbPanel.Checked)
            {
                lAmountOfPanes.Text = AmountOfPanel;
            }
            ntbAmount.ReadOnly = false;

            slSurfaceSurcharge.Enabled = false;
            slWHSurcharges.Enabled = false;
            ctSurchSurface.AllowEditValue = false;
            ctSurchHWRatio.AllowEditValue = false;

            var psiConfigurationEnabled = _initialData.UValueConfig_UseAutomaticPsi;
            var enablePsiEditing = psiConfigurationEnabled && rbPanel.Checked;
            gbPanel.Visible = true;
            gbPanel.Enabled = enablePsiEditing;

            if (_blockEvent)
            {
                return;
            }
            // Only a user check reaches this point. It tells the presenter first, then switches
            // the dialog with default values, redraws the three views, and resets the solar factor
            // values.
            if (rbPanel.Checked)
            {
                _presenter.SwitchTypeTo((byte)HCalculationType.Panel);
                SwitchToPanelType(true);
                gvGeneralView.RefreshScene();
                gvPanelsVerticalViewer.RefreshScene();
                gvPanelsViewer.RefreshScene();

                dlgSolarFactorUw.ResetValues();
            }
        }

        /// <summary>
        /// Setup here mirrors the panel handler, except that the glass surcharge controls follow
        /// the GlazingSurchargesEnabled setting and the psi switch applies to gbGlass, whose
        /// visibility is set elsewhere.
        /// </summary>
        private void rbGlass_CheckedChanged(object sender, EventArgs e)
        {
            if (rbGlass.Checked)
            {
                lAmountOfPanes.Text = AmountOfGlass;
            }
            ntbAmount.ReadOnly = false;

            var glazingSurchargesEnable = _initialData.PropertiesFromIni.GlazingSurchargesEnabled;
            slSurfaceSurcharge.Enabled = glazingSurchargesEnable;
            slWHSurcharges.Enabled = glazingSurchargesEnable;
            ctSurchSurface.AllowEditValue = glazingSurchargesEnable;
            ctSurchHWRatio.AllowEditValue = glazingSurchargesEnable;

            var psiConfigurationEnabled = _initialData.UValueConfig_UseAutomaticPsi;
            var enablePsiEditing = psiConfigurationEnabled && rbGlass.Checked;
            gbGlass.Enabled = enablePsiEditing;

            if (_blockEvent)
            {
                return;
            }
            // Only a user check switches the type: the presenter is told first, then the dialog is
            // reset with default glass values, the views are redrawn, and the solar factor values
            // are reset.
            if (rbGlass.Checked)
            {
                _presenter.SwitchTypeTo((byte)HCalculationType.Glass);
                SwitchToGlassType(true);
                gvGeneralView.RefreshScene();
                gvPanelsVerticalViewer.RefreshScene();
                gvPanelsViewer.RefreshScene();

                dlgSolarFactorUw.ResetValues();
            }
        }
    }
}
