namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// A variable whose value is chosen from a list.
    /// </summary>
    public class VariableChoice : Variable
    {
        public unsafe VariableChoice(H_Variable* t)
            : base(t)
        {
        }
    }
}
