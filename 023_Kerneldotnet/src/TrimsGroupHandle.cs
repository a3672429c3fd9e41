/*
 * Holds a raw pointer to a native trims group, and HGM_TrimsGroupPtr adds the accessors.
 * PointersAreEquals compares addresses and throws on a null argument.
 */
using Kernel.dotnet.Trims;

namespace Kernel.dotnet
{
    public class TrimsGroupHandle
    {
        protected unsafe HGM_TrimsGroup* pointer;

        public unsafe TrimsGroupHandle(HGM_TrimsGroup* t)
        {
            pointer = t;
        }

        public virtual unsafe HGM_TrimsGroup* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe bool PointersAreEquals(TrimsGroupHandle another)
        {
            return pointer == another.ToPointer();
        }
    }
}
