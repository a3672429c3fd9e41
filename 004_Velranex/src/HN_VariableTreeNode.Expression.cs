/// <summary>The node's expression and its text: the variable's name, or its kind for the root.</summary>
public partial class HN_VariableTreeNode
{
	private unsafe void Init(H_VariableExpression* expression)
	{
		frefVarExpr = expression;
		RefreshText();
	}

	/// <summary>Shows the variable's current name.</summary>
	public unsafe void RefreshText()
	{
		Text = frefVarExpr == null ? "" : global::Module1.VariableExpr_Value(frefVarExpr, "name");
	}
}
