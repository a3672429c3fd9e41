/*
 * Opaque 16-byte value type with one visible long field; CopyFrom passes the destination and
 * source pointers to Module1.soh.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct H_Bool
{
    private long _data;

    [SpecialName]
    public unsafe static void CopyFrom(H_Bool* destination, H_Bool* source)
    {
        Module1.soh(destination, source);
    }
}
