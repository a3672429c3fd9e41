/*
 * Holds a native error pointer, and two instances count as equal when they hold the same address.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps a native error list without owning it.
    /// </summary>
    public class ErrorPointerBase
    {
        protected unsafe H_Error* pointer;

        public unsafe ErrorPointerBase(H_Error* t)
        {
            pointer = t;
        }

        public virtual unsafe H_Error* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(ErrorPointerBase another)
        {
            // This compares addresses only; a null argument throws when ToPointer is called on it.
            return pointer == another.ToPointer();
        }
    }
}
