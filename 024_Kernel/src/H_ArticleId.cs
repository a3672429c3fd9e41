/*
 * Opaque 64-byte value type, with only its first 8 bytes visible as a field, whose CopyFrom hands
 * both pointers to Module1.snr.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[StructLayout(LayoutKind.Sequential, Size = 64)]
[UnsafeValueType]
[NativeCppClass]
internal struct H_ArticleId
{
    private long _data;

    [SpecialName]
    public unsafe static void CopyFrom(H_ArticleId* destination, H_ArticleId* source)
    {
        Module1.snr(destination, source);
    }
}
