using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.LinearAlgebra
{
    /// <summary>
    /// A three dimensional vector of floats (a point, a direction or an RGB colour), the float
    /// twin of Vect3. A blittable struct of exactly x, y, z, since callers pin it and hand arrays
    /// of it to native code. Row vectors: a point p is transformed by a Matrix4F m as p * m, with
    /// the translation in m41..m43.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Vect3F : IEquatable<Vect3F>, IApproximateEquatableF<Vect3F>
    {
        public float x;
        public float y;
        public float z;

        #region Constants

        public static readonly Vect3F Zero = new Vect3F(0, 0, 0);
        public static readonly Vect3F One = new Vect3F(1, 1, 1);
        public static readonly Vect3F UnitX = new Vect3F(1, 0, 0);
        public static readonly Vect3F UnitY = new Vect3F(0, 1, 0);
        public static readonly Vect3F UnitZ = new Vect3F(0, 0, 1);
        public static readonly Vect3F NaN = new Vect3F(float.NaN, float.NaN, float.NaN);
        public static readonly Vect3F MinValues = new Vect3F(float.MinValue, float.MinValue, float.MinValue);
        public static readonly Vect3F MaxValues = new Vect3F(float.MaxValue, float.MaxValue, float.MaxValue);

        #endregion

        #region Constructors

        public Vect3F(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vect3F(float xyz) : this(xyz, xyz, xyz) { }

        public Vect3F(double x, double y, double z) : this((float)x, (float)y, (float)z) { }

        public Vect3F(Vect2F xy, float z) : this(xy.x, xy.y, z) { }

        public Vect3F(Vect2F xy) : this(xy.x, xy.y, 0) { }

        public Vect3F(Vect3 v) : this((float)v.x, (float)v.y, (float)v.z) { }

        public Vect3F(float[] coords) : this(coords[0], coords[1], coords[2]) { }

        #endregion

        #region Properties

        public float X { get { return x; } set { x = value; } }
        public float Y { get { return y; } set { y = value; } }
        public float Z { get { return z; } set { z = value; } }

        public float Length { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }
        public float LengthSquared { get { return x * x + y * y + z * z; } }

        public Vect3F Normalized { get { return Normalize(this); } }

        public Vect2F XY { get { return new Vect2F(x, y); } set { x = value.x; y = value.y; } }
        public Vect2F XZ { get { return new Vect2F(x, z); } }
        public Vect2F YZ { get { return new Vect2F(y, z); } }

        /// <summary>
        /// The axis of the coordinate with the largest absolute value (ties prefer Z over Y over X).
        /// </summary>
        public Axis MajorAxis { get { return MathX.GetMaxCoordAxis(ref this); } }

        public float this[int idx]
        {
            get { return GetCoord(idx); }
            set { SetCoord(idx, value); }
        }

        #endregion

        #region Coordinates

        public float GetCoord(int idx)
        {
            switch (idx)
            {
                case 0: return x;
                case 1: return y;
                case 2: return z;
                default: throw new ArgumentOutOfRangeException("idx");
            }
        }

        public float GetCoord(Axis axis) { return GetCoord((int)axis); }

        public void SetCoord(int idx, float value)
        {
            switch (idx)
            {
                case 0: x = value; break;
                case 1: y = value; break;
                case 2: z = value; break;
                default: throw new ArgumentOutOfRangeException("idx");
            }
        }

        public void SetCoord(Axis axis, float value) { SetCoord((int)axis, value); }

        /// <summary>
        /// Drops the coordinate of the given axis: Z gives (x, y), Y gives (x, z), X gives (y, z).
        /// </summary>
        public Vect2F Project(Axis droppedAxis)
        {
            switch (droppedAxis)
            {
                case Axis.X: return new Vect2F(y, z);
                case Axis.Y: return new Vect2F(x, z);
                default: return new Vect2F(x, y);
            }
        }

        public Vect3F AbsPerCoord() { return new Vect3F(System.Math.Abs(x), System.Math.Abs(y), System.Math.Abs(z)); }

        public Vect4F ToVect4F(float w) { return new Vect4F(x, y, z, w); }

        public Vect3 ToVect3() { return new Vect3(x, y, z); }

        public Vect3F ToVect3F() { return this; }

        public Vect2F ToVect2F() { return new Vect2F(x, y); }

        #endregion

        #region Conversions

        public static implicit operator Vect3(Vect3F v) { return new Vect3(v.x, v.y, v.z); }

        public static implicit operator Vect3F(Vect3 v) { return new Vect3F((float)v.x, (float)v.y, (float)v.z); }

        public static Vect3F[] ToVect3FArray(IList<Vect3> vs)
        {
            var result = new Vect3F[vs.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = vs[i];
            return result;
        }

        public static Vect3[] ToVect3Array(IList<Vect3F> vs)
        {
            var result = new Vect3[vs.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = vs[i];
            return result;
        }

        #endregion

        #region Operators

        public static Vect3F operator +(Vect3F a, Vect3F b) { return new Vect3F(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vect3F operator -(Vect3F a, Vect3F b) { return new Vect3F(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vect3F operator -(Vect3F a) { return new Vect3F(-a.x, -a.y, -a.z); }
        public static Vect3F operator *(Vect3F a, float s) { return new Vect3F(a.x * s, a.y * s, a.z * s); }
        public static Vect3F operator *(float s, Vect3F a) { return new Vect3F(a.x * s, a.y * s, a.z * s); }
        public static Vect3F operator /(Vect3F a, float s) { return new Vect3F(a.x / s, a.y / s, a.z / s); }

        /// <summary>
        /// The dot product.
        /// </summary>
        public static float operator *(Vect3F a, Vect3F b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        /// <summary>
        /// The cross product.
        /// </summary>
        public static Vect3F operator |(Vect3F a, Vect3F b) { return Cross(ref a, ref b); }

        /// <summary>
        /// Transforms a point (homogeneous, with translation).
        /// </summary>
        public static Vect3F operator *(Vect3F v, Matrix4F m) { return m.HomogeneTransform(v); }

        public static bool operator ==(Vect3F a, Vect3F b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vect3F a, Vect3F b) { return !(a == b); }

        #endregion

        #region In-place operations

        public void Add(Vect3F v) { x += v.x; y += v.y; z += v.z; }
        public void Add(ref Vect3F v) { x += v.x; y += v.y; z += v.z; }

        public void Subtract(ref Vect3F v) { x -= v.x; y -= v.y; z -= v.z; }

        public void Scale(float s) { x *= s; y *= s; z *= s; }

        public void Negate() { x = -x; y = -y; z = -z; }

        public void NormalizeInplace()
        {
            float l = Length;
            x /= l;
            y /= l;
            z /= l;
        }

        public void Normalize() { NormalizeInplace(); }

        #endregion

        #region Static vector functions

        public static float Dot(Vect3F a, Vect3F b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static float Dot(ref Vect3F a, ref Vect3F b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        /// <summary>
        /// The right-handed cross product: Cross(UnitX, UnitY) is UnitZ.
        /// </summary>
        public static Vect3F Cross(Vect3F a, Vect3F b) { return Cross(ref a, ref b); }
        public static Vect3F Cross(ref Vect3F a, ref Vect3F b)
        {
            return new Vect3F(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static void Cross(ref Vect3F a, ref Vect3F b, out Vect3F result) { result = Cross(ref a, ref b); }

        /// <summary>
        /// The cross product this × other.
        /// </summary>
        public Vect3F Cross(Vect3F other) { return Cross(ref this, ref other); }

        public float DotProduct(Vect3F other) { return Dot(ref this, ref other); }

        public static float GetLength(Vect3F v) { return v.Length; }

        public static float Distance(Vect3F a, Vect3F b) { return (float)System.Math.Sqrt(SquaredDistance(ref a, ref b)); }
        public static float Distance(ref Vect3F a, ref Vect3F b) { return (float)System.Math.Sqrt(SquaredDistance(ref a, ref b)); }

        public static float SquaredDistance(Vect3F a, Vect3F b) { return SquaredDistance(ref a, ref b); }
        public static float SquaredDistance(ref Vect3F a, ref Vect3F b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return dx * dx + dy * dy + dz * dz;
        }

        /// <summary>
        /// The vector divided by its length; the zero vector gives NaN coordinates.
        /// </summary>
        public static Vect3F Normalize(Vect3F v)
        {
            float l = v.Length;
            return new Vect3F(v.x / l, v.y / l, v.z / l);
        }

        public static Vect3F Normalize(ref Vect3F v) { return Normalize(v); }

        public static bool IsNaN(Vect3F v) { return float.IsNaN(v.x) || float.IsNaN(v.y) || float.IsNaN(v.z); }

        public static Vect3F MinCoords(Vect3F a, Vect3F b) { return new Vect3F(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Min(a.z, b.z)); }
        public static Vect3F MaxCoords(Vect3F a, Vect3F b) { return new Vect3F(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y), System.Math.Max(a.z, b.z)); }

        public static Vect3F Lerp(Vect3F a, Vect3F b, float t) { return a + (b - a) * t; }
        public static Vect3F Lerp(ref Vect3F a, ref Vect3F b, float t) { return Lerp(a, b, t); }

        /// <summary>
        /// The reciprocal per coordinate; a coordinate that is zero within the tolerance gives
        /// infinity with its sign, so that slab tests along that axis still work.
        /// </summary>
        public static Vect3F InverseSafe(Vect3F v, ref ApproximateComparerF apx)
        {
            return new Vect3F(InverseSafe(v.x, ref apx), InverseSafe(v.y, ref apx), InverseSafe(v.z, ref apx));
        }

        private static float InverseSafe(float f, ref ApproximateComparerF apx)
        {
            if (apx.IsZero(f))
                return f < 0 ? float.NegativeInfinity : float.PositiveInfinity;
            return 1f / f;
        }

        /// <summary>
        /// Transforms the point v by m (homogeneous, with translation).
        /// </summary>
        public static Vect3F Transform(Vect3F v, Matrix4F m) { return m.HomogeneTransform(v); }
        public static Vect3F Transform(Vect3F v, ref Matrix4F m) { return m.HomogeneTransform(v); }
        public static Vect3F Transform(ref Vect3F v, ref Matrix4F m) { return m.HomogeneTransform(v); }

        /// <summary>
        /// Transforms the direction v by m (without translation).
        /// </summary>
        public static Vect3F TransformNormal(Vect3F v, Matrix4F m) { return m.AffineTransformWithoutTranslation(v); }
        public static Vect3F TransformNormal(Vect3F v, ref Matrix4F m) { return m.AffineTransformWithoutTranslation(v); }

        /// <summary>
        /// Rotates v counterclockwise (right-handed) by angle (radians) about the axis through
        /// the origin (Rodrigues' formula).
        /// </summary>
        public static Vect3F Rotate(Vect3F v, float angle, Vect3F axis)
        {
            Vect3F k = Normalize(axis);
            float c = (float)System.Math.Cos(angle), s = (float)System.Math.Sin(angle);
            return v * c + Cross(ref k, ref v) * s + k * (Dot(ref k, ref v) * (1 - c));
        }

        /// <summary>
        /// The unsigned angle between a and b in [0, π].
        /// </summary>
        public static float EnclosingAngle(Vect3F a, Vect3F b)
        {
            return (float)System.Math.Atan2(Cross(ref a, ref b).Length, Dot(ref a, ref b));
        }

        /// <summary>
        /// The angle by which from has to be turned counterclockwise (right-handed) about axis to
        /// point along to, in [0, 2π). Both vectors are taken as projected on the plane normal to
        /// axis.
        /// </summary>
        public static float EnclosingAngleCounterClockwise(Vect3F from, Vect3F to, Vect3F axis)
        {
            Vect3F n = Normalize(axis);
            double a = System.Math.Atan2(Dot(Cross(ref from, ref to), n), Dot(ref from, ref to));
            return (float)(a < 0 ? a + 2 * System.Math.PI : a);
        }

        /// <summary>
        /// True when a and b enclose an angle below 90 degrees.
        /// </summary>
        public static bool AcuteAngle(ref Vect3F a, ref Vect3F b) { return Dot(ref a, ref b) > 0; }

        /// <summary>
        /// True when the two normals point the same way within the tolerance.
        /// </summary>
        public static bool EqualNormals(ref Vect3F a, ref Vect3F b, ref ApproximateComparerF apx)
        {
            return apx.SameNormals(ref a, ref b);
        }

        public bool IsParallelTo(Vect3F other) { return IsParallelTo(other, ref ApproximateComparerF.Default); }

        public bool IsParallelTo(Vect3F other, ref ApproximateComparerF apx)
        {
            return apx.IsZero(Cross(Normalize(this), Normalize(other)).Length);
        }

        #endregion

        #region Equality

        public bool Equals(Vect3F other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z); }

        public override bool Equals(object obj) { return obj is Vect3F && Equals((Vect3F)obj); }

        public override int GetHashCode()
        {
            unchecked
            {
                return (x.GetHashCode() * 397 ^ y.GetHashCode()) * 397 ^ z.GetHashCode();
            }
        }

        public bool EqualsExactly(Vect3F other) { return x == other.x && y == other.y && z == other.z; }
        public bool EqualsExactly(ref Vect3F other) { return x == other.x && y == other.y && z == other.z; }

        public bool ApproximateEquals(Vect3F other) { return ApproximateComparerF.Default.Equals(ref this, ref other); }
        public bool ApproximateEquals(ref Vect3F other) { return ApproximateComparerF.Default.Equals(ref this, ref other); }
        public bool ApproximateEquals(Vect3F other, ref ApproximateComparerF apx) { return apx.Equals(ref this, ref other); }

        #endregion

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}; {1}; {2})", x, y, z);
        }

        /// <summary>
        /// The coordinates each formatted with the given numeric format.
        /// </summary>
        public string ToString(string format)
        {
            return "(" + x.ToString(format, CultureInfo.InvariantCulture) + "; " + y.ToString(format, CultureInfo.InvariantCulture)
                + "; " + z.ToString(format, CultureInfo.InvariantCulture) + ")";
        }

        public string ToString(IFormatProvider provider)
        {
            return string.Format(provider, "({0}; {1}; {2})", x, y, z);
        }
    }
}
