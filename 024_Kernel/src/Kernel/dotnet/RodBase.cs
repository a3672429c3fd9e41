/*
 * Wraps a native rod pointer. Release runs syi, then delete, then clears the field, and the zero
 * check makes further Release calls do nothing. ToPointer and PointersAreEquals expose and compare
 * the raw address.
 */
using System;
using System.Runtime.InteropServices;
using static NativeMethods;

namespace Kernel.dotnet
{
    public class RodBase
    {
        protected unsafe H_Rod* pointer;

        public virtual unsafe H_Rod* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe void Release()
        {
            H_Rod* mPointer = pointer;

            if ((IntPtr)mPointer != IntPtr.Zero)
            {
                syi(mPointer);
                delete((void*)mPointer, 312ul);
            }

            pointer = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(RodBase another)
        {
            return pointer == another.ToPointer();
        }

        public unsafe RodBase(H_Rod* t)
        {
            pointer = t;
        }
    }
}
