/*
 * Flags DXF entities whose bounding box is small and, for hatches, collects boundary segments
 * whose endpoints nearly coincide. Check is the entry point: it skips handles already seen,
 * computes the bounding-box area, then, if asked, walks each hatch boundary path. Polyline path
 * data, embedded 2D and lightweight polylines, and edge lists are each tested. Edges go through
 * PolylineEdgeLengthAnalyzer, a visitor that appends to the same TooShortSegments list. Results
 * accumulate across calls on one instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WW.Cad.Model.Entities;
using WW.Math;
using WW.Cad.Model;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using DxfHatch = WW.Cad.Model.Entities.DxfHatch;

namespace VisualDrawing.CADInterop
{
    public class ProfileEntityAnalyzer
    {
        /// <summary>
        /// Compared with bounds width times height; an entity 2 by 2 gives area 4, which is below 5
        /// and sets SuspiciouslySmall.
        /// </summary>
        const double AreaThreshold = 5.0;

        /// <summary>
        /// Only ever set to true in this class, so once one checked entity is small the flag stays
        /// set for the instance.
        /// </summary>
        public bool SuspiciouslySmall { get; private set; }
        /// <summary>
        /// Holds the area of the last checked entity whose bounds were initialized; earlier values
        /// are overwritten.
        /// </summary>
        public double Area { get; private set; }

        /// <summary>
        /// Its epsilon is the minimum curve length: consecutive vertices closer than this form a
        /// too-short segment.
        /// </summary>
        private ApproximateComparer _shortCurveApx;
        /// <summary>
        /// Handles of entities already checked, so a repeated Check on the same entity adds nothing
        /// twice.
        /// </summary>
        private readonly HashSet<UInt64> _visitedEntities = new HashSet<UInt64>();

        public readonly List<LineSegment2> TooShortSegments = new List<LineSegment2>();

        /// <summary>
        /// When false, only short segments with zero bulge (straight ones) are reported; when true,
        /// short arcs are reported too.
        /// </summary>
        public bool TreatArcsAsLineSegments { get; set; } = true;

        public ProfileEntityAnalyzer(double minLengthOfCurves)
        {
            _shortCurveApx = new ApproximateComparer(minLengthOfCurves);
        }

        private void CheckSegmentLengths(DxfHatch hatch)
        {
            for (int i = 0; i < hatch.BoundaryPaths.Count; ++i)
            {
                DxfHatch.BoundaryPath boundaryPath = hatch.BoundaryPaths[i];
                // Path polyline data is tested here, but BoundaryObjects and Edges below are still
                // walked for every path.
                if (boundaryPath.IsPolyline)
                {
                    var vertices = boundaryPath.PolylineData.Vertices;
                    int segmentCount = vertices.Count;

                    // Polyline is apparently always closed, ignore the closing segment.
                    if (vertices.Count > 1 && Point2D.AreApproxEqual(vertices.First().Position, vertices.Last().Position, 1e-05))
                    {
                        // When the last vertex repeats the first, the wrap-around pair would be a
                        // zero-length segment and would always be reported. Dropping it leaves segmentCount
                        // - 1 segments to check.
                        --segmentCount;
                    }

                    for (int j = 0; j < segmentCount; ++j)
                    {
                        DxfHatch.BoundaryPath.Polyline.Vertex curr = vertices[j];
                        // The modulo pairs the last vertex with the first; with 4 vertices, j = 3
                        // pairs with vertex 0. After the decrement above, j stops before that wrap
                        // pair.
                        DxfHatch.BoundaryPath.Polyline.Vertex next = vertices[(j + 1) % vertices.Count];

                        if (Point2D.AreApproxEqual(curr.Position, next.Position, _shortCurveApx.Eps))
                        {
                            // A nonzero bulge marks an arc whose chord is short, so it counts only
                            // when arcs are treated as line segments.
                            if (ApproximateComparer.Default.IsZero(curr.Bulge) || TreatArcsAsLineSegments)
                            {
                                TooShortSegments.Add(new LineSegment2(curr.X, curr.Y, next.X, next.Y));
                            }
                        }
                    }
                }

                // Only 2D and lightweight polylines are inspected; other boundary object types are
                // passed over.
                for (int k = 0; k < boundaryPath.BoundaryObjects.Count; ++k)
                {
                    DxfEntity entity = boundaryPath.BoundaryObjects[k];

                    DxfPolyline2D polyline2d = entity as DxfPolyline2D;
                    if (polyline2d != null)
                    {
                        CheckSegmentLengths(polyline2d);
                    }
                    else
                    {
                        DxfLwPolyline lwPolyline = entity as DxfLwPolyline;
                        if (lwPolyline != null)
                        {
                            CheckSegmentLengths(lwPolyline);
                        }
                    }
                }

                // The edge analyzer adds to the same TooShortSegments list. Its
                // TreatArcsAsLineSegments is copied from this class's setting.
                PolylineEdgeLengthAnalyzer edgeLengthAnalyzer = new PolylineEdgeLengthAnalyzer(TooShortSegments, ref _shortCurveApx) { TreatArcsAsLineSegments = TreatArcsAsLineSegments };

                for (int k = 0; k < boundaryPath.Edges.Count; ++k)
                {
                    boundaryPath.Edges[k].Accept(edgeLengthAnalyzer);
                }
            }
        }

        /// <summary>
        /// No duplicate-closing-vertex check here: every pair including the wrap-around is tested,
        /// so a lone vertex pairs with itself and is reported, and an empty collection adds
        /// nothing.
        /// </summary>
        private void CheckSegmentLengths(DxfPolyline2D polyline)
        {
            DxfVertex2DCollection vertices = polyline.Vertices;
            for (int j = 0; j < vertices.Count; ++j)
            {
                DxfVertex2D curr = vertices[j];
                DxfVertex2D next = vertices[(j + 1) % vertices.Count];

                if (Point2D.AreApproxEqual(curr.Position, next.Position, _shortCurveApx.Eps))
                {
                    if (ApproximateComparer.Default.IsZero(curr.Bulge) || TreatArcsAsLineSegments)
                    {
                        TooShortSegments.Add(new LineSegment2(curr.X, curr.Y, next.X, next.Y));
                    }
                }
            }
        }

        /// <summary>
        /// Same test as the 2D polyline overload, over lightweight polyline vertices.
        /// </summary>
        private void CheckSegmentLengths(DxfLwPolyline polyline)
        {
            var vertices = polyline.Vertices;
            for (int j = 0; j < vertices.Count; ++j)
            {
                DxfLwPolyline.Vertex curr = vertices[j];
                DxfLwPolyline.Vertex next = vertices[(j + 1) % vertices.Count];

                if (Point2D.AreApproxEqual(curr.Position, next.Position, _shortCurveApx.Eps))
                {
                    if (ApproximateComparer.Default.IsZero(curr.Bulge) || TreatArcsAsLineSegments)
                    {
                        TooShortSegments.Add(new LineSegment2(curr.X, curr.Y, next.X, next.Y));
                    }
                }
            }
        }

        public void Check(DxfEntity entity, bool curveLengthsToo)
        {
            // HashSet.Add returns false when the handle is already present, ending the check
            // early.
            if (!_visitedEntities.Add(entity.Handle)) return;

            // When bounds stay uninitialized, Area and SuspiciouslySmall keep their previous
            // values.
            Bounds3D bounds = entity.CalculateBounds(false);

            if (bounds.Initialized)
            {
                // Only X and Y extents count; a 10 by 0.3 entity gives 3 and is flagged regardless
                // of its Z extent.
                Area = bounds.Delta.X * bounds.Delta.Y;
                if (ApproximateComparer.Default.IsLess(Area, AreaThreshold))
                {
                    SuspiciouslySmall = true;
                }
            }

            // Without curveLengthsToo, and for any non-hatch entity, only the area test runs.
            if (!curveLengthsToo) return;

            DxfHatch hatch = entity as DxfHatch;
            if (hatch != null)
            {
                CheckSegmentLengths(hatch);
            }
        }
    }

    /// <summary>
    /// Edge visitor that reports boundary edges whose start and end points lie within the
    /// minimum-length epsilon.
    /// </summary>
    internal class PolylineEdgeLengthAnalyzer :
            DxfHatch.BoundaryPath.IEdgeVisitor
    {
        private ApproximateComparer _shortCurveApx;

        public bool TreatArcsAsLineSegments { get; set; } = true;
        public readonly List<LineSegment2> TooShortSegments;

        public PolylineEdgeLengthAnalyzer(List<LineSegment2> tooShortSegments, ref ApproximateComparer shortCurveApx)
        {
            _shortCurveApx = shortCurveApx;
            TooShortSegments = tooShortSegments;
        }

        /// <summary>
        /// Line edges are reported regardless of TreatArcsAsLineSegments.
        /// </summary>
        public void Visit(DxfHatch.BoundaryPath.LineEdge edge)
        {
            if (Point2D.AreApproxEqual(edge.Start, edge.End, _shortCurveApx.Eps))
            {
                TooShortSegments.Add(new LineSegment2(edge.Start.X, edge.Start.Y, edge.End.X, edge.End.Y));
            }
        }

        public void Visit(DxfHatch.BoundaryPath.ArcEdge edge)
        {
            // Negating the angles for clockwise arcs mirrors the computed endpoints, which are
            // center plus radius times cosine and sine of the angle passed to Math.Cos and
            // Math.Sin.
            double startAngle = edge.CounterClockWise ? edge.StartAngle : -edge.StartAngle;
            double endAngle = edge.CounterClockWise ? edge.EndAngle : -edge.EndAngle;

            Point2D start = new Point2D(edge.Center.X + Math.Cos(startAngle) * edge.Radius,
                edge.Center.Y + Math.Sin(startAngle) * edge.Radius);
            Point2D end = new Point2D(edge.Center.X + Math.Cos(endAngle) * edge.Radius,
                edge.Center.Y + Math.Sin(endAngle) * edge.Radius);

            // Close endpoints can mean a tiny arc or a nearly full circle, hence the second test
            // below.
            if (Point2D.AreApproxEqual(start, end, _shortCurveApx.Eps))
            {
                // Radius times angle span is the arc length; radius 10 from 0 to 2π gives
                // coinciding endpoints but length about 62.8, so such an arc is reported only when
                // TreatArcsAsLineSegments is true.
                if (TreatArcsAsLineSegments || _shortCurveApx.IsZero(edge.Radius * (edge.EndAngle - edge.StartAngle)))
                {
                    TooShortSegments.Add(new LineSegment2(start.X, start.Y, end.X, end.Y));
                }
            }
        }

        public void Visit(DxfHatch.BoundaryPath.EllipseEdge edge)
        {
        }

        public void Visit(DxfHatch.BoundaryPath.SplineEdge edge)
        {
        }
    }
}
