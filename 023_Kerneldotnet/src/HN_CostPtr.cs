/*
 * Wraps a native cost pointer by passing it to the base constructor.
 */
namespace Kernel.dotnet
{
    public unsafe partial class HN_CostPtr
    {
        public HN_CostPtr(H_Cost* t)
            : base(t)
        {
        }
    }
}
