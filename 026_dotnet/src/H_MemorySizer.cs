/*
 * Declares an opaque 16-byte sequential struct for the native sizer.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
public unsafe struct H_MemorySizer
{
    private Int64 _placeholder;
}
