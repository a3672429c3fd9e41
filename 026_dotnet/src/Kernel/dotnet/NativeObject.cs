/*
 * Wraps a raw HP_Blob pointer so managed code can pass it to native calls, free it, or compare
 * wrappers by address.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public unsafe class NativeObject 
    {
        protected unsafe HP_Blob* pointer;
        public unsafe NativeObject(HP_Blob* t)
        {
            pointer = t;
        }
        public virtual unsafe HP_Blob* ToPointer()
        {
            return pointer;
        }
        public virtual unsafe void Release()
        {
            Module1.delete((void*)pointer);
            pointer = null;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(NativeObject another)
        {
            // Compares addresses, not contents; throws NullReferenceException when another is
            // null.
            return pointer == another.ToPointer();
        }
    }
}
