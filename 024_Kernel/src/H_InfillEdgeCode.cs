/*
 * Opaque 9-byte value type with no declared fields, so its bytes are reached only through
 * Module1.sol in CopyFrom.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[StructLayout(LayoutKind.Sequential, Size = 9)]
[NativeCppClass]
internal struct H_InfillEdgeCode
{
    [SpecialName]
    public unsafe static void CopyFrom(H_InfillEdgeCode* destination, H_InfillEdgeCode* source)
    {
        Module1.sol(destination, source);
    }
}
