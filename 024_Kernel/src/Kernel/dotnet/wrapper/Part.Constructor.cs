/*
 * Builds a Part from its native handle by passing it to the base.
 */
namespace Kernel.dotnet.wrapper
{
    public unsafe partial class Part
    {
        public Part(H_Part* t)
            : base(t)
        {
        }
    }
}
