using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// An axis-aligned bounding box in the plane, from Min to Max (y up). Invalid is the empty
    /// box: Min is +∞ and Max is −∞, so a union with it gives the other operand.
    /// </summary>
    [Serializable]
    public struct AABB2 : IEquatable<AABB2>, IApproximateEquatable<AABB2>
    {
        public Vect2 Min;
        public Vect2 Max;

        public static readonly AABB2 Invalid = new AABB2 { Min = new Vect2(double.PositiveInfinity), Max = new Vect2(double.NegativeInfinity) };
        public static readonly AABB2 Zero = new AABB2(Vect2.Zero, Vect2.Zero);

        #region Constructors

        /// <summary>
        /// The box spanned by two corners (in any order).
        /// </summary>
        public AABB2(Vect2 a, Vect2 b)
        {
            Min = Vect2.MinCoords(a, b);
            Max = Vect2.MaxCoords(a, b);
        }

        public AABB2(double minX, double minY, double maxX, double maxY) : this(new Vect2(minX, minY), new Vect2(maxX, maxY)) { }

        /// <summary>
        /// The box around the points; no points give Invalid.
        /// </summary>
        public AABB2(IEnumerable<Vect2> points)
        {
            Min = Invalid.Min;
            Max = Invalid.Max;
            foreach (var p in points)
                UnionWith(p);
        }

        /// <summary>
        /// The box around the vertices' positions.
        /// </summary>
        public AABB2(IEnumerable<IVertex2> vertices) : this(vertices.Select(v => v.Position)) { }

        #endregion

        #region Properties

        public double Width { get { return Max.x - Min.x; } }
        public double Height { get { return Max.y - Min.y; } }
        public double Area { get { return Width * Height; } }
        public Vect2 Size { get { return Max - Min; } }
        public Vect2 Center { get { return (Min + Max) * 0.5; } }
        public double AverageSize { get { return (Width + Height) * 0.5; } }
        public double DiagonalLength { get { return Vect2.Distance(Min, Max); } }

        public Vect2 TopLeft { get { return new Vect2(Min.x, Max.y); } }
        public Vect2 TopRight { get { return Max; } }
        public Vect2 BottomLeft { get { return Min; } }
        public Vect2 BottomRight { get { return new Vect2(Max.x, Min.y); } }

        /// <summary>
        /// The corners counterclockwise from Min.
        /// </summary>
        public Vect2[] Corners { get { return new[] { Min, BottomRight, Max, TopLeft }; } }

        public bool IsValid { get { return Min.x <= Max.x && Min.y <= Max.y; } }

        /// <summary>
        /// True when the box has no extent along x or y (default tolerance).
        /// </summary>
        public bool InfinitesimallyThin
        {
            get { return ApproximateComparer.Default.IsZero(Width) || ApproximateComparer.Default.IsZero(Height); }
        }

        #endregion

        #region Union

        public void UnionWith(ref Vect2 p)
        {
            Min = Vect2.MinCoords(Min, p);
            Max = Vect2.MaxCoords(Max, p);
        }

        public void UnionWith(Vect2 p) { UnionWith(ref p); }

        public void UnionWith(AABB2 other)
        {
            Min = Vect2.MinCoords(Min, other.Min);
            Max = Vect2.MaxCoords(Max, other.Max);
        }

        public void UnionWith(ref AABB2 other) { UnionWith(other); }

        public static AABB2 Union(AABB2 a, AABB2 b)
        {
            a.UnionWith(b);
            return a;
        }

        /// <summary>
        /// The box around all boxes; no boxes give Invalid.
        /// </summary>
        public static AABB2 Union(IEnumerable<AABB2> boxes)
        {
            var r = Invalid;
            foreach (var b in boxes)
                r.UnionWith(b);
            return r;
        }

        #endregion

        #region Intersection

        /// <summary>
        /// True when the boxes overlap or touch.
        /// </summary>
        public bool Intersect(AABB2 other)
        {
            return Min.x <= other.Max.x && other.Min.x <= Max.x && Min.y <= other.Max.y && other.Min.y <= Max.y;
        }

        public bool Intersect(ref AABB2 other) { return Intersect(other); }

        public static bool Intersect(ref AABB2 a, ref AABB2 b, ref ApproximateComparer apx) { return a.Intersect(b, ref apx); }

        public bool Intersect(AABB2 other, ref ApproximateComparer apx)
        {
            return apx.IsLessOrEqual(Min.x, other.Max.x) && apx.IsLessOrEqual(other.Min.x, Max.x)
                && apx.IsLessOrEqual(Min.y, other.Max.y) && apx.IsLessOrEqual(other.Min.y, Max.y);
        }

        /// <summary>
        /// The common box of a and b; Invalid when they do not overlap.
        /// </summary>
        public static AABB2 Intersection(AABB2 a, AABB2 b)
        {
            var r = new AABB2 { Min = Vect2.MaxCoords(a.Min, b.Min), Max = Vect2.MinCoords(a.Max, b.Max) };
            return r.IsValid ? r : Invalid;
        }

        #endregion

        #region Containment

        /// <summary>
        /// True when p lies in the box or on its border.
        /// </summary>
        public bool Contains(Vect2 p)
        {
            return p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y;
        }

        /// <summary>
        /// True when p lies in the box grown by eps on every side.
        /// </summary>
        public bool Contains(Vect2 p, double eps)
        {
            return p.x >= Min.x - eps && p.x <= Max.x + eps && p.y >= Min.y - eps && p.y <= Max.y + eps;
        }

        public bool Contains(Vect2 p, ref ApproximateComparer apx) { return Contains(p, apx.Eps); }

        public bool Contains(AABB2 other) { return Contains(other.Min) && Contains(other.Max); }

        /// <summary>
        /// True when p lies strictly inside the box, farther than the tolerance from the border.
        /// </summary>
        public bool ContainsInside(Vect2 p, ref ApproximateComparer apx)
        {
            return apx.IsGreater(p.x, Min.x) && apx.IsLess(p.x, Max.x) && apx.IsGreater(p.y, Min.y) && apx.IsLess(p.y, Max.y);
        }

        public bool ContainsSegment(LineSegment2 segment) { return Contains(segment.Start) && Contains(segment.End); }

        #endregion

        /// <summary>
        /// The extent of the box along the x-axis (horizontal) or the y-axis (vertical).
        /// </summary>
        public Interval IntervalOnAxis(Orientation orientation)
        {
            return orientation == Orientation.Horizontal ? new Interval(Min.x, Max.x) : new Interval(Min.y, Max.y);
        }

        public Interval IntervalOnAxis(Axis axis) { return axis == Axis.X ? new Interval(Min.x, Max.x) : new Interval(Min.y, Max.y); }

        /// <summary>
        /// The box as a counterclockwise polygon.
        /// </summary>
        public SimplePolygon2 ToPolygon() { return new SimplePolygon2(Corners); }

        /// <summary>
        /// The box around the transformed corners.
        /// </summary>
        public AABB2 Transform(ref Matrix3x3 m)
        {
            var mm = m;
            return new AABB2(Corners.Select(c => mm.HomogeneTransform(c)));
        }

        #region Equality

        public bool Equals(AABB2 other) { return Min == other.Min && Max == other.Max; }

        public override bool Equals(object obj) { return obj is AABB2 && Equals((AABB2)obj); }

        public override int GetHashCode() { return unchecked(Min.GetHashCode() * 397 ^ Max.GetHashCode()); }

        public bool ApproximateEquals(AABB2 other) { return ApproximateEquals(other, ref ApproximateComparer.Default); }

        public bool ApproximateEquals(AABB2 other, ref ApproximateComparer apx)
        {
            return apx.Equals(ref Min, ref other.Min) && apx.Equals(ref Max, ref other.Max);
        }

        public bool ApproximateEquals(ref AABB2 other, ref ApproximateComparer apx) { return ApproximateEquals(other, ref apx); }

        #endregion

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0} - {1}]", Min, Max);
        }
    }
}
