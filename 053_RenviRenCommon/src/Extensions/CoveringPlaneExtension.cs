/*
 * Decides, in a covering plane's own 2D frame, whether a wireframe edge reaches across the plane
 * from contour to contour, possibly through a chain of internal straight edges joined end to end.
 * Each check maps edges through cp.InverseTransform and tests their orientation with the 0.01
 * tolerance in _largeApx. It then walks from the edge's top vertex and from its bottom vertex,
 * stepping at each vertex onto the first suitable neighbouring edge until none is left. A walk
 * succeeds when that last vertex lies on a contour segment. GetFullSpanEdgeLength sums 2D lengths
 * along the same walks, and ColumnPositionsWithEdges uses them to list the x positions of spanning
 * vertical edges.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using System.Linq;

namespace RenviRen.Common.Extensions
{
    public static class CoveringPlaneExtension
    {
        /// <summary>
        /// Tolerance used by every vertical and horizontal test in the 2D frame.
        /// </summary>
        private static ApproximateComparer _largeApx = new ApproximateComparer(0.01);

        /// <summary>
        /// Vertical here means vertical in the plane's 2D frame. Both walks continue only along
        /// internal straight edges that are also vertical there.
        /// </summary>
        public static bool IsFullSpanVerticalEdge(this CoveringPlane cp, WireframeEdge edge)
        {
            return edge.GetEdge2D(cp.InverseTransform).IsVertical(ref _largeApx) && IsTopSpanVerticalEdge(cp, edge, true) &&
                   IsBottomSpanVerticalEdge(cp, edge, true);
        }

        /// <summary>
        /// Unlike the overload above, the top walk here also steps onto vertical contour edges and
        /// reports the top vertex where it stopped. topVertex stays null only when the 2D vertical
        /// test fails.
        /// </summary>
        public static bool IsFullSpanVerticalEdge(this CoveringPlane cp, WireframeEdge edge, out WireframeVertex topVertex)
        {
            topVertex = null;
            return edge.GetEdge2D(cp.InverseTransform).IsVertical(ref _largeApx) && IsTopSpanVerticalEdge(cp, edge, ref topVertex) &&
                   IsBottomSpanVerticalEdge(cp, edge, true);
        }

        /// <summary>
        /// Adds the chain's 2D lengths to the caller's length instead of resetting it. Both walks
        /// share processedEdges, so no edge is counted twice. If the top walk fails, the bottom
        /// walk is skipped, and length may already hold a partial sum.
        /// </summary>
        public static bool GetFullSpanEdgeLength(this CoveringPlane cp, WireframeEdge edge, ref double length)
        {
            List<WireframeEdge> processedEdges = new List<WireframeEdge>();
            return GetTopSpanEdgeLength(cp, edge, processedEdges, ref length) &&
                   GetBottomSpanEdgeLength(cp, edge, processedEdges, ref length);
        }

        /// <summary>
        /// Returns the top vertex of each full-span vertical edge, keyed by the 2D x of the edge's
        /// start. The matching edge is written into the caller's edges dictionary under the same
        /// key, so that dictionary must already exist, and any entries at those keys are
        /// overwritten.
        /// </summary>
        public static Dictionary<double, WireframeVertex> ColumnPositionsWithEdges(this CoveringPlane cp, ref Dictionary<double, WireframeEdge> edges)
        {
            Dictionary<double, WireframeVertex> coords = new Dictionary<double, WireframeVertex>();
            List<WireframeEdge> wireframeEdges = new List<WireframeEdge>();
            wireframeEdges.AddRange(cp.ContourEdges);
            // Contour edges are always examined; internal straight edges are examined only when
            // the plane is not horizontal.
            if (!cp.IsHorizontal)
            {
                wireframeEdges.AddRange(cp.InternalStraightEdges);
            }

            var poss = new List<double>();
            foreach (WireframeEdge wfEdge in wireframeEdges)
            {
                var pos = wfEdge.GetEdge2D(cp.InverseTransform).Start.x;
                WireframeVertex topVertex;
                // The first spanning edge found at a position wins, and later edges within
                // ApproximateComparer.Default of it are skipped. A position is recorded only after
                // the span test passes, so a non-spanning edge does not block a spanning one at
                // the same x.
                if (!poss.Any(x => ApproximateComparer.Default.IsZero(x - pos)))
                {
                    if (cp.IsFullSpanVerticalEdge(wfEdge, out topVertex))
                    {
                        poss.Add(pos);
                        edges[pos] = wfEdge;
                        coords[pos] = topVertex;
                    }
                }
            }

            // Keys are inserted in ascending order after the sort. Every key in poss is also in
            // coords, so the lookup cannot miss.
            poss.Sort(ApproximateComparer.Default);

            var res = new Dictionary<double, WireframeVertex>();
            poss.ForEach(e => res.Add(e, coords[e]));

            return res;
        }



        #region PRIVATE

        /// <summary>
        /// With isVertical false, the walk follows edges that are horizontal in 2D, but the top is
        /// still chosen by 3D z. Only internal straight edges continue the walk, and only the first
        /// matching neighbour is followed; its result is returned without trying the others.
        /// </summary>
        private static bool IsTopSpanVerticalEdge(this CoveringPlane cp, WireframeEdge edge, bool isVertical = true)
        {
            // The vertex with the higher z is the top. On equal z the start vertex is the top,
            // while IsBottomSpanVerticalEdge takes the end vertex, so the two walks leave from
            // different ends.
            WireframeVertex topVertex = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;
            foreach (WireframeEdge tmpWfEdge in topVertex.EdgesVisible)
            {
                if (tmpWfEdge != edge)
                {
                    if ((!isVertical && tmpWfEdge.GetEdge2D(cp.InverseTransform).IsHorizontal(ref _largeApx)) ||
                        (isVertical && tmpWfEdge.GetEdge2D(cp.InverseTransform).IsVertical(ref _largeApx)))
                    {
                        if (cp.InternalStraightEdges.Contains(tmpWfEdge))
                        {
                            return IsTopSpanVerticalEdge(cp, tmpWfEdge, isVertical);
                        }
                    }
                }
            }

            // Reached when no neighbour continues the chain. Success then depends only on whether
            // the top vertex lies on some contour segment.
            foreach (WireframeEdge contourEdge in cp.ContourEdges)
            {
                if (contourEdge.Segment.ContainsPoint(topVertex.Coords))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Differs from the bool overload in three ways: it always follows neighbours that are
        /// vertical in 2D, it also continues along contour edges, and it writes each top vertex it
        /// reaches into topVertex, so the caller ends with the vertex where the walk stopped.
        /// </summary>
        private static bool IsTopSpanVerticalEdge(this CoveringPlane cp, WireframeEdge edge, ref WireframeVertex topVertex)
        {
            // For an edge that reports IsHorizontal, the top is the end with the larger y instead
            // of the larger z. Ties pick the start vertex.
            topVertex = !edge.IsHorizontal
                            ? (edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex)
                            : (edge.StartVertex.Coords.y < edge.EndVertex.Coords.y ? edge.EndVertex : edge.StartVertex);

            foreach (WireframeEdge tmpWfEdge in topVertex.EdgesVisible)
            {
                if (tmpWfEdge != edge)
                {
                    if (tmpWfEdge.GetEdge2D(cp.InverseTransform).IsVertical(ref _largeApx))
                    {
                        if (cp.InternalStraightEdges.Contains(tmpWfEdge) || cp.ContourEdges.Contains(tmpWfEdge))
                        {
                            return IsTopSpanVerticalEdge(cp, tmpWfEdge, ref topVertex);
                        }
                    }
                }
            }

            foreach (WireframeEdge contourEdge in cp.ContourEdges)
            {
                if (contourEdge.Segment.ContainsPoint(topVertex.Coords))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Mirrors the top walk from the lower-z vertex, which is the end vertex on ties. It uses
        /// the same isVertical switch and likewise follows only internal straight edges.
        /// </summary>
        private static bool IsBottomSpanVerticalEdge(this CoveringPlane cp, WireframeEdge edge, bool isVertical = true)
        {
            WireframeVertex bottomVertex = edge.StartVertex.Coords.z >= edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;
            foreach (WireframeEdge tmpWfEdge in bottomVertex.EdgesVisible)
            {
                if (tmpWfEdge != edge)
                {
                    if ((!isVertical && tmpWfEdge.GetEdge2D(cp.InverseTransform).IsHorizontal(ref _largeApx)) ||
                        (isVertical && tmpWfEdge.GetEdge2D(cp.InverseTransform).IsVertical(ref _largeApx)))
                    {
                        if (cp.InternalStraightEdges.Contains(tmpWfEdge))
                        {
                            return IsBottomSpanVerticalEdge(cp, tmpWfEdge, isVertical);
                        }
                    }
                }
            }

            foreach (WireframeEdge contourEdge in cp.ContourEdges)
            {
                if (contourEdge.Segment.ContainsPoint(bottomVertex.Coords))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks upward through vertical internal or contour edges. An edge's 2D length is counted
        /// when the walk continues past it, or when the walk stops there with its top vertex on a
        /// contour segment.
        /// </summary>
        private static bool GetTopSpanEdgeLength(this CoveringPlane cp, WireframeEdge edge, List<WireframeEdge> processedEdges, ref double length)
        {
            WireframeVertex topVertex = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;
            foreach (WireframeEdge tmpWfEdge in topVertex.EdgesVisible)
            {
                if (tmpWfEdge != edge)
                {
                    if (tmpWfEdge.GetEdge2D(cp.InverseTransform).IsVertical(ref _largeApx))
                    {
                        if (cp.InternalStraightEdges.Contains(tmpWfEdge) || cp.ContourEdges.Contains(tmpWfEdge))
                        {
                            // When the walk continues, the edge is counted here if its top vertex
                            // touches a contour, or otherwise by the check below. processedEdges
                            // keeps it from being counted twice either way.
                            foreach (WireframeEdge contourEdge in cp.ContourEdges)
                            {
                                if (contourEdge.Segment.ContainsPoint(topVertex.Coords) && !processedEdges.Contains(edge))
                                {
                                    processedEdges.Add(edge);
                                    length += edge.GetEdge2D(cp.InverseTransform).Length;
                                }
                            }

                            if (!processedEdges.Contains(edge))
                            {
                                processedEdges.Add(edge);
                                length += edge.GetEdge2D(cp.InverseTransform).Length;
                            }

                            // Example: starting from a lower edge of 2D length 2 that leads up to
                            // an internal edge of length 3 whose top lies on the contour, the
                            // first call adds 2 and the recursive call adds 3, so length grows by
                            // 5.
                            return GetTopSpanEdgeLength(cp, tmpWfEdge, processedEdges, ref length);
                        }
                    }
                }
            }

            // A stop is accepted only if the top vertex lies on a contour segment and the edge has
            // not been counted yet; otherwise the walk returns false.
            foreach (WireframeEdge contourEdge in cp.ContourEdges)
            {
                if (contourEdge.Segment.ContainsPoint(topVertex.Coords) && !processedEdges.Contains(edge))
                {
                    processedEdges.Add(edge);
                    length += edge.GetEdge2D(cp.InverseTransform).Length;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Mirrors GetTopSpanEdgeLength, starting from the lower-z vertex (the end vertex on ties).
        /// It shares processedEdges with the top walk, so an edge counted there is not counted
        /// again, and its stop case also needs the edge to be still uncounted.
        /// </summary>
        private static bool GetBottomSpanEdgeLength(this CoveringPlane cp, WireframeEdge edge, List<WireframeEdge> processedEdges, ref double length)
        {
            WireframeVertex bottomVertex = edge.StartVertex.Coords.z >= edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;
            foreach (WireframeEdge tmpWfEdge in bottomVertex.EdgesVisible)
            {
                if (tmpWfEdge != edge)
                {
                    if (tmpWfEdge.GetEdge2D(cp.InverseTransform).IsVertical(ref _largeApx))
                    {
                        if (cp.InternalStraightEdges.Contains(tmpWfEdge) || cp.ContourEdges.Contains(tmpWfEdge))
                        {
                            foreach (WireframeEdge contourEdge in cp.ContourEdges)
                            {
                                if (contourEdge.Segment.ContainsPoint(bottomVertex.Coords) && !processedEdges.Contains(edge))
                                {
                                    processedEdges.Add(edge);
                                    length += edge.GetEdge2D(cp.InverseTransform).Length;
                                }
                            }

                            if (!processedEdges.Contains(edge))
                            {
                                processedEdges.Add(edge);
                                length += edge.GetEdge2D(cp.InverseTransform).Length;
                            }

                            return GetBottomSpanEdgeLength(cp, tmpWfEdge, processedEdges, ref length);
                        }
                    }
                }
            }

            foreach (WireframeEdge contourEdge in cp.ContourEdges)
            {
                if (contourEdge.Segment.ContainsPoint(bottomVertex.Coords) && !processedEdges.Contains(edge))
                {
                    processedEdges.Add(edge);
                    length += edge.GetEdge2D(cp.InverseTransform).Length;
                    return true;
                }
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Checks that the edge is horizontal in the 2D frame. Both walks then follow internal
        /// edges that are horizontal there, with top and bottom still chosen by 3D z.
        /// </summary>
        public static bool IsFullSpanHorizontalEdge(this CoveringPlane cp, WireframeEdge edge)
        {
            return edge.GetEdge2D(cp.InverseTransform).IsHorizontal(ref _largeApx) && IsTopSpanVerticalEdge(cp, edge, false) &&
                   IsBottomSpanVerticalEdge(cp, edge, false);
        }

        /// <summary>
        /// The horizontal test runs first; the vertical test runs only if it fails.
        /// </summary>
        public static bool IsFullSpanEdge(this CoveringPlane cp, WireframeEdge edge)
        {
            return IsFullSpanHorizontalEdge(cp, edge) || IsFullSpanVerticalEdge(cp, edge);
        }
    }
}
