/*
 * Wraps a native rod-part pointer. Release runs syh, frees the block with delete and nulls the
 * field. Because of this, a part that Rod.ReleaseComponents reaches a second time just skips the
 * native calls.
 */
using System;
using System.Runtime.InteropServices;
using static NativeMethods;

namespace Kernel.dotnet
{
    public class RodPartBase
    {
        protected unsafe H_RodPart* pointer;

        public unsafe RodPartBase(H_RodPart* t)
        {
            pointer = t;
        }

        public virtual unsafe H_RodPart* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe void Release()
        {
            H_RodPart* mPointer = pointer;

            if ((IntPtr)mPointer != IntPtr.Zero)
            {
                syh(mPointer);
                delete((void*)mPointer, 384ul);
            }

            pointer = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(RodPartBase another)
        {
            return pointer == another.ToPointer();
        }
    }
}
