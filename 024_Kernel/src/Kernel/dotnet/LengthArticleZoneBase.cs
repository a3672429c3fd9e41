/*
 * Wraps a native length-article-zone pointer. Release calls szb on it, frees it with delete and
 * then nulls the field, so repeated Release calls are no-ops. PointersAreEquals tests whether both
 * wrappers hold the same address, not whether the contents are equal.
 */
using System;
using System.Runtime.InteropServices;
using static NativeMethods;

namespace Kernel.dotnet
{
    public class LengthArticleZoneBase
    {
        protected unsafe H_LengthArticleZone* pointer;
        public unsafe LengthArticleZoneBase(H_LengthArticleZone* t)
        {
            pointer = t;
        }
        public virtual unsafe H_LengthArticleZone* ToPointer()
        {
            return pointer;
        }
        public virtual unsafe void Release()
        {
            H_LengthArticleZone* mPointer = pointer;
            if ((IntPtr)mPointer != IntPtr.Zero)
            {
                szb(mPointer);
                delete((void*)mPointer, 368ul);
            }
            pointer = null;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(LengthArticleZoneBase another)
        {
            return pointer == another.ToPointer();
        }
    }
}
