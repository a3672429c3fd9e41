namespace Velranex
{
    /// <summary>Shows the variable of the job item and writes the user's input back to it.</summary>
    public partial class Dlg_WU_VeListVariable
    {
        public virtual unsafe void InitControlsFromObject()
        {
            BeforeInitControlsFromObject();
            H_VariableExpression* expression = GetVarExpr();
            tbName.Text = global::Module1.VariableExpr_Value(expression, "name");
            AfterInitControlsFromObject();
        }

        public virtual unsafe void SaveControlsToObjects()
        {
            H_VariableExpression* expression = GetVarExpr();
            global::Module1.VariableExpr_SetValue(expression, "name", tbName.Text);
        }
    }
}
