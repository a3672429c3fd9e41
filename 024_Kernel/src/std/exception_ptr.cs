/*
 * 16-byte value type in namespace std whose copy and teardown go through
 * Module1.__ExceptionPtrCopy and Module1.__ExceptionPtrDestroy, with both pointers passed as
 * void*.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct exception_ptr
    {
        private long _data;

        [SpecialName]
        public unsafe static void CopyFrom(exception_ptr* destination, exception_ptr* source)
        {
            Module1.__ExceptionPtrCopy((void*)destination, (void*)source);
        }

        [SpecialName]
        public unsafe static void Destroy(exception_ptr* instance)
        {
            Module1.__ExceptionPtrDestroy((void*)instance);
        }
    }
}
