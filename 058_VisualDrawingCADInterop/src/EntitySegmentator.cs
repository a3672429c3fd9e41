/*
 * Converts DXF entities reached through the visitor into 2D profile shapes and stores them in
 * Profiles under each entity's handle. Circles and ellipses become sampled shapes at fixed
 * resolutions. Closed polylines and hatches are flattened into vertex loops, with bulged segments
 * expanded into arc points, and then triangulated. Each entity Visit is gated by a flag in Filter,
 * and inserts recurse into their block's entities once per block name. Visiting a hatch records
 * its boundary objects' handles, which lets a later visit of such a polyline through even with
 * fewer than three vertices, so visit order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Transformations;
using VisualDrawing.CADInterop.Import.Dxf2;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Math;
using WW.Math.Geometry;
using DxfHatch = WW.Cad.Model.Entities.DxfHatch;
using DxfPolyline2D = WW.Cad.Model.Entities.DxfPolyline2D;

namespace VisualDrawing.CADInterop
{
    public class EntitySegmentator : BasicEntityVisitor
    {
        /// <summary>
        /// Bit flags selecting which entity kinds are converted. Every Visit except the insert one
        /// returns without output when its flag is missing, so set this before visiting.
        /// </summary>
        public DxfEntityFilter Filter;

        /// <summary>
        /// Decides how many chords each arc becomes, both for bulged polyline segments here and for
        /// hatch edges through EdgeSegmentator.
        /// </summary>
        private readonly IArcSegmentationStrategy _arcSegmentationStrategy;
        private readonly SmoothingTechnique _smoothingTechnique;
        private readonly int _circleResolution;
        private readonly int _ellipseResolution;
        /// <summary>
        /// Names of blocks already expanded. A block is entered at most once, which stops a block
        /// that inserts itself from recursing and keeps its entities from being added to Profiles
        /// twice.
        /// </summary>
        private readonly HashSet<string> _visitedBlocks;
        /// <summary>
        /// Handles of objects referenced by hatch boundary paths, filled as hatches are visited and
        /// read by the two polyline visits.
        /// </summary>
        private readonly HashSet<ulong> _visitedPolylines;
        /// <summary>
        /// Tolerance used for the zero and sign tests on bulges; it can be replaced after
        /// construction.
        /// </summary>
        public ApproximateComparer Apx;
        /// <summary>
        /// Output keyed by entity handle; Dictionary.Add throws if the same handle is converted
        /// twice.
        /// </summary>
        public Dictionary<ulong, IProfileShape> Profiles { get; }

        /// <summary>
        /// Uses the circle resolution for ellipses as well.
        /// </summary>
        public EntitySegmentator(
            IArcSegmentationStrategy arcSegmentationStrategy
            , int circleResolution = 32
            , SmoothingTechnique smoothingTechnique = null)
            : this(arcSegmentationStrategy, circleResolution, circleResolution, smoothingTechnique)
        {
        }

        public EntitySegmentator(
            IArcSegmentationStrategy arcSegmentationStrategy
            , int circleResolution
            , int ellipseResolution
            , SmoothingTechnique smoothingTechnique = null)
        {
            _circleResolution = circleResolution;
            _ellipseResolution = ellipseResolution;
            _arcSegmentationStrategy = arcSegmentationStrategy;
            // A null argument falls back to angle-limit smoothing with this fixed limit, so the
            // field is set to a technique after construction.
            _smoothingTechnique = smoothingTechnique ?? new SmoothByAngleLimit(0.4398229715025711);
            Apx = ApproximateComparer.Default;

            _visitedBlocks = new HashSet<string>();

            Profiles = new Dictionary<ulong, IProfileShape>();
            _visitedPolylines = new HashSet<ulong>();
        }

        public override void Visit(DxfCircle circle)
        {
            // Only the centre's X and Y are used, and _circleResolution is passed to the shape as
            // its resolution.
            if (!Filter.HasFlag(DxfEntityFilter.Circle)) return;
            Profiles.Add(
                circle.Handle,
                _smoothingTechnique == null
                    ? new CircleShape(
                        circle.Radius,
                        _circleResolution,
                        new Vect2(circle.Center.X, circle.Center.Y),
                        true)
                    : new CircleShape(
                        circle.Radius,
                        _circleResolution,
                        new Vect2(circle.Center.X, circle.Center.Y),
                        _smoothingTechnique));
        }

        public override void Visit(DxfEllipse ellipse)
        {
            if (!Filter.HasFlag(DxfEntityFilter.Ellipse)) return;
            // The major-axis end point is relative to the centre, so its length is the semi-major
            // length. Example: end (3,4) gives 5; ratio 0.4 gives a minor of 2. The shape is built
            // axis-aligned about the origin, then turned to the axis direction and moved to the
            // centre.
            Vect2 majorAxis = new Vect2(ellipse.MajorAxisEndPoint.X, ellipse.MajorAxisEndPoint.Y);
            double semiMajorAxis = majorAxis.Length;
            Profiles.Add(
                ellipse.Handle,
                (_smoothingTechnique == null
                    ? new EllipseShape(
                        semiMajorAxis,
                        semiMajorAxis * ellipse.MinorToMajorRatio,
                        _ellipseResolution,
                        Vect2.Zero,
                        true)
                    : new EllipseShape(
                        semiMajorAxis,
                        semiMajorAxis * ellipse.MinorToMajorRatio,
                        _ellipseResolution,
                        Vect2.Zero,
                        _smoothingTechnique))
                .Transform(new CompositeTransform2D(1, majorAxis.Angle, new Vect2(ellipse.Center.X, ellipse.Center.Y))));
        }

        public override void Visit(DxfHatch hatch)
        {
            if (!Filter.HasFlag(DxfEntityFilter.Hatch)) return;
            // Validates that the style has a usable main path before any handle is recorded or any
            // loop is built.
            CheckIslandDetectionStyle(hatch);

            // foundYet makes only the first External path the main loop under the Normal style;
            // mainAdded tells whether index 0 of segmentedBoundaryPaths already holds the main
            // loop.
            bool foundYet = false;
            bool mainAdded = false;
            var mainLoop = new List<Vect2>();
            var holes = new List<List<Vect2>>();

            // Point lists handed to the triangulator, with the main loop kept at index 0 and holes
            // after it in path order.
            var segmentedBoundaryPaths = new List<IList<Point2D>> { };

            foreach (var boundaryPath in hatch.BoundaryPaths)
            {
                foreach (var boundaryObject in boundaryPath.BoundaryObjects)
                {
                    // Recorded even when the path is then read from its polyline data or its edges
                    // rather than from these objects.
                    _visitedPolylines.Add(boundaryObject.Handle);
                }

                List<Vect2> currentLoop;
                // Normal: the first External path is the main loop and every other path is a hole.
                // Outer: each Outermost path is main and any other path throws. Ignore: every path
                // is main. Paths chosen as main all append into the same mainLoop list, so several
                // of them concatenate into one loop.
                if ((hatch.HatchStyle == HatchStyle.Normal && boundaryPath.IsExternal && !foundYet) ||
                    hatch.HatchStyle == HatchStyle.Outer && boundaryPath.IsOutermost ||
                    hatch.HatchStyle == HatchStyle.Ignore)
                {
                    currentLoop = mainLoop;
                    foundYet = true;
                }
                else if (hatch.HatchStyle == HatchStyle.Normal)
                {
                    currentLoop = new List<Vect2>();
                }
                else
                {
                    throw new ArgumentException("The specified hatch is not a valid hatch based on the hatch style.", "hatch");
                }

                // A polyline path is read from its own vertices and closed by the wrap-around,
                // whether or not its closed flag is set.
                if (boundaryPath.IsPolyline)
                {
                    // Each vertex adds its own position or, with a bulge, arc points from it up to
                    // but excluding the next vertex; the (i + 1) % Count wrap gives the last
                    // vertex's arc the first vertex as its end.
                    for (int i = 0; i < boundaryPath.PolylineData.Vertices.Count; i++)
                    {
                        AddSegmentFromVertexInfo(
                            currentLoop,
                            boundaryPath.PolylineData.Vertices[i],
                            boundaryPath.PolylineData.Vertices[(i + 1) % boundaryPath.PolylineData.Vertices.Count]);
                    }
                }
                else
                {
                    if (boundaryPath.BoundaryObjects.Count > 0)
                    {
                        foreach (var boundaryObject in boundaryPath.BoundaryObjects)
                        {
                            // Only 2D and lightweight polylines contribute; other boundary object
                            // types add no points.
                            DxfPolyline2D dxf2DPolyline = boundaryObject as DxfPolyline2D;
                            if (dxf2DPolyline != null)
                            {
                                AggregateSegmentation(currentLoop, dxf2DPolyline.Vertices);
                            }
                            else
                            {
                                DxfLwPolyline dxfLwPolyline = boundaryObject as DxfLwPolyline;
                                if (dxfLwPolyline != null)
                                {
                                    AggregateSegmentation(currentLoop, dxfLwPolyline.Vertices);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Used only when the path has no boundary objects; the edge segmentator
                        // appends each edge's points to currentLoop.
                        var edgeSegmentator = new EdgeSegmentator(_arcSegmentationStrategy, currentLoop);
                        foreach (var edge in boundaryPath.Edges)
                        {
                            edge.Accept(edgeSegmentator);
                        }
                    }
                }

                // For a main loop built from several paths, this compares the first point of the
                // whole concatenation with its last.
                MakeSureFirstVertexIsNotRepeated(currentLoop);
                if (currentLoop != mainLoop)
                {
                    holes.Add(currentLoop);
                    segmentedBoundaryPaths.Add(currentLoop
                                                   .Select(v => new Point2D(v.x, v.y))
                                                   .ToList());
                }
                else
                {
                    // When another path has been appended to mainLoop, the earlier copy at index 0
                    // is replaced by a fresh copy of the grown list.
                    if (mainAdded)
                    {
                        segmentedBoundaryPaths.RemoveAt(0);
                    }
                    segmentedBoundaryPaths.Insert(0, currentLoop
                                                   .Select(v => new Point2D(v.x, v.y))
                                                   .ToList());
                    mainAdded = true;
                }
            }

            try
            {
                var triangles = new List<Triangulator2D.Triangle>();
                var createdPoints = new List<Point2D>();
                Triangulator2D.Triangulate(segmentedBoundaryPaths, triangles, createdPoints);

                // Each triangle's indices are written in reverse order, flipping its winding as
                // passed to ProfileShape.
                var triangleIndices = triangles.SelectMany(t => new[] { t.I2, t.I1, t.I0 }).ToArray();
                Profiles.Add(
                    hatch.Handle,
                    _smoothingTechnique == null
                        ? new ProfileShape(
                            new Loop(mainLoop, false),
                            holes.Select(h => new Loop(h, false)),
                            triangleIndices)
                        : new ProfileShape(
                            new Loop(mainLoop, _smoothingTechnique),
                            holes.Select(h => new Loop(h, _smoothingTechnique)),
                            triangleIndices));
            }
            catch (Welnevan.MathF.Utils.TriangulationOutOfRangeException)
            {
                // This triangulation failure propagates to the caller, unlike the general catch
                // below.
                throw;
            }
            catch (Exception)
            {
                // Any other failure still yields a profile, built from the same loops but without
                // triangle indices.
                Profiles.Add(
                    hatch.Handle,
                    _smoothingTechnique == null
                        ? new ProfileShape(
                            new Loop(mainLoop, false),
                            holes.Select(h => new Loop(h, false)))
                        : new ProfileShape(
                            new Loop(mainLoop, _smoothingTechnique),
                            holes.Select(h => new Loop(h, _smoothingTechnique))));
            }
        }

        public override void Visit(DxfInsert insert)
        {
            // Not gated by Filter. Block entities are visited in block coordinates: the insert's
            // position, scale and rotation are not applied, and a block inserted several times
            // contributes its entities once.
            if (_visitedBlocks.Contains(insert.Block.Name)) return;
            // Added before recursing, so a block that contains an insert of itself stops at the
            // check above.
            _visitedBlocks.Add(insert.Block.Name);
            foreach (var entity in insert.Block.Entities)
            {
                entity.Accept(this);
            }
        }

        public override void Visit(DxfLwPolyline polyline)
        {
            // Only closed polylines are converted. One with fewer than three vertices is still
            // taken if a hatch visited earlier listed its handle as a boundary object; if the
            // polyline is visited first, it is skipped.
            if (!Filter.HasFlag(DxfEntityFilter.LwPolyline) ||
                !polyline.Closed ||
                (polyline.Vertices.Count < 3 &&
                 !_visitedPolylines.Contains(polyline.Handle)))
            {
                return;
            }
            List<Vect2> vertices = new List<Vect2>(polyline.Vertices.Count);
            // Bulges expand into arc points, including the closing segment from the last vertex
            // back to the first.
            AggregateSegmentation(vertices, polyline.Vertices);
            MakeSureFirstVertexIsNotRepeated(vertices);
            var triangles = new List<Triangulator2D.Triangle>();
            var createdPoints = new List<Point2D>();
            // Unlike the hatch visit, a triangulation failure here is not caught, and no profile
            // is added.
            Triangulator2D.Triangulate(
                new List<IList<Point2D>>
                {
                    vertices.Select(v => new Point2D(v.x, v.y)).ToList()
                },
                triangles,
                createdPoints);
            var triangleIndices = triangles.SelectMany(t => new[] { t.I2, t.I1, t.I0 }).ToArray();
            Profiles.Add(
                polyline.Handle,
                new ProfileShape(
                    _smoothingTechnique == null ? new Loop(vertices, false) : new Loop(vertices, _smoothingTechnique),
                    triangleIndices));
        }

        public override void Visit(DxfPolyline2D polyline)
        {
            // Same rules and steps as the lightweight polyline visit, applied to a 2D polyline's
            // vertices.
            if (!Filter.HasFlag(DxfEntityFilter.Polyline2D) ||
                !polyline.Closed ||
                (polyline.Vertices.Count < 3 &&
                 !_visitedPolylines.Contains(polyline.Handle)))
            {
                return;
            }
            List<Vect2> vertices = new List<Vect2>(polyline.Vertices.Count);
            AggregateSegmentation(vertices, polyline.Vertices);
            MakeSureFirstVertexIsNotRepeated(vertices);
            var triangles = new List<Triangulator2D.Triangle>();
            var createdPoints = new List<Point2D>();
            Triangulator2D.Triangulate(
                new List<IList<Point2D>>
                {
                    vertices.Select(v => new Point2D(v.x, v.y)).ToList()
                },
                triangles,
                createdPoints);
            var triangleIndices = triangles.SelectMany(t => new[] { t.I2, t.I1, t.I0 }).ToArray();
            Profiles.Add(
                polyline.Handle,
                new ProfileShape(
                    _smoothingTechnique == null ? new Loop(vertices, false) : new Loop(vertices, _smoothingTechnique),
                    triangleIndices));
        }

        /// <summary>
        /// Appends points along the arc from start towards end around center, including start and
        /// excluding end, which the caller's next vertex supplies.
        /// </summary>
        private void AggregateSegmentation(ICollection<Vect2> vertices, Vect2 start, Vect2 end, Vect2 center, bool isPositiveSweep)
        {
            double radius = (start - center).Length;
            double startAngle = (start - center).Angle;
            double endAngle = (end - center).Angle;
            // The sweep's sign follows isPositiveSweep and its size is the angular gap in that
            // direction. Example: start angle 0 and end pi/2 give pi/2 when positive and -(2pi -
            // pi/2 + 0) = -3pi/2 when negative. Equal angles give 2pi when positive and 0 when
            // negative.
            double sweepAngle;
            if (startAngle < endAngle)
            {
                sweepAngle = isPositiveSweep
                    ? endAngle - startAngle
                    : -(2 * Math.PI - endAngle + startAngle);
            }
            else
            {
                sweepAngle = isPositiveSweep
                   ? 2 * Math.PI - startAngle + endAngle
                   : -(startAngle - endAngle);
            }
            // Radius and signed sweep set the count; if it is zero, the loop below adds nothing.
            uint segments = _arcSegmentationStrategy.GetNumberOfSegments(radius, sweepAngle);
            var deltaAngle = sweepAngle / segments;
            var angle = startAngle;
            var r = radius;
            // Example: a sweep of pi/2 in 4 segments steps by pi/8, giving points at the start
            // angle plus 0, pi/8, pi/4 and 3pi/8.
            for (int i = 0; i < segments; i++)
            {
                vertices.Add(new Vect2(
                                center.x + Math.Cos(angle) * r,
                                center.y + Math.Sin(angle) * r));
                angle += deltaAngle;
            }
        }

        /// <summary>
        /// Flattens a polyline's vertices into points: a vertex with zero bulge adds its position,
        /// and one with a bulge adds arc points towards the following vertex. Index 0 is read
        /// first, so at least one vertex is expected.
        /// </summary>
        private void AggregateSegmentation(ICollection<Vect2> vertices, IVertex2DCollection polylineVertices)
        {
            if (!Apx.IsZero(polylineVertices.GetIVertex2D(0).Bulge))
            {
                var vertex0 = polylineVertices.GetIVertex2D(0);
                var vertex1 = polylineVertices.GetIVertex2D(1);
                // A positive bulge gives a positive sweep and a negative one a negative sweep; the
                // centre is derived from the two end points and the bulge.
                bool isPositiveSweep = Apx.IsPositive(vertex0.Bulge);
                Point2D center = DxfVertex2D.GetArcCenterFromEndPointsAndBulge(vertex0.Position, vertex1.Position, vertex0.Bulge);
                AggregateSegmentation(vertices, new Vect2(vertex0.Position.X, vertex0.Position.Y) , new Vect2(vertex1.Position.X, vertex1.Position.Y), new Vect2(center.X, center.Y), isPositiveSweep);
            }
            else
            {
                vertices.Add(new Vect2(
                                 polylineVertices.GetIVertex2D(0).Position.X,
                                 polylineVertices.GetIVertex2D(0).Position.Y));
            }
            // The last vertex's bulge is applied after this loop, as a closing arc from the last
            // vertex back to the first.
            for (int i = 1; i < polylineVertices.Count - 1; i++)
            {
                if (!Apx.IsZero(polylineVertices.GetIVertex2D(i).Bulge))
                {
                    var vertex0 = polylineVertices.GetIVertex2D(i);
                    var vertex1 = polylineVertices.GetIVertex2D(i + 1);
                    bool isPositiveSweep = Apx.IsPositive(vertex0.Bulge);
                    Point2D center = DxfVertex2D.GetArcCenterFromEndPointsAndBulge(vertex0.Position, vertex1.Position, vertex0.Bulge);
                    AggregateSegmentation(vertices, new Vect2(vertex0.Position.X, vertex0.Position.Y), new Vect2(vertex1.Position.X, vertex1.Position.Y), new Vect2(center.X, center.Y), isPositiveSweep);
                }
                else
                {
                    vertices.Add(new Vect2(
                                     polylineVertices.GetIVertex2D(i).Position.X,
                                     polylineVertices.GetIVertex2D(i).Position.Y));
                }
            }
            // Always added, which also ends every arc that runs into it; a bulge on it adds the
            // closing arc back to the first vertex. A single-vertex collection adds that vertex
            // twice; MakeSureFirstVertexIsNotRepeated then removes one.
            var lastVertex = polylineVertices.GetIVertex2D(polylineVertices.Count - 1);
            if (!Apx.IsZero(lastVertex.Bulge))
            {
                var firstVertex = polylineVertices.GetIVertex2D(0);
                bool isPositiveSweep = Apx.IsPositive(lastVertex.Bulge);
                Point2D center = DxfVertex2D.GetArcCenterFromEndPointsAndBulge(lastVertex.Position, firstVertex.Position, lastVertex.Bulge);
                AggregateSegmentation(vertices, new Vect2(lastVertex.Position.X, lastVertex.Position.Y), new Vect2(firstVertex.Position.X, firstVertex.Position.Y), new Vect2(center.X, center.Y), isPositiveSweep);
            }
            else
            {
                vertices.Add(new Vect2(lastVertex.Position.X, lastVertex.Position.Y));
            }
        }

        /// <summary>
        /// The hatch polyline-path counterpart of one step of the loop in AggregateSegmentation:
        /// zero bulge adds the position, otherwise arc points run from this vertex up to the next.
        /// </summary>
        private void AddSegmentFromVertexInfo(
            List<Vect2> currentLoop,
            DxfHatch.BoundaryPath.Polyline.Vertex currentVertex,
            DxfHatch.BoundaryPath.Polyline.Vertex nextVertex)
        {
            if (Apx.IsZero(currentVertex.Bulge))
            {
                currentLoop.Add(new Vect2(currentVertex.Position.X, currentVertex.Position.Y));
                return;
            }
            bool isPositiveSweep = Apx.IsPositive(currentVertex.Bulge);
            Point2D center = DxfVertex2D.GetArcCenterFromEndPointsAndBulge(currentVertex.Position, nextVertex.Position, currentVertex.Bulge);

            AggregateSegmentation(currentLoop, new Vect2(currentVertex.Position.X, currentVertex.Position.Y), new Vect2(nextVertex.Position.X, nextVertex.Position.Y), new Vect2(center.X, center.Y), isPositiveSweep);
        }

        /// <summary>
        /// Hatch styles other than Normal, Outer and Ignore are rejected; each accepted style needs
        /// a path that Visit(DxfHatch) can use as the main loop.
        /// </summary>
        private void CheckIslandDetectionStyle(DxfHatch hatch)
        {
            switch (hatch.HatchStyle)
            {
                case HatchStyle.Normal:
                    if (!hatch.BoundaryPaths.Any(b => b.IsExternal))
                    {
                        throw new ArgumentException(
                            "Failed to extract contour from hatch with island detection style 'Normal'. You need at least 1 'External' boundary path.",
                            "hatch");
                    }
                    break;
                case HatchStyle.Outer:
                    if (!hatch.BoundaryPaths.Any(b => b.IsOutermost))
                    {
                        throw new ArgumentException(
                            "Failed to extract contour from hatch with island detection style 'Outer'. You need at least 1 'Outermost' boundary path.",
                            "hatch");
                    }
                    break;
                case HatchStyle.Ignore:
                    if (!hatch.BoundaryPaths.Any())
                    {
                        throw new ArgumentException(
                            "Failed to extract contour from hatch with island detection style 'Ignore'. You need at least 1 boundary path.",
                            "hatch");
                    }
                    break;
                default:
                    throw new ArgumentException(
                        "Unknown hatch style!",
                        "hatch");
            }
        }

        /// <summary>
        /// Removes at most one trailing point, and only when it approximately equals the first.
        /// Example: a square given as five points ending on its start becomes four; lists of fewer
        /// than two points are left as they are.
        /// </summary>
        private static void MakeSureFirstVertexIsNotRepeated(IList<Vect2> currentLoop)
        {
            if (currentLoop.Count < 2)
            {
                return;
            }
            int lastIndex = currentLoop.Count - 1;
            if (currentLoop[0].ApproximateEquals(currentLoop[lastIndex]))
            {
                currentLoop.RemoveAt(lastIndex);
            }
        }
    }
}
