/*
 * Keeps a raw H_LengthPart pointer for subclasses; two wrappers are equal when they hold the same
 * address.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps a native length part without owning it.
    /// </summary>
    public class PartDataBase
    {
        protected unsafe H_LengthPart* pointer;

        public unsafe PartDataBase(H_LengthPart* t)
        {
            pointer = t;
        }

        public virtual unsafe H_LengthPart* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(PartDataBase another)
        {
            // Two null pointers also compare equal; a null another throws.
            return pointer == another.ToPointer();
        }
    }
}
