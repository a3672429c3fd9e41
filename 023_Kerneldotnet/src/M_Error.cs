namespace Kernel.dotnet
{
    /// <summary>
    /// A new, empty native error list that the kernel fills while it checks or builds a model.
    /// </summary>
    public class M_Error : H_ErrorPtr
    {
        public unsafe M_Error() : base(Module1.NewError())
        {
        }
    }
}
