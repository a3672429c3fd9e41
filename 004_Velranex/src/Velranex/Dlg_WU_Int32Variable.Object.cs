/*
 * Moves the variable's name, its export flag and its "value" entry between the native expression
 * and the dialog's boxes. InitControlsFromObject fills the controls between the Before and After
 * hooks, and SaveControlsToObjects writes the same three back.
 */
namespace Velranex
{
    /// <summary>Shows the variable of the job item and writes the user's input back to it.</summary>
    public partial class Dlg_WU_Int32Variable
    {
        public virtual unsafe void InitControlsFromObject()
        {
            BeforeInitControlsFromObject();
            H_VariableExpression* expression = GetVarExpr();
            VariableExprFields.Show(expression, tbName, chkExportVariable);
            // The "value" entry is the one shown in and saved from tbDescr.
            tbDescr.Text = global::Module1.VariableExpr_Value(expression, "value");
            AfterInitControlsFromObject();
        }

        public virtual unsafe void SaveControlsToObjects()
        {
            H_VariableExpression* expression = GetVarExpr();
            VariableExprFields.Save(expression, tbName, chkExportVariable);
            global::Module1.VariableExpr_SetValue(expression, "value", tbDescr.Text);
        }
    }
}
