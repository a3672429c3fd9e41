using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welnevan.GenericPolygonClipping;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// A simple (not self-intersecting) polygon in the plane. Vertices is a closed ring: its last
    /// vertex repeats the first. Counterclockwise polygons have a positive signed area.
    /// </summary>
    public class SimplePolygon2 : GeometricObject2
    {
        private List<Vect2> mVertices;

        #region Constructors

        /// <summary>
        /// The polygon of the vertices; the ring is closed here unless lastRepeated says the last
        /// vertex already repeats the first.
        /// </summary>
        public SimplePolygon2(IEnumerable<Vect2> vertices, bool lastRepeated)
        {
            mVertices = vertices.ToList();
            if (!lastRepeated && mVertices.Count > 0)
                mVertices.Add(mVertices[0]);
        }

        /// <summary>
        /// The polygon of the vertices; the ring is closed here when the last vertex is not
        /// already the first.
        /// </summary>
        public SimplePolygon2(IEnumerable<Vect2> vertices)
        {
            mVertices = vertices.ToList();
            if (mVertices.Count > 0 && mVertices[0] != mVertices[mVertices.Count - 1])
                mVertices.Add(mVertices[0]);
        }

        public SimplePolygon2(params Vect2[] vertices) : this((IEnumerable<Vect2>)vertices) { }

        public SimplePolygon2(IRegion2 region) : this(region.Vertices.Select(v => v.Position)) { }

        private SimplePolygon2(List<Vect2> closedRing, int _)
        {
            mVertices = closedRing;
        }

        /// <summary>
        /// A polygon over the given closed ring, without copying it.
        /// </summary>
        public static SimplePolygon2 WrapVertexList(List<Vect2> closedRing) { return new SimplePolygon2(closedRing, 0); }

        public static SimplePolygon2 WrapVertexList(IEnumerable<Vect2> closedRing) { return new SimplePolygon2(closedRing.ToList(), 0); }

        #endregion

        #region Vertices

        /// <summary>
        /// The closed ring of vertices (the last repeats the first).
        /// </summary>
        public IList<Vect2> Vertices { get { return mVertices; } }

        public int VertexCountFirstNotRepeated { get { return System.Math.Max(0, mVertices.Count - 1); } }

        public Vect2[] GetVerticesFirstNotRepeated() { return mVertices.Take(VertexCountFirstNotRepeated).ToArray(); }

        public IEnumerable<LineSegment2> ContourLines { get { return EnumerateEdgeSegments(mVertices); } }

        /// <summary>
        /// The edges of a closed ring of vertices.
        /// </summary>
        public static IEnumerable<LineSegment2> EnumerateEdgeSegments(IList<Vect2> verticesFirstRepeated)
        {
            for (int i = 0; i + 1 < verticesFirstRepeated.Count; i++)
                yield return new LineSegment2(verticesFirstRepeated[i], verticesFirstRepeated[i + 1]);
        }

        public Vect2 FindNearestApex(Vect2 p)
        {
            return mVertices.OrderBy(v => Vect2.SquaredDistance(v, p)).First();
        }

        #endregion

        #region Area and orientation

        /// <summary>
        /// Positive for counterclockwise, negative for clockwise vertex order.
        /// </summary>
        public double SignedArea { get { return mVertices.SignedPolygonAreaLastNotRepeated(); } }

        public double Area { get { return System.Math.Abs(SignedArea); } }

        public bool IsClockwise { get { return SignedArea < 0; } }

        public bool IsCounterClockwise { get { return SignedArea > 0; } }

        public double Circumference { get { return mVertices.PolygonCircumferenceLastNotRepeated(); } }

        public void SetVerticesToCounterClockwise()
        {
            if (IsClockwise)
                mVertices.Reverse();
        }

        public void SetVerticesToClockwise()
        {
            if (IsCounterClockwise)
                mVertices.Reverse();
        }

        /// <summary>
        /// The center of mass of the polygon's area; the vertex average when the area is zero.
        /// </summary>
        public Vect2 Centroid
        {
            get
            {
                double a = 0, cx = 0, cy = 0;
                for (int i = 0; i + 1 < mVertices.Count; i++)
                {
                    Vect2 p = mVertices[i], q = mVertices[i + 1];
                    double cross = p.x * q.y - q.x * p.y;
                    a += cross;
                    cx += (p.x + q.x) * cross;
                    cy += (p.y + q.y) * cross;
                }
                if (a == 0)
                {
                    var verts = GetVerticesFirstNotRepeated();
                    return verts.Aggregate(Vect2.Zero, (s, v) => s + v) / verts.Length;
                }
                return new Vect2(cx / (3 * a), cy / (3 * a));
            }
        }

        #endregion

        #region Point in polygon

        /// <summary>
        /// True when p lies inside the closed ring or on its border (within the tolerance).
        /// </summary>
        public static bool ContainsPoint(IList<Vect2> verticesFirstRepeated, Vect2 p, ref ApproximateComparer apx)
        {
            return OnBorder(verticesFirstRepeated, p, ref apx) || WindsAround(verticesFirstRepeated, p);
        }

        /// <summary>
        /// True when p lies inside the closed ring and not on its border (within the tolerance).
        /// </summary>
        public static bool ContainsPointInside(IList<Vect2> verticesFirstRepeated, Vect2 p, ref ApproximateComparer apx)
        {
            return !OnBorder(verticesFirstRepeated, p, ref apx) && WindsAround(verticesFirstRepeated, p);
        }

        private static bool OnBorder(IList<Vect2> ring, Vect2 p, ref ApproximateComparer apx)
        {
            for (int i = 0; i + 1 < ring.Count; i++)
                if (LineSegment2.ContainsPoint(ring[i], ring[i + 1], p, false, ref apx))
                    return true;
            return false;
        }

        /// <summary>
        /// The crossing rule: a horizontal ray from p crosses the ring an odd number of times.
        /// </summary>
        private static bool WindsAround(IList<Vect2> ring, Vect2 p)
        {
            bool inside = false;
            for (int i = 0; i + 1 < ring.Count; i++)
            {
                Vect2 a = ring[i], b = ring[i + 1];
                if ((a.y > p.y) != (b.y > p.y) && p.x < a.x + (p.y - a.y) * (b.x - a.x) / (b.y - a.y))
                    inside = !inside;
            }
            return inside;
        }

        public override bool ContainsPoint(Vect2 p) { return ContainsPoint(mVertices, p, ref ApproximateComparer.Default); }

        public bool ContainsPoint(Vect2 p, ref ApproximateComparer apx) { return ContainsPoint(mVertices, p, ref apx); }

        public bool ContainsPointInside(Vect2 p, ref ApproximateComparer apx) { return ContainsPointInside(mVertices, p, ref apx); }

        /// <summary>
        /// True when p lies inside and farther than eps from the border.
        /// </summary>
        public bool ContainsStrict(Vect2 p, double eps)
        {
            return WindsAround(mVertices, p) && Distance(p) > eps;
        }

        #endregion

        #region Distance

        public override AABB2 BoundingBox { get { return new AABB2(mVertices); } }

        public Vect2 GetClosestPointOnContour(Vect2 p)
        {
            Vect2 best = p;
            double bestDist = double.PositiveInfinity;
            foreach (var edge in ContourLines)
            {
                Vect2 c = edge.GetClosesPointTo(p);
                double d = Vect2.SquaredDistance(c, p);
                if (d < bestDist)
                {
                    bestDist = d;
                    best = c;
                }
            }
            return best;
        }

        /// <summary>
        /// The distance to the contour.
        /// </summary>
        public override double Distance(Vect2 p) { return Vect2.Distance(GetClosestPointOnContour(p), p); }

        public override double SquaredDistance(Vect2 p) { return Vect2.SquaredDistance(GetClosestPointOnContour(p), p); }

        public override bool Snap(Vect2 p, double eps, out Vect2 snapPoint)
        {
            snapPoint = GetClosestPointOnContour(p);
            return Vect2.Distance(snapPoint, p) <= eps;
        }

        #endregion

        #region Transformations

        public override GeometricObject2 Clone() { return new SimplePolygon2(mVertices, true); }

        public override void Transform(ref Matrix3x3 trans)
        {
            trans.HomogeneTransformAllInplace(mVertices);
        }

        /// <summary>
        /// Reflects the polygon across the axis in place; the vertex order is reversed so the
        /// orientation stays the same.
        /// </summary>
        public void Mirror(LineBase2 axis)
        {
            for (int i = 0; i < mVertices.Count; i++)
                mVertices[i] = axis.Mirror(mVertices[i]);
            mVertices.Reverse();
        }

        #endregion

        #region Simplification

        /// <summary>
        /// Drops vertices that repeat their predecessor and vertices on the straight line between
        /// their neighbours (within the tolerance), unless told to keep them.
        /// </summary>
        public void SimplifyInplace(ref ApproximateComparer apx, bool keepCollinearVertices = false, bool keepDuplicateVertices = false)
        {
            mVertices = Simplify(mVertices, ref apx, keepCollinearVertices, keepDuplicateVertices).ToList();
        }

        /// <summary>
        /// The simplified closed ring of the vertices (see SimplifyInplace); firstRepeated tells
        /// whether the input ring is already closed.
        /// </summary>
        public static Vect2[] Simplify(IList<Vect2> vertices, bool firstRepeated)
        {
            var ring = firstRepeated ? vertices : vertices.Concat(vertices.Take(1)).ToList();
            return Simplify(ring, ref ApproximateComparer.Default, false, false);
        }

        private static Vect2[] Simplify(IList<Vect2> ring, ref ApproximateComparer apx, bool keepCollinear, bool keepDuplicates)
        {
            var open = ring.Take(System.Math.Max(0, ring.Count - 1)).ToList();
            if (!keepDuplicates)
            {
                var apxCopy = apx;
                var distinct = new List<Vect2>();
                foreach (var v in open)
                    if (distinct.Count == 0 || !apxCopy.Equals(v, distinct[distinct.Count - 1]))
                        distinct.Add(v);
                while (distinct.Count > 1 && apxCopy.Equals(distinct[0], distinct[distinct.Count - 1]))
                    distinct.RemoveAt(distinct.Count - 1);
                open = distinct;
            }
            if (!keepCollinear)
            {
                bool removed = true;
                while (removed && open.Count > 2)
                {
                    removed = false;
                    for (int i = 0; i < open.Count && open.Count > 2; i++)
                    {
                        Vect2 prev = open[(i + open.Count - 1) % open.Count], next = open[(i + 1) % open.Count];
                        if (LineSegment2.ContainsPoint(prev, next, open[i], false, ref apx))
                        {
                            open.RemoveAt(i);
                            removed = true;
                            i--;
                        }
                    }
                }
            }
            if (open.Count > 0)
                open.Add(open[0]);
            return open.ToArray();
        }

        #endregion

        #region Clipping and cutting

        /// <summary>
        /// The outer polygon less the holes: every contour of the result, outlines and holes.
        /// </summary>
        public static List<SimplePolygon2> ClipPoly(SimplePolygon2 outer, IEnumerable<SimplePolygon2> holes)
        {
            var clipping = new PolygonClipping();
            var result = Vect2.CreatePolygonClippingPolygon(outer.Vertices);
            foreach (var hole in holes)
            {
                var subtrahend = Vect2.CreatePolygonClippingPolygon(hole.Vertices);
                var difference = new PolygonClipping.Polygon();
                clipping.PolygonClip(PolygonClipping.Operation.Difference, ref result, ref subtrahend, ref difference);
                result = difference;
            }
            return Vect2.GetPolygonClippingPolygonContours(result);
        }

        /// <summary>
        /// The points where the line (segment, ray) crosses or touches the contour, sorted along
        /// the line's direction when sort is set.
        /// </summary>
        public List<Vect2> ContourIntersecions(LineBase2 line, bool sort, ref ApproximateComparer apx)
        {
            var points = new List<Vect2>();
            foreach (var edge in ContourLines)
            {
                var isec = line.Intersect(edge, ref apx);
                if (isec.IntersectionType == IntersectionType.Point)
                    points.Add(isec.GetVect2());
                else if (isec.IntersectionType == IntersectionType.LineSegment)
                {
                    var s = isec.GetLineSegment2();
                    points.Add(s.Start);
                    points.Add(s.End);
                }
            }
            var apxCopy = apx;
            var distinct = new List<Vect2>();
            foreach (var p in points)
                if (!distinct.Any(d => apxCopy.Equals(d, p)))
                    distinct.Add(p);
            return sort ? Vect2.SortOnLine(line, distinct) : distinct;
        }

        /// <summary>
        /// The pieces of the line that lie inside the polygon. A segment is cut at its own ends;
        /// with cutAtlastSegment false, and for lines and rays, the pieces run to the contour.
        /// </summary>
        public List<LineSegment2> CutByContour(LineBase2 line, bool cutAtlastSegment = true)
        {
            var apx = ApproximateComparer.Default;
            var carrier = line is LineSegment2 ? new Line2((LineSegment2)line) : line is Ray2 ? new Line2((LineSegment2)(Ray2)line) : (Line2)line;
            var points = ContourIntersecions(carrier, true, ref apx);
            var ray = line as Ray2;
            var segment = line as LineSegment2;
            Vect2 origin = ray != null ? ray.Start : segment != null ? segment.Start : carrier.GetAPoint();
            Vect2 dir = line.DirectionVector;
            double lo = double.NegativeInfinity, hi = double.PositiveInfinity;
            if (ray != null || segment != null)
                lo = 0;
            if (segment != null && cutAtlastSegment)
                hi = 1;

            var pieces = new List<LineSegment2>();
            for (int i = 0; i + 1 < points.Count; i++)
            {
                Vect2 a = points[i], b = points[i + 1];
                if (!ContainsPointInside(Vect2.MiddleBetween(a, b), ref apx))
                    continue;
                double ta = Vect2.Dot(a - origin, dir) / dir.LengthSquared;
                double tb = Vect2.Dot(b - origin, dir) / dir.LengthSquared;
                ta = System.Math.Max(ta, lo);
                tb = System.Math.Min(tb, hi);
                if (apx.IsGreater(tb * dir.Length, ta * dir.Length))
                    pieces.Add(new LineSegment2(origin + dir * ta, origin + dir * tb));
            }
            return pieces;
        }

        /// <summary>
        /// The pieces of the arc that lie inside the polygon, in the arc's direction.
        /// </summary>
        public List<Arc> CutByContour(Arc arc)
        {
            var apx = ApproximateComparer.Default;
            var angles = new List<double> { 0, arc.SweepAngle };
            foreach (var edge in ContourLines)
            {
                var isec = arc.Intersect(edge, ref apx);
                var points = new List<Vect2>();
                if (isec.IntersectionType == IntersectionType.Point)
                    points.Add(isec.GetVect2());
                else if (isec.IntersectionType == IntersectionType.LineSegment)
                {
                    points.Add(isec.GetLineSegment2().Start);
                    points.Add(isec.GetLineSegment2().End);
                }
                foreach (var p in points)
                {
                    double a = (p - arc.Center).Angle - arc.StartAngle;
                    a %= BaseMath.TwoPI;
                    if (a < 0)
                        a += BaseMath.TwoPI;
                    if (a <= arc.SweepAngle)
                        angles.Add(a);
                }
            }
            angles.Sort();
            var pieces = new List<Arc>();
            for (int i = 0; i + 1 < angles.Count; i++)
            {
                double sweep = angles[i + 1] - angles[i];
                if (apx.IsZero(sweep * arc.Radius))
                    continue;
                if (ContainsPointInside(arc.PointAtAngle(arc.StartAngle + angles[i] + sweep / 2), ref apx))
                    pieces.Add(new Arc(arc.Center, arc.Radius, arc.StartAngle + angles[i], sweep));
            }
            return pieces;
        }

        /// <summary>
        /// True when the incoming segment and the outgoing segment overlap on a common piece.
        /// </summary>
        public static bool IncomingLinePointOneIsCovered(LineSegment2 incoming, LineSegment2 outgoing)
        {
            return IntersectionUtil.Intersect(incoming, outgoing).IntersectionType == IntersectionType.LineSegment;
        }

        /// <summary>
        /// The polygon with each edge moved outward (to the right of a counterclockwise ring) by
        /// its offset; negative offsets move inward. offsets[i] belongs to the edge from vertex i
        /// to vertex i + 1.
        /// </summary>
        public IEnumerable<SimplePolygon2> OffsetedPolygons(IList<double> offsets)
        {
            var verts = GetVerticesFirstNotRepeated();
            int n = verts.Length;
            double sign = IsClockwise ? -1 : 1;
            var lines = new Line2[n];
            for (int i = 0; i < n; i++)
            {
                Vect2 d = verts[(i + 1) % n] - verts[i];
                Vect2 outward = Vect2.Normalize(new Vect2(d.y, -d.x)) * sign;
                lines[i] = new Line2(verts[i] + outward * offsets[i % offsets.Count], d);
            }
            var result = new List<Vect2>(n);
            for (int i = 0; i < n; i++)
            {
                var isec = IntersectionUtil.Intersect(lines[(i + n - 1) % n], lines[i]);
                if (isec.IntersectionType != IntersectionType.Point)
                    throw new MathAlgorithmException("Adjacent edges of the polygon are parallel.");
                result.Add(isec.GetVect2());
            }
            return new[] { new SimplePolygon2(result) };
        }

        #endregion

        /// <summary>
        /// True when both polygons have the same vertices in the same cyclic order, in either
        /// direction, within the tolerance.
        /// </summary>
        public bool HasApproximateEqualGeometry(SimplePolygon2 other, ref ApproximateComparer apx)
        {
            var a = GetVerticesFirstNotRepeated();
            var b = other.GetVerticesFirstNotRepeated();
            if (a.Length != b.Length)
                return false;
            if (a.Length == 0)
                return true;
            for (int start = 0; start < b.Length; start++)
            {
                if (!apx.Equals(a[0], b[start]))
                    continue;
                bool forward = true, backward = true;
                for (int i = 0; i < a.Length && (forward || backward); i++)
                {
                    forward &= apx.Equals(a[i], b[(start + i) % b.Length]);
                    backward &= apx.Equals(a[i], b[(start - i + b.Length) % b.Length]);
                }
                if (forward || backward)
                    return true;
            }
            return false;
        }

        public override string ToString()
        {
            return "SimplePolygon2" + Vect2.ToString(GetVerticesFirstNotRepeated());
        }
    }
}
