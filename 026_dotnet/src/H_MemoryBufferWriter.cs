/*
 * Declares an opaque 32-byte sequential struct for the native buffer writer.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
[CLSCompliant(false)]
public struct H_MemoryBufferWriter
{
    private Int64 _placeholder;
}
