/// <summary>A variable expression of a job item, as the variables clipboard holds it.</summary>
public class HN_VariableExpression
{
	public unsafe HN_VariableExpression(H_VariableExpression* expression)
	{
		Expression = expression;
	}

	public unsafe H_VariableExpression* Expression { get; }
}
