/*
 * Wraps a native Excel header entry pointer by passing it to the base constructor.
 */
namespace Kernel.dotnet
{
    public sealed unsafe partial class HN_ExcelHeaderEntryPtr
    {
        public HN_ExcelHeaderEntryPtr(H_ExcelHeaderEntry* t)
            : base(t)
        {
        }
    }
}
