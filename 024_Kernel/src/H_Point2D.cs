/*
 * Opaque 24-byte value type with one visible long field; CopyFrom hands the destination and source
 * pointers to Module1.smb.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct H_Point2D
{
    private long _data;

    [SpecialName]
    public unsafe static void CopyFrom(H_Point2D* destination, H_Point2D* source)
    {
        Module1.smb(destination, source);
    }
}
