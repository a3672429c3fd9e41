/*
 * Passes a native H_ExcelHeader pointer unchanged to the base class constructor.
 */
namespace Kernel.dotnet
{
    public sealed unsafe partial class HN_ExcelHeaderPtr
    {
        public HN_ExcelHeaderPtr(H_ExcelHeader* t)
            : base(t)
        {
        }
    }
}
