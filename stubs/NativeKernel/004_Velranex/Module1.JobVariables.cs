// Native-kernel stand-in (not the project's code): the variables of a job (its default settings),
// in their order. A variable inserted is a new expression of the kind asked for, named "V" and
// its number; its fields are kept with it (see VariableExpr_Value).
internal static unsafe partial class Module1
{
    private static System.Collections.Generic.List<System.IntPtr> JobVariables(H_Job* job) => NativeHeap.Items(NativeHeap.Member(job, "variables", 8));

    internal static int H_Job_VariableCount(H_Job* job) => JobVariables(job).Count;

    internal static H_VariableExpression* H_Job_Variable(H_Job* job, int index) => (H_VariableExpression*)JobVariables(job)[index];

    /// <summary>Inserts a new variable of the kind at the index; the variable is returned.</summary>
    internal static H_VariableExpression* H_Job_InsertVariable(H_Job* job, int index, E_ExpressionType type)
    {
        H_VariableExpression* variable = NativeHeap.New<H_VariableExpression>();
        NativeHeap.Set(variable, "type", (int)type);
        System.Collections.Generic.List<System.IntPtr> variables = JobVariables(job);
        VariableExpr_SetValue(variable, "name", "V" + (variables.Count + 1));
        variables.Insert(index, (System.IntPtr)variable);
        return variable;
    }
}
