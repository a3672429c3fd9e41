using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welnevan.GenericPolygonClipping;
using Welnevan.Math.Geometry;
using Welnevan.Math.Topology;

namespace Welnevan.Math.LinearAlgebra
{
    /// <summary>
    /// A two dimensional vector of doubles (a point or a direction in the plane). Angles are in
    /// radians, measured counterclockwise from the positive x-axis. Row vectors: a point p is
    /// transformed by a Matrix3x3 m as p * m, with the translation in m31, m32.
    /// </summary>
    [Serializable]
    public struct Vect2 : IVector, IEquatable<Vect2>, IApproximateEquatable<Vect2>
    {
        public double x;
        public double y;

        #region Constants

        public static readonly Vect2 Zero = new Vect2(0, 0);
        public static readonly Vect2 One = new Vect2(1, 1);
        public static readonly Vect2 UnitX = new Vect2(1, 0);
        public static readonly Vect2 UnitY = new Vect2(0, 1);
        public static readonly Vect2 NaN = new Vect2(double.NaN, double.NaN);
        public static readonly Vect2 NaNValues = NaN;
        public static readonly Vect2 MinValues = new Vect2(double.MinValue, double.MinValue);
        public static readonly Vect2 MaxValues = new Vect2(double.MaxValue, double.MaxValue);

        #endregion

        #region Constructors

        public Vect2(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public Vect2(double xy) : this(xy, xy) { }

        public Vect2(Vect2 v) : this(v.x, v.y) { }

        /// <summary>
        /// The x and y of a 3-D vector.
        /// </summary>
        public Vect2(Vect3 v) : this(v.x, v.y) { }

        #endregion

        #region Properties

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }
        double IVector.Z { get { return 0; } }
        double IVector.W { get { return 0; } }
        public int DimensionCount { get { return 2; } }

        public double Length { get { return System.Math.Sqrt(x * x + y * y); } }
        public double LengthSquared { get { return x * x + y * y; } }

        /// <summary>
        /// Angle to the positive x-axis in [0, 2π); the zero vector gives 0.
        /// </summary>
        public double Angle { get { return GetAngle(this); } }

        public Vect2 Normalized { get { return Normalize(this); } }

        public bool IsNaN { get { return double.IsNaN(x) || double.IsNaN(y); } }

        /// <summary>
        /// True when a coordinate is NaN or infinite.
        /// </summary>
        public bool IsInvalid { get { return IsNaN || double.IsInfinity(x) || double.IsInfinity(y); } }

        /// <summary>
        /// The axis of the coordinate with the larger absolute value (X on a tie).
        /// </summary>
        public Axis MajorAxis { get { return System.Math.Abs(y) > System.Math.Abs(x) ? Axis.Y : Axis.X; } }

        public Vect2 Perpendicular { get { return new Vect2(-y, x); } }

        public double this[int idx]
        {
            get { return GetCoord(idx); }
            set { SetCoord(idx, value); }
        }

        #endregion

        #region Coordinates

        public double GetCoord(int idx)
        {
            switch (idx)
            {
                case 0: return x;
                case 1: return y;
                default: throw new ArgumentOutOfRangeException("idx");
            }
        }

        public double GetCoord(Axis axis) { return GetCoord((int)axis); }

        public void SetCoord(int idx, double value)
        {
            switch (idx)
            {
                case 0: x = value; break;
                case 1: y = value; break;
                default: throw new ArgumentOutOfRangeException("idx");
            }
        }

        /// <summary>
        /// The coordinate along a horizontal (x) or vertical (y) axis.
        /// </summary>
        public double CoordOnAxis(Orientation orientation)
        {
            return orientation == Orientation.Horizontal ? x : y;
        }

        /// <summary>
        /// A vector of length value along the horizontal (x) or vertical (y) axis.
        /// </summary>
        public static Vect2 CreateOnAxis(Orientation orientation, double value)
        {
            return orientation == Orientation.Horizontal ? new Vect2(value, 0) : new Vect2(0, value);
        }

        public double SquaredDistanceTo(IVector other)
        {
            double dx = x - other.X, dy = y - other.Y;
            return dx * dx + dy * dy;
        }

        public Vect3 ToVect3() { return new Vect3(x, y, 0); }

        public Vect3 ToVect3(double z) { return new Vect3(x, y, z); }

        public Vect2 DuplicateMe(object context) { return this; }

        #endregion

        #region Operators

        public static Vect2 operator +(Vect2 a, Vect2 b) { return new Vect2(a.x + b.x, a.y + b.y); }
        public static Vect2 operator -(Vect2 a, Vect2 b) { return new Vect2(a.x - b.x, a.y - b.y); }
        public static Vect2 operator -(Vect2 a) { return new Vect2(-a.x, -a.y); }
        public static Vect2 operator *(Vect2 a, double s) { return new Vect2(a.x * s, a.y * s); }
        public static Vect2 operator *(double s, Vect2 a) { return new Vect2(a.x * s, a.y * s); }
        public static Vect2 operator /(Vect2 a, double s) { return new Vect2(a.x / s, a.y / s); }

        /// <summary>
        /// The dot product.
        /// </summary>
        public static double operator *(Vect2 a, Vect2 b) { return a.x * b.x + a.y * b.y; }

        /// <summary>
        /// Transforms a point (with translation).
        /// </summary>
        public static Vect2 operator *(Vect2 v, Matrix3x3 m) { return m.HomogeneTransform(v); }

        public static bool operator ==(Vect2 a, Vect2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vect2 a, Vect2 b) { return !(a == b); }

        #endregion

        #region In-place operations

        public void Add(Vect2 v) { x += v.x; y += v.y; }

        public void Subtract(Vect2 v) { x -= v.x; y -= v.y; }

        public void Scale(double s) { x *= s; y *= s; }

        public void Negate() { x = -x; y = -y; }

        /// <summary>
        /// Rotates this vector in place counterclockwise by angle (radians) about the origin.
        /// </summary>
        public void Rotate(double angle) { this = Rotate(this, angle); }

        public void NormalizeInplace()
        {
            double l = Length;
            x /= l;
            y /= l;
        }

        public void Normalize() { NormalizeInplace(); }

        public bool NearZero(double eps) { return System.Math.Abs(x) < eps && System.Math.Abs(y) < eps; }

        #endregion

        #region Static vector functions

        public static double Dot(Vect2 a, Vect2 b) { return a.x * b.x + a.y * b.y; }
        public static double Dot(ref Vect2 a, ref Vect2 b) { return a.x * b.x + a.y * b.y; }

        /// <summary>
        /// The z-coordinate of the 3-D cross product: positive when b points to the left of a
        /// (counterclockwise from a), negative when to the right, 0 when parallel.
        /// </summary>
        public static double Cross(Vect2 a, Vect2 b) { return a.x * b.y - a.y * b.x; }
        public static double Cross(ref Vect2 a, ref Vect2 b) { return a.x * b.y - a.y * b.x; }

        /// <summary>
        /// The cross product, or 0 when it is zero within the tolerance.
        /// </summary>
        public static double Cross(Vect2 a, Vect2 b, ref ApproximateComparer apx)
        {
            double c = Cross(ref a, ref b);
            return apx.IsZero(c) ? 0 : c;
        }

        /// <summary>
        /// True when checkedVect points strictly to the left of (counterclockwise from) baseVect.
        /// </summary>
        public static bool IsLeft(Vect2 baseVect, Vect2 checkedVect) { return Cross(baseVect, checkedVect) > 0; }

        public static double GetLength(Vect2 v) { return v.Length; }
        public static double GetLength(ref Vect2 v) { return v.Length; }

        public static double Distance(Vect2 a, Vect2 b) { return System.Math.Sqrt(SquaredDistance(ref a, ref b)); }
        public static double Distance(ref Vect2 a, ref Vect2 b) { return System.Math.Sqrt(SquaredDistance(ref a, ref b)); }

        public static double SquaredDistance(Vect2 a, Vect2 b) { return SquaredDistance(ref a, ref b); }
        public static double SquaredDistance(ref Vect2 a, ref Vect2 b)
        {
            double dx = a.x - b.x, dy = a.y - b.y;
            return dx * dx + dy * dy;
        }

        /// <summary>
        /// The vector divided by its length; the zero vector gives NaN coordinates.
        /// </summary>
        public static Vect2 Normalize(Vect2 v)
        {
            double l = v.Length;
            return new Vect2(v.x / l, v.y / l);
        }

        public static Vect2 Normalize(ref Vect2 v) { return Normalize(v); }

        public static Vect2 MinCoords(Vect2 a, Vect2 b) { return new Vect2(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y)); }
        public static Vect2 MaxCoords(Vect2 a, Vect2 b) { return new Vect2(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y)); }

        public static Vect2 MinCoords(IEnumerable<Vect2> vs) { return vs.Aggregate(MaxValues, MinCoords); }
        public static Vect2 MaxCoords(IEnumerable<Vect2> vs) { return vs.Aggregate(MinValues, MaxCoords); }

        public static Vect2 MiddleBetween(Vect2 a, Vect2 b) { return new Vect2((a.x + b.x) * 0.5, (a.y + b.y) * 0.5); }

        /// <summary>
        /// Half of the vector from a to b: a + HalfwayVector(a, b) is the midpoint.
        /// </summary>
        public static Vect2 HalfwayVector(Vect2 a, Vect2 b) { return (b - a) * 0.5; }

        /// <summary>
        /// The angle of v to the positive x-axis in [0, 2π).
        /// </summary>
        public static double GetAngle(Vect2 v)
        {
            double a = System.Math.Atan2(v.y, v.x);
            return a < 0 ? a + BaseMath.TwoPI : a;
        }

        /// <summary>
        /// The angle by which from has to be turned counterclockwise to point along to, in [0, 2π).
        /// </summary>
        public static double EnclosingAngleCounterClockwise(Vect2 from, Vect2 to)
        {
            double a = System.Math.Atan2(Cross(ref from, ref to), Dot(ref from, ref to));
            return a < 0 ? a + BaseMath.TwoPI : a;
        }

        /// <summary>
        /// The unsigned angle between a and b in [0, π].
        /// </summary>
        public static double EnclosingAngle(Vect2 a, Vect2 b)
        {
            return System.Math.Abs(System.Math.Atan2(Cross(ref a, ref b), Dot(ref a, ref b)));
        }

        /// <summary>
        /// Rotates v counterclockwise by angle (radians) about the origin.
        /// </summary>
        public static Vect2 Rotate(Vect2 v, double angle)
        {
            double c = System.Math.Cos(angle), s = System.Math.Sin(angle);
            return new Vect2(v.x * c - v.y * s, v.x * s + v.y * c);
        }

        /// <summary>
        /// Rotates the point counterclockwise by angle (radians) about center.
        /// </summary>
        public static Vect2 Rotate(Vect2 point, Vect2 center, double angle)
        {
            return center + Rotate(point - center, angle);
        }

        public static Vect2 RotateCounterClockwise90(Vect2 v) { return new Vect2(-v.y, v.x); }

        public static Vect2 RotateClockwise90(Vect2 v) { return new Vect2(v.y, -v.x); }

        /// <summary>
        /// Transforms the point v by m (with translation).
        /// </summary>
        public static Vect2 Transform(Vect2 v, Matrix3x3 m) { return m.HomogeneTransform(v); }
        public static Vect2 Transform(Vect2 v, ref Matrix3x3 m) { return m.HomogeneTransform(v); }
        public static Vect2 Transform(ref Vect2 v, ref Matrix3x3 m) { return m.HomogeneTransform(v); }

        /// <summary>
        /// Transforms the direction v by m (without translation).
        /// </summary>
        public static Vect2 TransformNormal(Vect2 v, ref Matrix3x3 m) { return m.AffineTransformWithoutTranslation(v); }

        /// <summary>
        /// Reflects this vector across the line through the origin with the given direction.
        /// </summary>
        public Vect2 Mirror(Vect2 direction)
        {
            Vect2 d = Normalize(direction);
            return d * (2 * Dot(ref this, ref d)) - this;
        }

        /// <summary>
        /// The orthogonal projection of this point onto the (unbounded) line.
        /// </summary>
        public Vect2 ProjectToLine(LineBase2 line)
        {
            Vect2 p0 = line.GetAPoint();
            Vect2 d = line.DirectionVector;
            return p0 + d * (Dot(this - p0, d) / d.LengthSquared);
        }

        public bool IsParallelTo(Vect2 other) { return IsParallelTo(other, ref ApproximateComparer.Default); }

        public bool IsParallelTo(Vect2 other, ref ApproximateComparer apx)
        {
            return apx.IsZero(Cross(Normalize(this), Normalize(other)));
        }

        public bool IsPerpendicularTo(Vect2 other, ref ApproximateComparer apx)
        {
            return apx.IsZero(Dot(Normalize(this), Normalize(other)));
        }

        #endregion

        #region Sorting on lines

        /// <summary>
        /// Sorts the points by their position along the line from start towards end.
        /// </summary>
        public static List<Vect2> SortOnLine(Vect2 start, Vect2 end, IEnumerable<Vect2> points)
        {
            Vect2 dir = end - start;
            return points.OrderBy(p => Dot(p - start, dir)).ToList();
        }

        public static List<Vect2> SortOnLine(LineBase2 line, IEnumerable<Vect2> points)
        {
            Vect2 p0 = line.GetAPoint();
            Vect2 dir = line.DirectionVector;
            return points.OrderBy(p => Dot(p - p0, dir)).ToList();
        }

        /// <summary>
        /// Sorts collinear points in place along their line, by x when they spread more along x,
        /// else by y.
        /// </summary>
        public static void SortOnLine(Vect2[] points)
        {
            if (points.Length < 2)
                return;
            var min = MinCoords(points);
            var max = MaxCoords(points);
            if (max.x - min.x >= max.y - min.y)
                Array.Sort(points, new XComparer(1));
            else
                Array.Sort(points, new YComparer(1));
        }

        public static IComparer<TVertex> CreatePositionComparer<TVertex>(Vect2 direction, ref ApproximateComparer apx)
            where TVertex : IVertex2
        {
            // Same axis choice as LineBase2.CreatePositionComparer.
            if (apx.IsZero(direction.y) || ApproximateComparer.Default.IsGreater(System.Math.Abs(direction.x / direction.y), 1))
                return new XComparer<TVertex>(1);
            return new YComparer<TVertex>(1);
        }

        #endregion

        #region Polygon clipping

        public static PolygonClipping.Vertex ToPolygonClippingVertex(Vect2 v)
        {
            return new PolygonClipping.Vertex(v.x, v.y);
        }

        public static Vect2 FromPolygonClippingVertex(PolygonClipping.Vertex v)
        {
            return new Vect2(v.x, v.y);
        }

        /// <summary>
        /// A clipping polygon of one contour. A closing vertex that repeats the first is dropped.
        /// </summary>
        public static PolygonClipping.Polygon CreatePolygonClippingPolygon(IEnumerable<Vect2> vertices)
        {
            var list = vertices.ToList();
            if (list.Count > 1 && list[0] == list[list.Count - 1])
                list.RemoveAt(list.Count - 1);
            var contour = new PolygonClipping.VertexList
            {
                numVertices = list.Count,
                vertex = list.Select(ToPolygonClippingVertex).ToList()
            };
            var polygon = new PolygonClipping.Polygon();
            polygon.AddContour(contour, false);
            return polygon;
        }

        /// <summary>
        /// The vertices of a contour of the polygon (the first one by default), not closed by a
        /// repeated first vertex.
        /// </summary>
        public static List<Vect2> GetPolygonClippingPolygonContour(int contourIndex, PolygonClipping.Polygon polygon)
        {
            var contour = polygon.contour[contourIndex];
            return contour.vertex.Take(contour.numVertices).Select(FromPolygonClippingVertex).ToList();
        }

        public static List<Vect2> GetPolygonClippingPolygonContour(PolygonClipping.Polygon polygon)
        {
            return polygon.numContours == 0 ? new List<Vect2>() : GetPolygonClippingPolygonContour(0, polygon);
        }

        public static List<SimplePolygon2> GetPolygonClippingPolygonContours(PolygonClipping.Polygon polygon)
        {
            var result = new List<SimplePolygon2>(polygon.numContours);
            for (int i = 0; i < polygon.numContours; i++)
                result.Add(new SimplePolygon2(GetPolygonClippingPolygonContour(i, polygon)));
            return result;
        }

        #endregion

        #region Equality

        public bool Equals(Vect2 other) { return x.Equals(other.x) && y.Equals(other.y); }

        public override bool Equals(object obj) { return obj is Vect2 && Equals((Vect2)obj); }

        public override int GetHashCode() { return unchecked(x.GetHashCode() * 397 ^ y.GetHashCode()); }

        public bool EqualsExactly(Vect2 other) { return x == other.x && y == other.y; }
        public bool EqualsExactly(ref Vect2 other) { return x == other.x && y == other.y; }

        public bool ApproximateEquals(Vect2 other) { return ApproximateComparer.Default.Equals(ref this, ref other); }
        public bool ApproximateEquals(ref Vect2 other) { return ApproximateComparer.Default.Equals(ref this, ref other); }
        public bool ApproximateEquals(Vect2 other, ref ApproximateComparer apx) { return apx.Equals(ref this, ref other); }
        public bool ApproximateEquals(ref Vect2 other, ref ApproximateComparer apx) { return apx.Equals(ref this, ref other); }

        #endregion

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}; {1})", x, y);
        }

        public string ToString(IFormatProvider provider)
        {
            return string.Format(provider, "({0}; {1})", x, y);
        }

        public static string ToString(IEnumerable<Vect2> vs)
        {
            return "{" + string.Join(", ", vs.Select(v => v.ToString())) + "}";
        }

        #region Comparers

        /// <summary>
        /// Orders by x, then by y; sign -1 reverses the order.
        /// </summary>
        public class XComparer : IComparer<Vect2>
        {
            private readonly int _sign;
            public XComparer(int sign) { _sign = sign; }
            public XComparer() : this(1) { }
            public int Compare(Vect2 a, Vect2 b)
            {
                int c = a.x.CompareTo(b.x);
                return _sign * (c != 0 ? c : a.y.CompareTo(b.y));
            }
        }

        /// <summary>
        /// Orders by y, then by x; sign -1 reverses the order.
        /// </summary>
        public class YComparer : IComparer<Vect2>
        {
            private readonly int _sign;
            public YComparer(int sign) { _sign = sign; }
            public YComparer() : this(1) { }
            public int Compare(Vect2 a, Vect2 b)
            {
                int c = a.y.CompareTo(b.y);
                return _sign * (c != 0 ? c : a.x.CompareTo(b.x));
            }
        }

        public class XComparer<TVertex> : IComparer<TVertex> where TVertex : IVertex2
        {
            private readonly XComparer _cmp;
            public XComparer(int sign) { _cmp = new XComparer(sign); }
            public int Compare(TVertex a, TVertex b) { return _cmp.Compare(a.Position, b.Position); }
        }

        public class YComparer<TVertex> : IComparer<TVertex> where TVertex : IVertex2
        {
            private readonly YComparer _cmp;
            public YComparer(int sign) { _cmp = new YComparer(sign); }
            public int Compare(TVertex a, TVertex b) { return _cmp.Compare(a.Position, b.Position); }
        }

        /// <summary>
        /// Orders by x, then by y, treating coordinates within the comparer's tolerance as equal.
        /// </summary>
        public class XComparerApx : IComparer<Vect2>
        {
            private readonly ApproximateComparer _apx;
            public XComparerApx(ref ApproximateComparer apx) { _apx = apx; }
            public int Compare(Vect2 a, Vect2 b)
            {
                int c = _apx.Compare(a.x, b.x);
                return c != 0 ? c : _apx.Compare(a.y, b.y);
            }
        }

        /// <summary>
        /// Orders by y, then by x, treating coordinates within the comparer's tolerance as equal.
        /// </summary>
        public class YComparerApx : IComparer<Vect2>
        {
            private readonly ApproximateComparer _apx;
            public YComparerApx(ref ApproximateComparer apx) { _apx = apx; }
            public int Compare(Vect2 a, Vect2 b)
            {
                int c = _apx.Compare(a.y, b.y);
                return c != 0 ? c : _apx.Compare(a.x, b.x);
            }
        }

        /// <summary>
        /// Orders points by their angle about center, counterclockwise from startAngle; points
        /// at the same angle by their distance to center.
        /// </summary>
        public class CounterClockwiseComparer : IComparer<Vect2>
        {
            private readonly double _startAngle;
            private readonly Vect2 _center;

            public CounterClockwiseComparer(double startAngle, Vect2 center)
            {
                _startAngle = startAngle;
                _center = center;
            }

            private double AngleOf(Vect2 p)
            {
                double a = GetAngle(p - _center) - _startAngle;
                a %= BaseMath.TwoPI;
                return a < 0 ? a + BaseMath.TwoPI : a;
            }

            public int Compare(Vect2 a, Vect2 b)
            {
                int c = AngleOf(a).CompareTo(AngleOf(b));
                return c != 0 ? c : SquaredDistance(a, _center).CompareTo(SquaredDistance(b, _center));
            }
        }

        #endregion
    }
}
