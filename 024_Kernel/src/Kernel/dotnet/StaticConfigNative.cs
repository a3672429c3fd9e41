/*
 * Holds a raw native static configuration pointer and compares wrappers by address. It has no
 * Release and frees nothing itself.
 */
namespace Kernel.dotnet
{
    public class StaticConfigNative
    {
        protected unsafe H_StaticConfig* pointer;

        public unsafe StaticConfigNative(H_StaticConfig* t)
        {
            pointer = t;
        }

        public virtual unsafe H_StaticConfig* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe bool PointersAreEquals(StaticConfigNative another)
        {
            return pointer == another.ToPointer();
        }
    }
}
