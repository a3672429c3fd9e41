/*
 * Opaque 9-byte value type with no declared fields; CopyFrom forwards the destination and source
 * pointers to Module1.slw.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[StructLayout(LayoutKind.Sequential, Size = 9)]
[NativeCppClass]
internal struct H_NodeEdgeCode
{
    [SpecialName]
    public unsafe static void CopyFrom(H_NodeEdgeCode* destination, H_NodeEdgeCode* source)
    {
        Module1.slw(destination, source);
    }
}
