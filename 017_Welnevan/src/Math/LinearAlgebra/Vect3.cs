using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Welnevan.Math.LinearAlgebra
{
    /// <summary>
    /// A three dimensional vector of doubles (a point or a direction in space). A blittable
    /// struct of exactly x, y, z, since callers pin it and hand it to native code. Row vectors:
    /// a point p is transformed by a Matrix4x4 m as p * m, with the translation in m41..m43.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Vect3 : IVector, IEquatable<Vect3>, IApproximateEquatable<Vect3>
    {
        public double x;
        public double y;
        public double z;

        #region Constants

        public static readonly Vect3 Zero = new Vect3(0, 0, 0);
        public static readonly Vect3 One = new Vect3(1, 1, 1);
        public static readonly Vect3 UnitX = new Vect3(1, 0, 0);
        public static readonly Vect3 UnitY = new Vect3(0, 1, 0);
        public static readonly Vect3 UnitZ = new Vect3(0, 0, 1);
        public static readonly Vect3 NaN = new Vect3(double.NaN, double.NaN, double.NaN);
        public static readonly Vect3 PositiveInfinities = new Vect3(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity);
        public static readonly Vect3 NegativeInfinities = new Vect3(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity);
        public static readonly Vect3 MinValues = new Vect3(double.MinValue, double.MinValue, double.MinValue);
        public static readonly Vect3 MaxValues = new Vect3(double.MaxValue, double.MaxValue, double.MaxValue);

        #endregion

        #region Constructors

        public Vect3(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vect3(double xyz) : this(xyz, xyz, xyz) { }

        public Vect3(Vect2 xy, double z) : this(xy.x, xy.y, z) { }

        public Vect3(Vect2 xy) : this(xy.x, xy.y, 0) { }

        public Vect3(Vect3 v) : this(v.x, v.y, v.z) { }

        public Vect3(double[] coords) : this(coords[0], coords[1], coords[2]) { }

        #endregion

        #region Properties

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }
        public double Z { get { return z; } set { z = value; } }
        double IVector.W { get { return 0; } }
        public int DimensionCount { get { return 3; } }

        public double Length { get { return System.Math.Sqrt(x * x + y * y + z * z); } }
        public double LengthSquared { get { return x * x + y * y + z * z; } }

        public Vect3 Normalized { get { return Normalize(this); } }

        public Vect2 XY { get { return new Vect2(x, y); } set { x = value.x; y = value.y; } }
        public Vect2 ToVect2() { return new Vect2(x, y); }
        public Vect2 XZ { get { return new Vect2(x, z); } }
        public Vect2 YZ { get { return new Vect2(y, z); } }

        /// <summary>
        /// The axis of the coordinate with the largest absolute value (ties prefer Z over Y over X).
        /// </summary>
        public Axis MajorAxis { get { return BaseMath.GetMaxCoordAxis(ref this); } }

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
                case 2: return z;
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
                case 2: z = value; break;
                default: throw new ArgumentOutOfRangeException("idx");
            }
        }

        public void SetCoord(Axis axis, double value) { SetCoord((int)axis, value); }

        public double SquaredDistanceTo(IVector other)
        {
            double dx = x - other.X, dy = y - other.Y, dz = z - other.Z;
            return dx * dx + dy * dy + dz * dz;
        }

        /// <summary>
        /// Drops the coordinate of the given axis: Z gives (x, y), Y gives (x, z), X gives (y, z).
        /// </summary>
        public Vect2 Project(Axis droppedAxis)
        {
            switch (droppedAxis)
            {
                case Axis.X: return new Vect2(y, z);
                case Axis.Y: return new Vect2(x, z);
                default: return new Vect2(x, y);
            }
        }

        public Vect3 AbsPerCoord() { return new Vect3(System.Math.Abs(x), System.Math.Abs(y), System.Math.Abs(z)); }

        public Vect4 ToVect4(double w) { return new Vect4(x, y, z, w); }

        #endregion

        #region Operators

        public static Vect3 operator +(Vect3 a, Vect3 b) { return new Vect3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vect3 operator -(Vect3 a, Vect3 b) { return new Vect3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vect3 operator -(Vect3 a) { return new Vect3(-a.x, -a.y, -a.z); }
        public static Vect3 operator *(Vect3 a, double s) { return new Vect3(a.x * s, a.y * s, a.z * s); }
        public static Vect3 operator *(double s, Vect3 a) { return new Vect3(a.x * s, a.y * s, a.z * s); }
        public static Vect3 operator /(Vect3 a, double s) { return new Vect3(a.x / s, a.y / s, a.z / s); }

        /// <summary>
        /// The dot product.
        /// </summary>
        public static double operator *(Vect3 a, Vect3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        /// <summary>
        /// The cross product.
        /// </summary>
        public static Vect3 operator |(Vect3 a, Vect3 b) { return Cross(ref a, ref b); }

        /// <summary>
        /// Transforms a point (homogeneous, with translation).
        /// </summary>
        public static Vect3 operator *(Vect3 v, Matrix4x4 m) { return m.HomogeneTransform(v); }

        public static bool operator ==(Vect3 a, Vect3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vect3 a, Vect3 b) { return !(a == b); }

        #endregion

        #region In-place operations

        public void Add(Vect3 v) { x += v.x; y += v.y; z += v.z; }
        public void Add(ref Vect3 v) { x += v.x; y += v.y; z += v.z; }

        public void Subtract(ref Vect3 v) { x -= v.x; y -= v.y; z -= v.z; }

        public void Scale(double s) { x *= s; y *= s; z *= s; }

        public void Negate() { x = -x; y = -y; z = -z; }

        public void NormalizeInplace()
        {
            double l = Length;
            x /= l;
            y /= l;
            z /= l;
        }

        public void Normalize() { NormalizeInplace(); }

        /// <summary>
        /// Rotates this vector in place counterclockwise (right-handed) by angle about axis.
        /// </summary>
        public void Rotate(double angle, Vect3 axis) { this = Rotate(this, angle, axis); }

        /// <summary>
        /// Rotates this point in place about the axis through offset.
        /// </summary>
        public void Rotate(double angle, Vect3 axis, Vect3 offset) { this = offset + Rotate(this - offset, angle, axis); }

        public void Rotate(double angle, Axis axis) { this = Rotate(this, angle, axis); }

        public void Rotate(double angle, Axis axis, Vect3 offset) { this = offset + Rotate(this - offset, angle, axis); }

        #endregion

        #region Static vector functions

        public static double Dot(Vect3 a, Vect3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static double Dot(ref Vect3 a, ref Vect3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        /// <summary>
        /// The right-handed cross product: Cross(UnitX, UnitY) is UnitZ.
        /// </summary>
        public static Vect3 Cross(Vect3 a, Vect3 b) { return Cross(ref a, ref b); }
        public static Vect3 Cross(ref Vect3 a, ref Vect3 b)
        {
            return new Vect3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        /// <summary>
        /// a · (b × c), the signed volume of the parallelepiped spanned by a, b and c.
        /// </summary>
        public Vect3 Cross(Vect3 other) { return Cross(ref this, ref other); }

        public static double TripleProduct(Vect3 a, Vect3 b, Vect3 c) { return Dot(a, Cross(ref b, ref c)); }

        public static double GetLength(Vect3 v) { return v.Length; }

        public static double Distance(Vect3 a, Vect3 b) { return System.Math.Sqrt(SquaredDistance(ref a, ref b)); }
        public static double Distance(ref Vect3 a, ref Vect3 b) { return System.Math.Sqrt(SquaredDistance(ref a, ref b)); }

        public static double SquaredDistance(Vect3 a, Vect3 b) { return SquaredDistance(ref a, ref b); }
        public static double SquaredDistance(ref Vect3 a, ref Vect3 b)
        {
            double dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return dx * dx + dy * dy + dz * dz;
        }

        /// <summary>
        /// The vector divided by its length; the zero vector gives NaN coordinates.
        /// </summary>
        public static Vect3 Normalize(Vect3 v)
        {
            double l = v.Length;
            return new Vect3(v.x / l, v.y / l, v.z / l);
        }

        public static Vect3 Normalize(ref Vect3 v) { return Normalize(v); }

        public static bool IsNaN(Vect3 v) { return double.IsNaN(v.x) || double.IsNaN(v.y) || double.IsNaN(v.z); }

        public static Vect3 MinCoords(Vect3 a, Vect3 b) { return new Vect3(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Min(a.z, b.z)); }
        public static Vect3 MaxCoords(Vect3 a, Vect3 b) { return new Vect3(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y), System.Math.Max(a.z, b.z)); }

        public static Vect3 Lerp(Vect3 a, Vect3 b, double t) { return a + (b - a) * t; }

        /// <summary>
        /// Transforms the point v by m (homogeneous, with translation).
        /// </summary>
        public static Vect3 Transform(Vect3 v, Matrix4x4 m) { return m.HomogeneTransform(v); }
        public static Vect3 Transform(Vect3 v, ref Matrix4x4 m) { return m.HomogeneTransform(v); }
        public static Vect3 Transform(ref Vect3 v, ref Matrix4x4 m) { return m.HomogeneTransform(v); }

        /// <summary>
        /// Transforms the direction v by m (without translation).
        /// </summary>
        public static Vect3 TransformNormal(Vect3 v, Matrix4x4 m) { return m.AffineTransformWithoutTranslation(v); }
        public static Vect3 TransformNormal(Vect3 v, ref Matrix4x4 m) { return m.AffineTransformWithoutTranslation(v); }

        /// <summary>
        /// Rotates v counterclockwise (right-handed) by angle (radians) about the axis through
        /// the origin (Rodrigues' formula).
        /// </summary>
        public static Vect3 Rotate(Vect3 v, double angle, Vect3 axis)
        {
            Vect3 k = Normalize(axis);
            double c = System.Math.Cos(angle), s = System.Math.Sin(angle);
            return v * c + Cross(ref k, ref v) * s + k * (Dot(ref k, ref v) * (1 - c));
        }

        public static Vect3 Rotate(Vect3 v, double angle, Axis axis)
        {
            return Rotate(v, angle, axis == Axis.X ? UnitX : axis == Axis.Y ? UnitY : UnitZ);
        }

        /// <summary>
        /// The unsigned angle between a and b in [0, π].
        /// </summary>
        public static double EnclosingAngle(Vect3 a, Vect3 b)
        {
            return System.Math.Atan2(Cross(ref a, ref b).Length, Dot(ref a, ref b));
        }

        /// <summary>
        /// The angle by which from has to be turned counterclockwise (right-handed) about axis to
        /// point along to, in [0, 2π). Both vectors are taken as projected on the plane normal to
        /// axis.
        /// </summary>
        public static double EnclosingAngleCounterClockwise(Vect3 from, Vect3 to, Vect3 axis)
        {
            Vect3 n = Normalize(axis);
            double a = System.Math.Atan2(Dot(Cross(ref from, ref to), n), Dot(ref from, ref to));
            return a < 0 ? a + BaseMath.TwoPI : a;
        }

        public bool IsParallelTo(Vect3 other) { return IsParallelTo(other, ref ApproximateComparer.Default); }

        public bool IsParallelTo(Vect3 other, ref ApproximateComparer apx)
        {
            return apx.IsZero(Cross(Normalize(this), Normalize(other)).Length);
        }

        public bool IsPerpendicularTo(Vect3 other) { return IsPerpendicularTo(other, ref ApproximateComparer.Default); }

        public bool IsPerpendicularTo(Vect3 other, ref ApproximateComparer apx)
        {
            return apx.IsZero(Dot(Normalize(this), Normalize(other)));
        }

        /// <summary>
        /// True when the two normals point the same way within the tolerance.
        /// </summary>
        public static bool EqualNormals(ref Vect3 a, ref Vect3 b, ref ApproximateComparer apx)
        {
            return apx.SameNormals(ref a, ref b);
        }

        #endregion

        #region Equality

        public bool Equals(Vect3 other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z); }

        public override bool Equals(object obj) { return obj is Vect3 && Equals((Vect3)obj); }

        public override int GetHashCode()
        {
            unchecked
            {
                return (x.GetHashCode() * 397 ^ y.GetHashCode()) * 397 ^ z.GetHashCode();
            }
        }

        public bool EqualsExactly(Vect3 other) { return x == other.x && y == other.y && z == other.z; }
        public bool EqualsExactly(ref Vect3 other) { return x == other.x && y == other.y && z == other.z; }

        public bool ApproximateEquals(Vect3 other) { return ApproximateComparer.Default.Equals(ref this, ref other); }
        public bool ApproximateEquals(ref Vect3 other) { return ApproximateComparer.Default.Equals(ref this, ref other); }
        public bool ApproximateEquals(Vect3 other, ref ApproximateComparer apx) { return apx.Equals(ref this, ref other); }

        #endregion

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}; {1}; {2})", x, y, z);
        }

        public string ToString(IFormatProvider provider)
        {
            return string.Format(provider, "({0}; {1}; {2})", x, y, z);
        }

        /// <summary>
        /// The coordinates in the numeric format given, e.g. "0.##".
        /// </summary>
        public string ToString(string format)
        {
            return "(" + x.ToString(format, CultureInfo.InvariantCulture) + "; " + y.ToString(format, CultureInfo.InvariantCulture) + "; " + z.ToString(format, CultureInfo.InvariantCulture) + ")";
        }
    }
}
