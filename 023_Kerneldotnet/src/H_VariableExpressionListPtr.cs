namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps a native variable expression list without owning it.
    /// </summary>
    public class H_VariableExpressionListPtr : VariableExpressionListHandle
    {
        public unsafe H_VariableExpressionListPtr(H_VariableExpressionList* t) : base(t)
        {
        }
    }
}
