/*
 * Opaque 160-byte value type whose copy and teardown both go through Module1: CopyFrom calls
 * Module1.sra with destination then source, and Destroy calls Module1.soj with the instance.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[StructLayout(LayoutKind.Sequential, Size = 160)]
[UnsafeValueType]
[NativeCppClass]
internal struct H_Int32Expression
{
    private long _data;

    [SpecialName]
    public unsafe static void CopyFrom(H_Int32Expression* destination, H_Int32Expression* source)
    {
        Module1.sra(destination, source);
    }

    [SpecialName]
    public unsafe static void Destroy(H_Int32Expression* instance)
    {
        Module1.soj(instance);
    }
}
