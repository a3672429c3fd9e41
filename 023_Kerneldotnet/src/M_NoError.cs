namespace Kernel.dotnet
{
    /// <summary>
    /// A new native error list passed where the caller does not read the errors back.
    /// </summary>
    public class M_NoError : H_ErrorPtr
    {
        public unsafe M_NoError() : base(Module1.NewError())
        {
        }
    }
}
