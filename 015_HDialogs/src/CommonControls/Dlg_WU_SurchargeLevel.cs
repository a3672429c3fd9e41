/*
 * An editable grid of surcharge levels, each a Level and a Value shown as doubles, bound to a list
 * the caller passes to BindData through a SortableBindingList. BindData must run before the
 * context-menu items, ClearLevels or the handlers that touch _bindingList. Rows stay sorted
 * ascending by Level, and each Level edit re-sorts them. Cell validation turns commas and points
 * into a number, rejects duplicate levels and negative values, and writes the parsed number back.
 * After value changes and deletions, ValidateMaxLevel checks the highest level against the
 * threshold set by SetMaxLevelWhichMustBeAchieved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using EvnoroComponents;
using HDialogs.Utils;
using HDialogsDataModels;
using Presentation.Winforms.Translation;

namespace HDialogs.CommonControls
{
    #region Dlg_WU_SurchargeLevel

    public partial class Dlg_WU_SurchargeLevel : UserControl
    {
        /// <summary>
        /// Back colour that RowsAdded gives the first-column "&lt;=" cells.
        /// </summary>
        private static Color _headerColor = Color.FromArgb(204, 204, 204);

        /// <summary>
        /// Built over the list passed to BindData and used as the grid's data source, so appends
        /// and removals go through it.
        /// </summary>
        private SortableBindingList<IHN_SurchargeLevel> _bindingList;
        private List<IHN_SurchargeLevel> _surcharges;
        private H_Translate _translate;
        /// <summary>
        /// Row index from the last cell mouse-down, or -1 for none; the column-header row also
        /// reports -1.
        /// </summary>
        private int activeRowIndex = -1;
        /// <summary>
        /// Stays 0 until SetMaxLevelWhichMustBeAchieved is called.
        /// </summary>
        private double _maxLevelToAchieve;
        private string _messageIfMAxLevelNotAchieved;

        public Dlg_WU_SurchargeLevel()
        {
            InitializeComponent();

            var appendLine = "Append Line";
            var deleteLine = "Delete Line";

            // Translation runs only at runtime; in the designer the English captions stay and
            // _translate is left null.
            if (LicenseManager.CurrentContext.UsageMode != LicenseUsageMode.Designtime)
            {
                this._translate = new H_Translate("SURCHLEVEL");
                appendLine = this._translate.TranslateMessage("SURCHLEVEL", 2, "Append Line"); //captionId = 2
                deleteLine = this._translate.TranslateMessage("SURCHLEVEL", 3, "Delete Line"); //captionId = 3
            }

            // Only the designer's three columns are shown; binding goes through their
            // DataPropertyName values Level and Value.
            this.dgvSurchargeLevels.AutoGenerateColumns = false;

            this.columnHeader.ValueType = typeof(string);
            this.columnLevel.ValueType = typeof(double);
            // With the invariant culture, "N2" shows 1234.5 as "1,234.50"; CellValidating removes
            // that group comma again.
            this.columnLevel.DefaultCellStyle.Format = "N2";
            this.columnLevel.DefaultCellStyle.FormatProvider = CultureInfo.InvariantCulture.NumberFormat;
            this.columnValue.ValueType = typeof(double);
            this.columnValue.DefaultCellStyle.Format = "N2";
            this.columnValue.DefaultCellStyle.FormatProvider = CultureInfo.InvariantCulture.NumberFormat;

            #region contextmenu
            // Replaces any designer items with exactly the two translated entries.
            this.cmManageRow.Items.Clear();

            //append
            var tsi = this.cmManageRow.Items.Add(appendLine);
            tsi.Click += appendLine_Click;
            //delete
            tsi = this.cmManageRow.Items.Add(deleteLine);
            tsi.Click += deleteLine_Click;
            #endregion contextmenu
        }

        void appendLine_Click(object sender, EventArgs e)
        {
            // The new row gets its "<=" marker from dgvSurchargeLevels_RowsAdded.
            _bindingList.Add(new HN_SurchargeLevel());
        }

        void deleteLine_Click(object sender, EventArgs e)
        {
            // Nothing is removed unless a data row was clicked first.
            if (activeRowIndex == -1) return;
            _bindingList.RemoveAt(activeRowIndex);
            activeRowIndex = -1;
            ValidateMaxLevel();
        }

        public void ClearLevels()
        {
            // Both fields are null until BindData has run.
            _surcharges.Clear();
            _bindingList.Clear();
        }

        public void BindData(string column1, string column2, List<IHN_SurchargeLevel> surcharges)
        {
            _surcharges = surcharges;
            _bindingList = new SortableBindingList<IHN_SurchargeLevel>(surcharges);

            this.dgvSurchargeLevels.DataSource = _bindingList;
            // Columns[1] is the Level column, so rows start in ascending level order.
            this.dgvSurchargeLevels.Sort(this.dgvSurchargeLevels.Columns[1], ListSortDirection.Ascending);

            // Column 0 keeps its empty header; only the Level and Value headers are set.
            this.dgvSurchargeLevels.Columns[1].HeaderText = column1;
            this.dgvSurchargeLevels.Columns[2].HeaderText = column2;
        }

        private void dgvSurchargeLevels_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Also fires for the right click that opens the context menu, so Delete Line removes
            // the clicked row.
            activeRowIndex = e.RowIndex;
        }

        private void dgvSurchargeLevels_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvSurchargeLevels_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells are ignored. Only Level edits need a re-sort; the threshold check runs
            // after every change.
            if (e.RowIndex == -1) return;
            if (e.ColumnIndex == 1)
                this.dgvSurchargeLevels.Sort(this.dgvSurchargeLevels.Columns[1], ListSortDirection.Ascending);

            ValidateMaxLevel();
        }

        private void dgvSurchargeLevels_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(this._translate.TranslateMessage("SURCHLEVEL", 1, "Invalid input.")); //captionId=1
            e.Cancel = true;
        }

        public void SetMaxLevelWhichMustBeAchieved(double maxLevel, string messageIfNotAchieved)
        {
            _maxLevelToAchieve = maxLevel;
            _messageIfMAxLevelNotAchieved = messageIfNotAchieved;
        }

        /// <summary>
        /// Returns true when nothing is bound or the list is empty. Otherwise it compares the
        /// highest Level: with levels 10 and 50 and a required 100, 50 &lt; 100 shows the message
        /// and returns false.
        /// </summary>
        public  bool ValidateMaxLevel()
        {
            if (_bindingList == null) return true;
            if (_bindingList.Count == 0) return true;
            var maxLevel = _bindingList.Max(x => x.Level);
            if (maxLevel < _maxLevelToAchieve)
            {
                MessageBox.Show(_messageIfMAxLevelNotAchieved);
                return false;
            }
            return true;
        }

        private void dgvSurchargeLevels_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            #region prepare data
            DataGridView dg = (DataGridView)sender;
            // With full-row selection, SelectedCells[1] and [2] are used below as the level and
            // value cells of the edited row.
            if (dg.SelectedCells.Count < 2) return;
            // Empty group separator and point decimal, so the normalised string has at most one
            // meaningful separator.
            CultureInfo info = new CultureInfo("en-US");
            info.NumberFormat.NumberGroupSeparator = "";
            info.NumberFormat.NumberDecimalSeparator = ".";
            #endregion prepare data

            // Without a point, a comma is treated as the decimal point, so "12,5" and "12.5" both parse to 12.5.
            // With an empty group separator, "1,000" becomes 1.0, not 1000.
            // With a point present, as in "1,000.00", commas are group separators and are dropped.
            string s = e.FormattedValue.ToString();
            s = s.IndexOf('.') >= 0 ? s.Replace(",", "") : s.Replace(',', '.');

            if (e.ColumnIndex == 1)
            {
                //Level
                double value;
                // If the text does not parse, value is left at 0, and 0 is what gets checked and
                // stored.
                double.TryParse(s, NumberStyles.Float, info.NumberFormat, out value);

                // Every other row's Level is compared: with levels 10 and 20, typing "20" into the
                // first row cancels the edit.
                for (int i = 0; i < this.dgvSurchargeLevels.Rows.Count; i++)
                {
                    if (i != e.RowIndex)
                    {
                        var level = (double)this.dgvSurchargeLevels.Rows[i].Cells[1].Value;
                        if (level == value)
                        {
                            MessageBox.Show(this._translate.TranslateMessage("SURCHLEVEL", 0, "The value exists already.")); //captionId = 0
                            e.Cancel = true;
                            break;
                        }
                    }
                }
                // Stores the parsed number, so "12,5" is kept as 12.5.
                if (!e.Cancel)
                    dg.SelectedCells[1].Value = value;
            }
            else if (e.ColumnIndex == 2)
            {
                //Value
                double value;
                double.TryParse(s, NumberStyles.Float, info.NumberFormat, out value);

                // Zero is accepted; only negative values are refused.
                if (value < 0)
                {
                    MessageBox.Show(this._translate.TranslateMessage("SURCHLEVEL", 1, "Invalid input."));  //captionId=1
                    e.Cancel = true;
                }
                if (!e.Cancel)
                    dg.SelectedCells[2].Value = value;
            }
        }

        private void dgvSurchargeLevels_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (_bindingList == null) return;

            // Marks every row from the first added index to the end, not just the added ones.
            for (int i = e.RowIndex; i < this.dgvSurchargeLevels.RowCount; i++)
            {
                var cell = this.dgvSurchargeLevels.Rows[i].Cells[0];
                cell.Value = "<=";
                cell.Style.BackColor = _headerColor;
            }
        }
    }

    #endregion Dlg_WU_SurchargeLevel
}
