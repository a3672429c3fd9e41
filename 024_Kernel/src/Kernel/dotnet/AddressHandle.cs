/*
 * Keeps a raw H_Address pointer for managed wrappers without copying it. Release runs Module1.sko,
 * frees the 1656-byte block and nulls the field, so a second call does nothing.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet
{
    public class AddressHandle
    {
        protected unsafe H_Address* pointer;

        public unsafe AddressHandle(H_Address* t)
        {
            pointer = t;
        }

        public virtual unsafe H_Address* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe void Release()
        {
            H_Address* ptr = pointer;
            if (ptr != null)
            {
                Module1.sko(ptr);
                Module1.delete((void*)ptr, 1656uL);
            }
            pointer = null;
        }

        /// <summary>
        /// Compares the two native addresses, not the contents they point to.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(AddressHandle another)
        {
            return pointer == another.ToPointer();
        }
    }
}
