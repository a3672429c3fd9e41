/*
 * Topology element kinds as flags; All is 7, combining vertex, edge and face.
 */
namespace Welnevan.Math.Topology
{
	using System;
	
	[Flags]
	public enum ElementKind {
		Undefined = 0,
		Vertex = 1,
		Edge = 2,
		Face = 4,
		All = 1 | 2 | 4
	}
}
