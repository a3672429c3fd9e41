/*
 * Opaque 12-byte value type with no declared fields; CopyFrom forwards the destination and source
 * pointers to Module1.sok.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct H_EdgePartCode
{
	[SpecialName]
	public unsafe static void CopyFrom(H_EdgePartCode* destination, H_EdgePartCode* source)
	{
		Module1.sok(destination, source);
	}
}
