/*
 * Moves a list variable's values between the kernel expression and a grid of numbered items. The
 * values are stored as one semicolon-joined string written with the invariant culture, so they
 * read back the same in any locale. Loading splits and parses that string, and saving joins the
 * grid back. The context-menu handlers change the bound list, then LinesChanged renumbers, saves
 * at once and refreshes the node, so the variable never lags behind the grid.
 */
using System;
using System.Globalization;

namespace Velranex
{
    /// <summary>The list of real numbers of the variable: shown, edited line by line and written back.</summary>
    public partial class Dlg_WU_DoubleArrayVariable
    {
        public virtual unsafe void InitControlsFromObject()
        {
            BeforeInitControlsFromObject();
            H_VariableExpression* expression = GetVarExpr();
            VariableExprFields.Show(expression, tbName, chkExportVariable);
            tbExpr.Text = global::Module1.VariableExpr_Value(expression, "expression");
            bindingSourceDoubleArray.Clear();
            // Empty pieces are dropped, so an empty string gives an empty list and "1.5;;2" gives
            // two items.
            foreach (string value in global::Module1.VariableExpr_Value(expression, "values").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each item's number is the list count before the add, so "1.5;;2" gives 1.5
                // numbered 0 and 2 numbered 1, in string order.
                bindingSourceDoubleArray.Add(new HN_DoubleItem(bindingSourceDoubleArray.Count, double.Parse(value, CultureInfo.InvariantCulture)));
            }
            // The list of values, or the expression when the user switched to it.
            SwitchExprValue(global::Module1.VariableExpr_Value(expression, "isExpression") != "1");
            AfterInitControlsFromObject();
        }

        public virtual unsafe void SaveControlsToObjects()
        {
            H_VariableExpression* expression = GetVarExpr();
            VariableExprFields.Save(expression, tbName, chkExportVariable);
            global::Module1.VariableExpr_SetValue(expression, "expression", tbExpr.Text);
            // Items are written in grid order. 0.1 is written as "0.1" whatever the user's decimal
            // separator, which is the form the invariant parse on load expects.
            string[] values = new string[bindingSourceDoubleArray.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = ((HN_DoubleItem)bindingSourceDoubleArray[i]).Value.ToString(CultureInfo.InvariantCulture);
            }
            global::Module1.VariableExpr_SetValue(expression, "values", string.Join(";", values));
            // Hidden, the page tells no entry mode: the one last shown stays.
            if (Visible)
            {
                global::Module1.VariableExpr_SetValue(expression, "isExpression", tbExpr.Visible ? "1" : "0");
            }
        }

        /// <summary>
        /// -1 when the grid has no current row; the handlers test for it before indexing.
        /// </summary>
        private int CurrentLine => dataGridViewDoubleArray.CurrentRow == null ? -1 : dataGridViewDoubleArray.CurrentRow.Index;

        /// <summary>
        /// Every line edit ends here: numbers first, then the whole list is saved, then the node is
        /// refreshed, so both the saved list and the node match the grid.
        /// </summary>
        private void LinesChanged()
        {
            ReNumberDoubleArray();
            SaveControlsToObjects();
            RefreshNode();
        }

        private void cmiAppendLine_Click(object sender, EventArgs e)
        {
            bindingSourceDoubleArray.Add(new HN_DoubleItem());
            LinesChanged();
        }

        private void cmiInsertLine_Click(object sender, EventArgs e)
        {
            // With no current row the new line goes to the top (index 0), since Insert would
            // reject -1.
            bindingSourceDoubleArray.Insert(Math.Max(CurrentLine, 0), new HN_DoubleItem());
            LinesChanged();
        }

        private void cmiDeleteLine_Click(object sender, EventArgs e)
        {
            // With no current row nothing is removed, and the save and refresh are skipped too.
            if (CurrentLine >= 0)
            {
                bindingSourceDoubleArray.RemoveAt(CurrentLine);
                LinesChanged();
            }
        }

        /// <summary>Repeats the current line below it.</summary>
        private void cmiRepeatLine_Click(object sender, EventArgs e)
        {
            int line = CurrentLine;
            if (line >= 0)
            {
                HN_DoubleItem item = (HN_DoubleItem)bindingSourceDoubleArray[line];
                // The copy takes the number line + 1, the index it is inserted at; the items after
                // it keep their old numbers at this point.
                bindingSourceDoubleArray.Insert(line + 1, new HN_DoubleItem(line + 1, item.Value));
                LinesChanged();
            }
        }
    }
}
