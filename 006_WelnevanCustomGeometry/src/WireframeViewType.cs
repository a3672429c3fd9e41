/*
 * A 64-bit flags view type with one value, VisualObject, at bit 0.
 */
using System;

namespace Welnevan.CustomGeometry
{
	[Flags]
	public enum WireframeViewType : ulong
	{
		VisualObject = 0x0000000000000001
	}
}
