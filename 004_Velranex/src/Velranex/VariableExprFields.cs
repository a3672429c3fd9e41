/*
 * Reads and writes the "name" and "export" values of a variable expression through Module1, with
 * export stored as the text "1" or "0".
 */
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>The name and the export flag that every variable page shows and writes back.</summary>
    internal static unsafe class VariableExprFields
    {
        public static void Show(H_VariableExpression* expression, TextBox name, CheckBox export)
        {
            name.Text = global::Module1.VariableExpr_Value(expression, "name");
            // Any stored value other than "1", missing values included, shows as unchecked.
            export.Checked = global::Module1.VariableExpr_Value(expression, "export") == "1";
        }

        public static void Save(H_VariableExpression* expression, TextBox name, CheckBox export)
        {
            global::Module1.VariableExpr_SetValue(expression, "name", name.Text);
            global::Module1.VariableExpr_SetValue(expression, "export", export.Checked ? "1" : "0");
        }
    }
}
