/*
 * A user control with two tabs: the wind tab hosts a DLG_ManualSettings control, and the snow tab
 * holds a grid bound to the "TableManual" table of dataSetManual. Each finished cell edit calls
 * CalculateTotal, which rewrites TotalPressure as external minus internal pressure for every row
 * not marked deleted. Cell text is normalized by PrepareToParse before parsing. Grid conversion
 * errors show a message box whose texts OnLoad may replace with translations.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace WindLoad
{
    public partial class DLG_ManualWindAndSnowSettings : UserControl
    {
        #region Constructors
        public DLG_ManualWindAndSnowSettings()
        {
            try
            {
                _initialized = false;

            }
            catch { this.Dispose(); throw; }
            
        }
        /// <summary>
        /// Builds the designer layout and keeps the translator for OnLoad, then adds a
        /// DLG_ManualSettings to the wind tab.
        /// </summary>
        public DLG_ManualWindAndSnowSettings(HN_Translator Translator)
        {
            try
            {
                InitializeComponent();
                _initialized = true;
                _translator = Translator;
                DLG_ManualSettings windSettings = new DLG_ManualSettings(Translator);
                this.windSettings = windSettings;
                this.tbWind.Controls.Add(windSettings);
            }
            catch { this.Dispose(); throw; }
        }

        private void CalculateTotal()
        {
            for (int i = 0; i < dataSetManual.Tables["TableManual"].Rows.Count; i++)
            {
                DataRow row = dataSetManual.Tables["TableManual"].Rows[i];

                // Reading fields of a deleted DataRow throws, so such rows are skipped.
                if (row.RowState != DataRowState.Deleted)
                {
                    string wiString = row["InternalPressure"].ToString();
                    double wi = 0;
                    // A failed parse leaves 0, so an empty or non-numeric cell counts as zero
                    // pressure.
                    double.TryParse( PrepareToParse(wiString), out wi);

                    string weString = row["ExternalPressure"].ToString();
                    double we = 0;
                    double.TryParse( PrepareToParse(weString), out we);

                    double w = we - wi;

                    // Example: we 2.5 and wi 1.2 give 1.2999999999999998 in binary; after the
                    // small nudge and rounding to six places the stored total is 1.3.
                    w = Math.Round(w + 0.0000001, 6);

                    dataSetManual.Tables["TableManual"].Rows[i]["TotalPressure"] = w;
                }
            }
        }

        /// <summary>
        /// Checks for "." before ",", so "1,234.5" only has its dot replaced. "1,5" becomes "1.5"
        /// under a culture whose decimal separator is ".".
        /// </summary>
        private string PrepareToParse(string toParse)
        {
            string decimalCharacter = "";
            if (toParse.Contains("."))
            {
                decimalCharacter = ".";
            }
            else if (toParse.Contains(","))
            {
                decimalCharacter = ",";
            }
            else
            {
                return toParse;
            }

            string currentCharacter = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

            return toParse.Replace(decimalCharacter, currentCharacter);
        }
        #endregion
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        private void velranexDataGridViewManual_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(m_variable_numeric_error_msg, m_variable_error_msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void velranexDataGridViewManual_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            CalculateTotal();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Selects the first cell of the grid's last row, which is the new-row placeholder
            // while users may add rows, and starts editing it.
            velranexDataGridViewManual.CurrentCell = velranexDataGridViewManual.Rows[velranexDataGridViewManual.Rows.Count - 1].Cells[0];
            velranexDataGridViewManual.BeginEdit(true);
        }
    }
}
