/*
 * Accessibility as bit flags; Unknown is zero and AllFlags combines all four bits, 1+2+4+8 = 15.
 */
namespace Welnevan.CodeGen.Abstractions.TypeSystemDom
{
	using System;
	
	[Flags]
	public enum TsdAccessibility
	{
		Unknown = 0,
		Public = 1,
		Private = 2,
		Protected = 1 << 2,
		Internal = 1 << 3,

		AllFlags = Public | Private | Protected | Internal
	}
}
