/*
 * Keeps a raw H_Currency pointer. Release calls Module1.slf and frees the 328-byte block only when
 * the pointer is non-null, then clears it, so a second Release does nothing.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet
{
    public class CurrencyHandle
    {
        protected unsafe H_Currency* pointer;

        public unsafe CurrencyHandle(H_Currency* t)
        {
            pointer = t;
        }

        public virtual unsafe H_Currency* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe void Release()
        {
            H_Currency* ptr = pointer;
            if (ptr != null)
            {
                Module1.slf(ptr);
                Module1.delete((void*)ptr, 328uL);
            }
            pointer = null;
        }

        /// <summary>
        /// Address comparison only; the argument must not be null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(CurrencyHandle another)
        {
            return pointer == another.ToPointer();
        }
    }
}
