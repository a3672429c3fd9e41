/*
 * Hidden-line edge categories: Invisible is zero, followed by concave boundary, convex boundary
 * and inner edges.
 */
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.GeometryModeling.HiddenLine
{
	public enum HLEdgeCategory
	{
		Invisible = 0,
		ConcaveBoundaryEdge,
		ConvexBoundaryEdge,
		InnerEdge
	}
}
