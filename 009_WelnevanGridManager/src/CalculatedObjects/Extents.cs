using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.GridManager.CalculatedObjects
{
    public interface IExtent
    {
        /// <summary>
        /// Returns the 'Dimension-Coordinate' - the coordinate of the isolated orientation.
        /// </summary>
        double DimensionPos { get; }
        IEnumerable<GridEdge> Edges (Orientation orientation);
    }

	public static class GridLineExtensions
	{
		/// <summary>
		/// Checks, if the vertical grid line concerned is on the outside of the combination of specified polygon groups
		/// </summary>
		public static bool IsExtern (this ExposedGridLine left)
		{
			return !(left.IncomingEdges ().Any (l => left.OutgoingEdges ().Any (r => SimplePolygon2.IncomingLinePointOneIsCovered (l.Line, r.Line))));
		}

		public static IEnumerable<GridEdge> GetEdgesOnLine(this IEnumerable<GridPolygonGroup> groups, double lineCoordinate, Orientation orientation)
		{
			// Collects outgoing edges at the coordinate from every group, once each, and skips null
			// edge sets. The orientation argument does not filter anything.
			return from g in groups from edges in g.GetOutgoingEdgesByCoord(lineCoordinate) where edges != null from outgoingEdge in edges select outgoingEdge;
		}
	}
}
