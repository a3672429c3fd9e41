/*
 * Opaque 9-byte value type with no declared fields, whose only operation, CopyFrom, passes both
 * pointers to Module1.spe.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[StructLayout(LayoutKind.Sequential, Size = 9)]
[NativeCppClass]
internal struct H_NodeMethodCode
{
    [SpecialName]
    public unsafe static void CopyFrom(H_NodeMethodCode* destination, H_NodeMethodCode* source)
    {
        Module1.spe(destination, source);
    }
}
