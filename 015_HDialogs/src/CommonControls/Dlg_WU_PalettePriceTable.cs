/*
 * A user control that shows and edits a grid of prices per palette (rows) and package unit
 * (columns), backed by the "priceTable" DataTable of the model passed to BindData. BindData builds
 * one grid text column for each price-table column after the first, binds the grid through
 * bindingSourcePriceTable and fills the palette combo's lookup table from GetPaletteList. A
 * right-click records the hit cell and moves the binding position to it; the context menu handlers
 * then add, copy or delete rows and add, rename or delete unit columns, changing the DataTable and
 * the grid columns together. Validation requires numbers in unit cells and, once Load has run,
 * distinct palette values; validated unit edits and currency changes call UpdateCurrency on the
 * model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using HDialogsDataModels;
using System.Windows.Forms;
using Presentation.Winforms.Translation;

namespace HDialogs.CommonControls
{
  public partial class Dlg_WU_PalettePriceTable : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Fallback text for the duplicate-palette message; Translate replaces it when translation
    /// succeeds.
    /// </summary>
    private string _paletteIDExistsErr = "__There is already another item with this ID";

    public Dlg_WU_PalettePriceTable()
    {
      // Set before InitializeComponent so the context menu allows unit-column actions unless a
      // host turns this off.
      UserCanCreateOrRemoveColumn = true;
      InitializeComponent();
      try
      {
        // Any translation failure is swallowed, so the control still builds with the designer
        // texts and the fallback message.
        Translate();
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Whether the user can add or remove unit columns in the table
    /// </summary>
    [DefaultValue(true)]
    public bool UserCanCreateOrRemoveColumn { get; set; }

    /// <summary>
    /// Null until BindData runs; SetCurrentCurrency returns early while it is null, and the menu
    /// and validation handlers dereference it without checking.
    /// </summary>
    private HDialogsDataModels.IHN_PalettePriceModel _palettePriceModel;
    /// <summary>
    /// Translated palette header; the validation handlers exclude a column whose Name equals it,
    /// alongside the fixed names.
    /// </summary>
    private string sPaletteHeaderTxt;
    /// <summary>
    /// Set by the first Load; until then the duplicate-palette check in CellValidating is skipped.
    /// </summary>
    private bool _dataBindingCompleted;
    private void Translate()
    {
      Translation amadeusTranslation = Translation.amadeusTranslationInterface;
      // Translates the designer header of the palette column and keeps the result for the
      // validation handlers.
      sPaletteHeaderTxt = amadeusTranslation.TranslateMessage("ARTICLE",60, this.palette.HeaderText);
      palette.HeaderText = sPaletteHeaderTxt;
      _paletteIDExistsErr = amadeusTranslation.TranslateMessage("ARTICLE", 231, _paletteIDExistsErr);
    }

    /// <summary>
    /// Builds a non-sortable, 80-pixel text column whose name, header and bound property are all
    /// the price-table column name, so later lookups by Name or HeaderText find the data column of
    /// the same name.
    /// </summary>
    private DataGridViewColumn CreateColumn(string sColumnName)
    {
      DataGridViewColumn dataGridViewColumn = new DataGridViewTextBoxColumn();
      dataGridViewColumn.DataPropertyName = sColumnName;
      dataGridViewColumn.DefaultCellStyle = CreatePriceTableCellStyle();
      dataGridViewColumn.HeaderText = sColumnName;
      dataGridViewColumn.Name = sColumnName;
      dataGridViewColumn.Resizable = DataGridViewTriState.True;
      dataGridViewColumn.Width = 80;
      dataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

      return dataGridViewColumn;
    }

    IHN_Currency _currentCurrency = null;
    public void SetCurrentCurrency(IHN_Currency currentCurrency)
    {
      // Calls made before BindData or with a null currency change nothing, not even the group box
      // title.
      if (_palettePriceModel == null) return;
      if (currentCurrency == null) return;

      _currentCurrency = currentCurrency;
      _palettePriceModel.UpdateCurrency(_currentCurrency);
      H_Translate trans = new H_Translate("ARTICLE");
      // The @(1) placeholder takes the currency symbol, so the title reads for example "Price in
      // $/piece".
      GBX_Prices.Text = trans.TranslateMessageWithValues("ARTICLE", 78, "Price in @(1)/piece", new string[] { _currentCurrency.InternationalSymbol });
    }



    /// <summary>
    /// Compares by column Name, which CreateColumn sets to the data column name; no match leaves
    /// the grid as it is.
    /// </summary>
    public void HideUnitColumnByName(string columnNameToHide)
    {
      foreach (DataGridViewColumn column in DGV_PalettePricesList.Columns)
      {
        if (column.Name == columnNameToHide)
        {
          column.Visible = false;
        }
      }
    }
    /// <summary>
    /// Shows every column, the palette column included, which undoes any earlier
    /// HideUnitColumnByName call.
    /// </summary>
    public void ShowAllUnitColumns()
    {
      foreach (DataGridViewColumn column in DGV_PalettePricesList.Columns)
      {
        column.Visible = true;
      }
    }

    /// <summary>
    /// Wires the grid to the model; the model must expose a "priceTable" table in PriceTableData.
    /// </summary>
    public void BindData(IHN_PalettePriceModel palettePriceModel, IHN_Currency currentCurrency)
    {
      _palettePriceModel = palettePriceModel;
      _currentCurrency = currentCurrency;

      //Remove the default column named "1"
      DGV_PalettePricesList.Columns.RemoveAt(1);

      // The loop starts at 1, so the table's first column gets no text column; the designer
      // palette combo column binds to "paletteID".
      DataTable priceDataTable = palettePriceModel.PriceTableData.Tables["priceTable"];
      // Every later column, whatever its name, becomes a grid column in table order.
      for (int i = 1; i < priceDataTable.Columns.Count; i++)
      {
        DataColumn dataColumn = priceDataTable.Columns[i];
        DataGridViewColumn newColumn = CreateColumn(dataColumn.ColumnName);
        DGV_PalettePricesList.Columns.Add(newColumn);
      }

      //First redisplay the changes to the unit...
      bindingSourcePriceTable.DataSource = palettePriceModel.PriceTableData;
      bindingSourcePriceTable.DataMember = "priceTable";
      // Binding happens after the columns exist, so the grid fills the columns already created
      // whose DataPropertyName matches a table column.
      DGV_PalettePricesList.DataSource = bindingSourcePriceTable;
      //second the combo...
      foreach (KeyValuePair<string, string> pair in palettePriceModel.GetPaletteList())
      {
        // Each pair becomes a combo lookup row: the key is the stored value ("number") and the
        // value is the shown text ("text"); repeated calls append more rows.
        DataRow dataRow = this.dataSet1.Tables["pricePaletteCBOTable"].NewRow();
        dataRow["number"] = pair.Key;
        dataRow["text"] = pair.Value;
        this.dataSet1.Tables["pricePaletteCBOTable"].Rows.Add(dataRow);
      }

      _palettePriceModel.UpdateCurrency(_currentCurrency);

    }

    //PRICE TABLE Methods
    private int RMouseSelCol { get; set; }
    /// <summary>
    /// Hold the last right-clicked column and row; -1 means the click was outside a cell, such as
    /// on a header or empty space. The unit Edit and Delete handlers use the column index.
    /// </summary>
    private int RMouseSelRow { get; set; }
    private void DGV_PalettePricesList_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        // HitTest gives -1 for the row on headers and below the last row, and -1 for the column
        // outside any column.
        DataGridView.HitTestInfo hit = DGV_PalettePricesList.HitTest(e.X, e.Y);
        RMouseSelCol = hit.ColumnIndex;
        RMouseSelRow = hit.RowIndex;

        //ItemTable Row sync.
        if (RMouseSelRow >= 0 && bindingSourcePriceTable.Current != null)
        {
          // Moves Current to the clicked row so the Repeat and Delete palette handlers act on that
          // row and not on the previous selection.
          bindingSourcePriceTable.Position = RMouseSelRow;
        }

        //Deactivate actions
        if (RMouseSelCol < 0 || RMouseSelRow < 0)
        {
          // Outside a cell only appending is offered, since no row or column is targeted.
          toolStripPricePaletteAppend.Visible = true;
          toolStripPricePaletteRepeat.Visible = false;
          toolStripPricePaletteDelete.Visible = false;

          toolStripPricePackageUnitAppend.Visible = UserCanCreateOrRemoveColumn;
          toolStripPricePackageUnitEdit.Visible = false;
          toolStripPricePackageUnitDelete.Visible = false;
        }
        else if (RMouseSelCol >= 0 && DGV_PalettePricesList.Columns[RMouseSelCol].Name == "palette")
        {
          // On the palette column the row actions apply; the row test is always true here, because
          // negative rows took the first branch.
          toolStripPricePaletteAppend.Visible = true;
          toolStripPricePaletteRepeat.Visible = RMouseSelRow >= 0;
          toolStripPricePaletteDelete.Visible = RMouseSelRow >= 0;

          toolStripPricePackageUnitAppend.Visible = UserCanCreateOrRemoveColumn;
          toolStripPricePackageUnitEdit.Visible = false;
          toolStripPricePackageUnitDelete.Visible = false;
        }
        else
        {
          //Activate 
          toolStripPricePaletteAppend.Visible = false;
          toolStripPricePaletteRepeat.Visible = false;
          toolStripPricePaletteDelete.Visible = false;

          toolStripPricePackageUnitAppend.Visible = UserCanCreateOrRemoveColumn;
          toolStripPricePackageUnitEdit.Visible = UserCanCreateOrRemoveColumn;
          // Deleting is offered only while more than two grid columns exist, so the palette column
          // keeps at least one unit column beside it.
          toolStripPricePackageUnitDelete.Visible = DGV_PalettePricesList.Columns.Count > 2 && UserCanCreateOrRemoveColumn;

        }

        // The menu opens at the click point, in grid coordinates.
        contextMenuStripPriceTable.Show(DGV_PalettePricesList, new System.Drawing.Point(e.X, e.Y));
      }
    }

    private DataRow CreatePriceDataRow()
    {
      // The new row takes the table's column defaults, for example "0.000000" for columns added
      // through PriceTableAddUnitColumn.
      DataRow dataRow = this._palettePriceModel.PriceTableData.Tables["priceTable"].NewRow();
      return dataRow;
    }

    private DataRow CreatePriceDataRow(DataRow dr)
    {
      DataRow newRow = this._palettePriceModel.PriceTableData.Tables["priceTable"].NewRow();

      // Copies values by position, so the source row must come from the same table layout.
      for (int iColumnIndex = 0; iColumnIndex < this._palettePriceModel.PriceTableData.Tables["priceTable"].Columns.Count; iColumnIndex++)
      {
        newRow[iColumnIndex] = dr[iColumnIndex];
      }
      return newRow;
    }

    private void PriceTableInsertPalette(int iPosition)
    {
      // A position at or past the end of the rows appends; the Append handler passes the binding
      // count for that reason.
      this._palettePriceModel.PriceTableData.Tables["priceTable"].Rows.InsertAt(CreatePriceDataRow(), iPosition);
    }
    private void PriceTableRepeatPalette(DataRow dr)
    {
      if (dr != null)
      {
        int index = this._palettePriceModel.PriceTableData.Tables["priceTable"].Rows.IndexOf(dr);
        if (index >= 0)
        {
          // The copy is inserted at the source's index, above the original, so the two rows hold
          // the same values, palette included.
          this._palettePriceModel.PriceTableData.Tables["priceTable"].Rows.InsertAt(CreatePriceDataRow(dr), index);
        }
      }
    }
    private string EnterPackageUnit(string sDefaultPackageUnit)
    {
      // Returns null on cancel and the trimmed text on OK, which may be empty.
      string sText = null;

      Dlg_WF_InputText dlg = new Dlg_WF_InputText();
      dlg.Result = sDefaultPackageUnit;
      DialogResult ret = dlg.ShowDialog();
      if (ret == DialogResult.OK)
      {
        sText = dlg.Result.Trim();
      }
      return sText;
    }

    private bool PackageUnitExistsInPriceTable(string sPackageUnit)
    {
      // Compares the trimmed name, case-sensitively, against every header text, the translated
      // palette header included.
      sPackageUnit = sPackageUnit.Trim();
      for (int iColIndex = 0; iColIndex < this.DGV_PalettePricesList.Columns.Count; iColIndex++)
      {
        if (DGV_PalettePricesList.Columns[iColIndex].HeaderText == sPackageUnit)
        {
          return true;
        }
      }
      return false;
    }

    private DataGridViewCellStyle CreatePriceTableCellStyle()
    {
      DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
      // Cells holding DBNull show "0.000000".
      dataGridViewCellStyle.NullValue = "0.000000";
      return dataGridViewCellStyle;
    }

    private DataGridViewColumn CreatePriceTableColumn(string sColumnName)
    {
      DataGridViewColumn dataGridViewColumn = new DataGridViewTextBoxColumn();
      dataGridViewColumn.DataPropertyName = sColumnName;
      dataGridViewColumn.DefaultCellStyle = CreatePriceTableCellStyle();
      dataGridViewColumn.HeaderText = sColumnName;
      dataGridViewColumn.Name = sColumnName;
      dataGridViewColumn.Resizable = DataGridViewTriState.True;
      dataGridViewColumn.Width = 80;
      dataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

      return dataGridViewColumn;
    }
    private void PriceTableAddUnitColumn(string s)
    {
      if (!this._palettePriceModel.PriceTableData.Tables["priceTable"].Columns.Contains(s))
      {
        DataColumn dc = new DataColumn(s);
        // New rows get this string value in the new column.
        dc.DefaultValue = "0.000000";
        this._palettePriceModel.PriceTableData.Tables["priceTable"].Columns.Add(dc);
      }
    }

    private void toolStripPricePaletteAppend_Click(object sender, EventArgs e)
    {
      // Adds an empty palette row at the end of the table.
      PriceTableInsertPalette(this.bindingSourcePriceTable.Count);
    }

    private void toolStripPricePaletteRepeat_Click(object sender, EventArgs e)
    {
      // Current is the row synced by the right-click; with no rows it is null and nothing happens.
      System.Data.DataRow dr = bindingSourcePriceTable.Current != null ? ((DataRowView)bindingSourcePriceTable.Current).Row : null;
      PriceTableRepeatPalette(dr);
    }

    private void PriceTableDeletePalette(DataRow dr)
    {
      if (dr != null)
      {
        this._palettePriceModel.PriceTableData.Tables["priceTable"].Rows.Remove(dr);
      }
    }

    private void toolStripPricePaletteDelete_Click(object sender, EventArgs e)
    {
      System.Data.DataRow dr = bindingSourcePriceTable.Current != null ? ((DataRowView)bindingSourcePriceTable.Current).Row : null;
      PriceTableDeletePalette(dr);
    }

    private void toolStripPricePackageUnitAppend_Click(object sender, EventArgs e)
    {
      string sPackageUnit = EnterPackageUnit("");
      // Empty input, a cancel or a name already used as a header adds nothing; otherwise the grid
      // column is added first, then the matching data column.
      if (sPackageUnit != null && sPackageUnit != "" && !PackageUnitExistsInPriceTable(sPackageUnit))
      {
        this.DGV_PalettePricesList.Columns.Add(CreatePriceTableColumn(sPackageUnit));
        PriceTableAddUnitColumn(sPackageUnit);
      }
    }
    /// <summary>
    /// PackageUnit-Column is neither palette, paletteID nor artID
    /// </summary>
    /// <param name="PriceTableColumn"></param>
    /// <returns></returns>
    private bool IsPackageUnitColumn(System.Data.DataColumn PriceTableColumn)
    {
      return (PriceTableColumn.ColumnName != "palette" && PriceTableColumn.ColumnName != "paletteID" && PriceTableColumn.ColumnName != "artID");
    }

    private System.Data.DataColumn GetPriceTableColumn(string sPackageUnit)
    {
      // The string indexer yields null for a missing name; palette, paletteID and artID are also
      // refused, so only unit columns get renamed.
      System.Data.DataColumn column = this._palettePriceModel.PriceTableData.Tables["priceTable"].Columns[sPackageUnit];
      if (column == null || !IsPackageUnitColumn(column))
      {
        return null;
      }
      return column;
    }
    private bool PriceTableEditColumnName(string oldS, string newS)
    {
      System.Data.DataColumn column = GetPriceTableColumn(oldS);
      if (column != null)
      {
        column.Caption = newS;
        // Renaming the DataColumn first means the grid column is changed only after the data side
        // succeeded.
        column.ColumnName = newS;
      }
      return column != null;
    }

    private void toolStripPricePackageUnitEdit_Click(object sender, EventArgs e)
    {
      // Uses the column recorded by the last right-click, since the menu item carries no cell of
      // its own.
      DataGridViewColumn dataGridViewColumn = DGV_PalettePricesList.Columns[RMouseSelCol];
      if (dataGridViewColumn != null)
      {
        string oldname = dataGridViewColumn.Name;
        string result = EnterPackageUnit(oldname);

        // An unchanged name counts as existing, so confirming the dialog without edits renames
        // nothing.
        if (result != null && result != "" && !PackageUnitExistsInPriceTable(result))//Repeated names are not allowed)
        {
          if (PriceTableEditColumnName(oldname, result))
          {
            // The grid column takes the new name in all three places so it stays bound to the
            // renamed data column.
            dataGridViewColumn.DataPropertyName = result;
            dataGridViewColumn.HeaderText = result;
            dataGridViewColumn.Name = result;
          }
        }
      }
    }

    private void PriceTableDeleteColumn(string sColumn)
    {
      // The data column is looked up by the grid header text, which the unit actions keep equal to
      // the data column name.
      System.Data.DataColumn column = this._palettePriceModel.PriceTableData.Tables["priceTable"].Columns[sColumn];
      if (column != null)
      {
        if (IsPackageUnitColumn(column)) this._palettePriceModel.PriceTableData.Tables["priceTable"].Columns.Remove(column);
      }
    }


    private void toolStripPricePackageUnitDelete_Click(object sender, EventArgs e)
    {
      string sPackageUnit = DGV_PalettePricesList.Columns[RMouseSelCol].HeaderText;
      int iNumColumns = this.DGV_PalettePricesList.Columns.Count;
      // Keeps the palette column and requires at least one unit column to remain; the data column
      // is removed before the grid column.
      if (DGV_PalettePricesList.Columns[RMouseSelCol] != palette && iNumColumns > 2)
      {
        PriceTableDeleteColumn(sPackageUnit);
        DGV_PalettePricesList.Columns.RemoveAt(RMouseSelCol);
      }
    }
    private void DGV_PalettePricesList_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
      // Formatting and parsing errors in cells are dropped without an exception dialog;
      // CellValidating produces the user messages instead.
      e.ThrowException = false;
    }
    /// <summary>
    /// Strips spaces, then tries the string with '.' swapped for the current decimal separator,
    /// then the string as typed. With ',' as separator, "1 234.5" becomes "1234,5". Returns true
    /// when neither is a number or an exception was caught, and the caller cancels the edit on true.
    /// </summary>
    private bool CheckNumericValue(string aValue, out double a_dValue)
    {
      Translation amadeusTranslation = Translation.amadeusTranslationInterface;
      a_dValue = 0.0d;
      bool isError = false;
      try
      {
        string s = aValue;
        s = s.Replace(" ", "");
        string s1 = s.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
        if (!double.TryParse(s1, out a_dValue))
        {
          if (!double.TryParse(s, out a_dValue))
          {
            string sMsg = amadeusTranslation.TranslateMessage("DDX",1,"Input a number_1, please.") + "\n";
            sMsg += amadeusTranslation.TranslateMessage("ARTICLE",213,"__Press <Esc> to cancel");
            // The message asks for a number and notes that Escape cancels, since the edit stays
            // open while validation fails.
            MessageBox.Show(sMsg);
            isError = true;
          }
        }
      }
      catch (Exception ex)
      {
        // Any exception during parsing is reported the same way and also keeps the cell in edit
        // mode.
        MessageBox.Show(ex.Message + "\n" + amadeusTranslation.TranslateMessage("ARTICLE",213,"__Press <Esc> to cancel"));
        isError = true;
      }

      return isError;
    }

    private void DGV_PalettePricesList_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      int iColumnIndex = e.ColumnIndex;
      int iRowIndex = e.RowIndex;

      DataGridViewColumn currentColumn = DGV_PalettePricesList.Columns[iColumnIndex];

      //Avoid validation for non editable cells: price_Description, PaletteText, pictures, etc..
      if (iRowIndex >= 0 && currentColumn.Name != sPaletteHeaderTxt && currentColumn.Name != "palette" && currentColumn.Name != "paletteID" && currentColumn.Name != "artID")
      {
        double aValue = 0.0d;
        // Unit-column cells of existing rows must parse as numbers; Cancel keeps the user in the
        // cell.
        e.Cancel = CheckNumericValue((string)e.FormattedValue, out aValue);
      }

      // The duplicate check runs only after Load has set the flag.
      if (currentColumn.Name == "palette" && _dataBindingCompleted)
      {
        foreach (DataGridViewRow dataGridViewRow in DGV_PalettePricesList.Rows)
        {
          // Checks every other row's palette cell against the edited value and stops at the first
          // match with a warning.
          if(dataGridViewRow.Index != iRowIndex && dataGridViewRow.Cells[iColumnIndex].FormattedValue == e.FormattedValue)
          {
            MessageBox.Show(_paletteIDExistsErr, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            e.Cancel = true;
            return;
          }
        }
      }

    }
    private void DGV_PalettePricesList_CellValidated(object sender, DataGridViewCellEventArgs e)
    {
      int iColumnIndex = e.ColumnIndex;
      int iRowIndex = e.RowIndex;

      DataGridViewColumn currentColumn = DGV_PalettePricesList.Columns[iColumnIndex];

      // The gray palette column ID have to be handled differently
      if (iRowIndex >= 0 && currentColumn.Name != sPaletteHeaderTxt && currentColumn.Name != "palette" && currentColumn.Name != "paletteID" && currentColumn.Name != "artID")
      {
        // After a price cell is accepted, the model gets the current currency again.
        _palettePriceModel.UpdateCurrency(_currentCurrency);
      }
    }

    /// <summary>
    /// On first load, removes rows whose palette cell matches that of an earlier row
    /// </summary>
    private void Dlg_WU_PalettePriceTable_Load(object sender, EventArgs e)
    {
      // Runs once, even if Load fires again.
      if (_dataBindingCompleted) return;
      _dataBindingCompleted = true;
      for (int i = 0; i < DGV_PalettePricesList.RowCount; i++)
      {
        for (int j = i + 1; j < DGV_PalettePricesList.RowCount; j++)
        {
          // Column 0 is the palette combo column, so rows are compared by shown palette text.
          object o1 = DGV_PalettePricesList.Rows[i].Cells[0].FormattedValue;
          object o2 = DGV_PalettePricesList.Rows[j].Cells[0].FormattedValue;
          if (o1 == o2)
          {
            DGV_PalettePricesList.Rows.RemoveAt(j);
            // Stepping j back checks the row that moved into slot j; for three equal rows, i=0
            // removes row 1 twice.
            --j;
          }
        }
      }
     }
  }
}
