/*
 * Holds a raw native phase item pointer for the Phase wrapper. Release destroys and frees the
 * native item only when the pointer is set, then nulls it, so repeated calls do nothing;
 * PointersAreEquals compares addresses.
 */
namespace Kernel.dotnet
{
    public class PhaseItemNative
    {
        protected unsafe H_PhaseItem* pointer;

        public unsafe PhaseItemNative(H_PhaseItem* t)
        {
            pointer = t;
        }

        public virtual unsafe H_PhaseItem* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe void Release()
        {
            if (pointer != null)
            {
                WN_PhaseItem.Destroy(pointer);
                HN_Memory.Delete(pointer, 448);
            }
            pointer = null;
        }

        public virtual unsafe bool PointersAreEquals(PhaseItemNative another)
        {
            return pointer == another.ToPointer();
        }
    }
}
