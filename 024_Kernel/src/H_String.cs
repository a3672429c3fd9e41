/*
 * Opaque 48-byte value type handled only through Module1: CopyFrom passes destination then source
 * to Module1.skv, and Destroy passes the instance to Module1.skw.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[StructLayout(LayoutKind.Sequential, Size = 48)]
[UnsafeValueType]
[NativeCppClass]
internal struct H_String
{
    private long _data;

    [SpecialName]
    public unsafe static void CopyFrom(H_String* destination, H_String* source)
    {
        Module1.skv(destination, source);
    }

    [SpecialName]
    public unsafe static void Destroy(H_String* instance)
    {
        Module1.skw(instance);
    }
}
