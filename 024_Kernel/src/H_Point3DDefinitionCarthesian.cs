using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Klasse für den Export an anderer stelle
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 608)]
[NativeCppClass]
[UnsafeValueType]
internal struct H_Point3DDefinitionCarthesian
{
	/// <summary>
	/// Only this field is declared; the struct layout fixes the size at 608 bytes, and the native
	/// code owns the remaining bytes.
	/// </summary>
	private long _data;

	/// <summary>
	/// Copysemantik während der Laufzeit
	/// </summary>
	public static unsafe void Copy(H_Point3DDefinitionCarthesian* target, H_Point3DDefinitionCarthesian* source)
	{
		// Copying goes through native code because a plain field copy would transfer only the
		// first eight bytes.
		Module1.spg(target, source);
	}

	public static unsafe void Reset(H_Point3DDefinitionCarthesian* point)
	{
		Module1.sph(point);
	}
}
