/*
 * Copies a boolean variable expression into the dialog and back: the shared helper handles the
 * name and export fields, and the Yes/No radio pair maps to a stored "1" or "0".
 */
namespace Velranex
{
    /// <summary>Shows the variable of the job item and writes the user's input back to it.</summary>
    public partial class Dlg_WU_BoolVariable
    {
        public virtual unsafe void InitControlsFromObject()
        {
            BeforeInitControlsFromObject();
            H_VariableExpression* expression = GetVarExpr();
            VariableExprFields.Show(expression, tbName, chkExportVariable);
            // Any stored value other than "0" selects Yes, so "1" and other text alike read as
            // true.
            rbYes.Checked = global::Module1.VariableExpr_Value(expression, "value") != "0";
            rbNo.Checked = !rbYes.Checked;
            AfterInitControlsFromObject();
        }

        public virtual unsafe void SaveControlsToObjects()
        {
            H_VariableExpression* expression = GetVarExpr();
            VariableExprFields.Save(expression, tbName, chkExportVariable);
            global::Module1.VariableExpr_SetValue(expression, "value", rbYes.Checked ? "1" : "0");
        }
    }
}
