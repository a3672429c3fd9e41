/*
 * Wraps a native length-article-set pointer and tears it down in Release. The native syj call runs
 * first, then delete frees the block, and then the field is nulled. A second Release therefore
 * finds a zero pointer and does nothing.
 */
using System;
using System.Runtime.InteropServices;
using static NativeMethods;

namespace Kernel.dotnet
{
    public class LengthArticleSetBase
    {
        protected unsafe H_LengthArticleSet* pointer;

        public unsafe LengthArticleSetBase(H_LengthArticleSet* t)
        {
            pointer = t;
        }

        public virtual unsafe H_LengthArticleSet* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe void Release()
        {
            H_LengthArticleSet* mPointer = pointer;

            if ((IntPtr)mPointer != IntPtr.Zero)
            {
                syj(mPointer);
                delete((void*)mPointer, 528ul);
            }

            pointer = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(LengthArticleSetBase another)
        {
            return pointer == another.ToPointer();
        }
    }
}
