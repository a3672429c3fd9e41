/*
 * Holds a native length-part-components pointer and exposes it through ToPointer. It has no
 * Release, so nothing here frees the native object, and equality means both wrappers share the
 * same address.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public class LengthPartComponentsBase
    {
        protected unsafe H_LengthPartComponents* pointer;

        public virtual unsafe H_LengthPartComponents* ToPointer()
        {
            return pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool PointersAreEquals(LengthPartComponentsBase another)
        {
            return pointer == another.ToPointer();
        }

        public unsafe LengthPartComponentsBase(H_LengthPartComponents* t)
        {
            pointer = t;
        }
    }
}
