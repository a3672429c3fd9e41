/*
 * Provides a float 2-D vector value type with arithmetic operators, in-place mutators and static
 * helpers that have ref overloads. Operators and static helpers return new values, while Add,
 * Subtract, Scale, Negate and the instance Normalize overwrite x and y. Point transforms are
 * delegated to Matrix3F, either with translation (HomogeneTransform) or without it
 * (AffineTransformWithoutTranslation). Equality comes in three strengths: IEEE comparison through
 * == and EqualsExactly, float.Equals semantics through Equals, and a tolerance-based
 * ApproximateEquals through ApproximateComparerF.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.LinearAlgebra
{
    /// <summary>
    /// A two dimensional vector of floats (a point or a direction in the plane), the float twin
    /// of Vect2. Angles are in radians, counterclockwise from the positive x-axis. Row vectors: a
    /// point p is transformed by a Matrix3F m as p * m, with the translation in m31, m32. A
    /// blittable struct of exactly x, y.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Vect2F : IEquatable<Vect2F>, IApproximateEquatableF<Vect2F>
    {
        /// <summary>
        /// Public mutable fields in sequential layout, x then y. Keep them as the only instance
        /// fields so the struct stays two packed floats.
        /// </summary>
        public float x;
        public float y;

        #region Constants

        public static readonly Vect2F Zero = new Vect2F(0, 0);
        public static readonly Vect2F One = new Vect2F(1, 1);
        public static readonly Vect2F UnitX = new Vect2F(1, 0);
        public static readonly Vect2F UnitY = new Vect2F(0, 1);
        /// <summary>
        /// Every coordinate is NaN. Since NaN == NaN is false, test for it with IsNaN, not with ==.
        /// </summary>
        public static readonly Vect2F NaN = new Vect2F(float.NaN, float.NaN);
        /// <summary>
        /// MinValues and MaxValues seed the coordinate-wise MaxCoords and MinCoords aggregates
        /// below.
        /// </summary>
        public static readonly Vect2F MinValues = new Vect2F(float.MinValue, float.MinValue);
        public static readonly Vect2F MaxValues = new Vect2F(float.MaxValue, float.MaxValue);

        #endregion

        #region Constructors

        public Vect2F(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public Vect2F(float xy) : this(xy, xy) { }

        /// <summary>
        /// Narrows each double to float, so values past float range become infinities and extra
        /// precision is rounded away.
        /// </summary>
        public Vect2F(double x, double y) : this((float)x, (float)y) { }

        public Vect2F(Vect2 v) : this((float)v.x, (float)v.y) { }

        /// <summary>
        /// Drops z.
        /// </summary>
        public Vect2F(Vect3F v) : this(v.x, v.y) { }

        #endregion

        #region Properties

        public float X { get { return x; } set { x = value; } }
        public float Y { get { return y; } set { y = value; } }

        /// <summary>
        /// The squares are summed in float before the square root, so a coordinate of 2e19 already
        /// overflows to infinity (4e38 exceeds float.MaxValue), and the zero vector gives 0.
        /// </summary>
        public float Length { get { return (float)System.Math.Sqrt(x * x + y * y); } }
        public float LengthSquared { get { return x * x + y * y; } }

        /// <summary>
        /// The angle to the positive x-axis in (-π, π].
        /// </summary>
        public float Angle { get { return (float)System.Math.Atan2(y, x); } }

        public Vect2F Normalized { get { return Normalize(this); } }

        /// <summary>
        /// Turns the vector a quarter turn counterclockwise: (1, 0) becomes (0, 1) and (0, 1)
        /// becomes (−1, 0).
        /// </summary>
        public Vect2F Perpendicular { get { return new Vect2F(-y, x); } }

        public bool IsNaN { get { return float.IsNaN(x) || float.IsNaN(y); } }

        /// <summary>
        /// Index 0 is x and index 1 is y. Any other index throws ArgumentOutOfRangeException on
        /// both get and set.
        /// </summary>
        public float this[int idx]
        {
            get
            {
                switch (idx)
                {
                    case 0: return x;
                    case 1: return y;
                    default: throw new ArgumentOutOfRangeException("idx");
                }
            }
            set
            {
                switch (idx)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    default: throw new ArgumentOutOfRangeException("idx");
                }
            }
        }

        public Vect3F ToVect3F() { return new Vect3F(x, y, 0); }

        public Vect3F ToVect3F(float z) { return new Vect3F(x, y, z); }

        public Vect2 ToVect2() { return new Vect2(x, y); }

        #endregion

        #region Conversions

        /// <summary>
        /// Widening from float to double is exact, so this conversion can be implicit.
        /// </summary>
        public static implicit operator Vect2(Vect2F v) { return new Vect2(v.x, v.y); }

        /// <summary>
        /// This conversion is implicit even though it narrows, so Vect2 values silently lose
        /// precision wherever a Vect2F is expected.
        /// </summary>
        public static implicit operator Vect2F(Vect2 v) { return new Vect2F((float)v.x, (float)v.y); }

        public static Vect2F[] ToVect2FArray(IList<Vect2> vs)
        {
            var result = new Vect2F[vs.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = (Vect2F)vs[i];
            return result;
        }

        public static Vect2[] ToVect2Array(IList<Vect2F> vs)
        {
            var result = new Vect2[vs.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = vs[i];
            return result;
        }

        #endregion

        #region Operators

        public static Vect2F operator +(Vect2F a, Vect2F b) { return new Vect2F(a.x + b.x, a.y + b.y); }
        public static Vect2F operator -(Vect2F a, Vect2F b) { return new Vect2F(a.x - b.x, a.y - b.y); }
        public static Vect2F operator -(Vect2F a) { return new Vect2F(-a.x, -a.y); }
        public static Vect2F operator *(Vect2F a, float s) { return new Vect2F(a.x * s, a.y * s); }
        public static Vect2F operator *(float s, Vect2F a) { return new Vect2F(a.x * s, a.y * s); }
        /// <summary>
        /// Divides each coordinate by s. Per IEEE, s = 0 gives infinities, or NaN for a zero
        /// coordinate, instead of throwing.
        /// </summary>
        public static Vect2F operator /(Vect2F a, float s) { return new Vect2F(a.x / s, a.y / s); }

        /// <summary>
        /// The dot product.
        /// </summary>
        public static float operator *(Vect2F a, Vect2F b) { return a.x * b.x + a.y * b.y; }

        /// <summary>
        /// Transforms the point (with translation).
        /// </summary>
        public static Vect2F operator *(Vect2F v, Matrix3F m) { return m.HomogeneTransform(v); }

        /// <summary>
        /// Per IEEE, any NaN coordinate makes == false even against the same value, and 0 equals
        /// −0. Equals differs from this for NaN.
        /// </summary>
        public static bool operator ==(Vect2F a, Vect2F b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vect2F a, Vect2F b) { return !(a == b); }

        #endregion

        #region In-place operations

        /// <summary>
        /// These mutate the struct in place. Called on a copy, such as a value read from a property
        /// or a readonly field, they change only that copy.
        /// </summary>
        public void Add(Vect2F v) { x += v.x; y += v.y; }

        public void Subtract(Vect2F v) { x -= v.x; y -= v.y; }

        public void Scale(float s) { x *= s; y *= s; }

        public void Negate() { x = -x; y = -y; }

        /// <summary>
        /// Divides by the current length, so a zero vector becomes (NaN, NaN).
        /// </summary>
        public void NormalizeInplace()
        {
            float l = Length;
            x /= l;
            y /= l;
        }

        /// <summary>
        /// This instance Normalize mutates in place, while the static Normalize(v) returns a new
        /// vector and leaves v unchanged.
        /// </summary>
        public void Normalize() { NormalizeInplace(); }

        #endregion

        #region Static vector functions

        public static float Dot(Vect2F a, Vect2F b) { return a.x * b.x + a.y * b.y; }
        public static float Dot(ref Vect2F a, ref Vect2F b) { return a.x * b.x + a.y * b.y; }

        /// <summary>
        /// The z of the 3-D cross product: positive when b lies counterclockwise of a.
        /// </summary>
        public static float Cross(Vect2F a, Vect2F b) { return a.x * b.y - a.y * b.x; }
        /// <summary>
        /// The ref overloads compute the same value as the by-value ones but receive their
        /// arguments by reference.
        /// </summary>
        public static float Cross(ref Vect2F a, ref Vect2F b) { return a.x * b.y - a.y * b.x; }

        public static float Distance(Vect2F a, Vect2F b) { return (float)System.Math.Sqrt(SquaredDistance(ref a, ref b)); }
        public static float Distance(ref Vect2F a, ref Vect2F b) { return (float)System.Math.Sqrt(SquaredDistance(ref a, ref b)); }

        public static float SquaredDistance(Vect2F a, Vect2F b) { return SquaredDistance(ref a, ref b); }
        public static float SquaredDistance(ref Vect2F a, ref Vect2F b)
        {
            float dx = a.x - b.x, dy = a.y - b.y;
            return dx * dx + dy * dy;
        }

        /// <summary>
        /// The vector divided by its length; the zero vector gives NaN coordinates.
        /// </summary>
        public static Vect2F Normalize(Vect2F v)
        {
            // Divides each coordinate by the length, for example (3, 4) has length 5 and becomes
            // (0.6, 0.8).
            float l = v.Length;
            return new Vect2F(v.x / l, v.y / l);
        }

        public static Vect2F Normalize(ref Vect2F v) { return Normalize(v); }

        public static Vect2F MinCoords(Vect2F a, Vect2F b) { return new Vect2F(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y)); }
        public static Vect2F MaxCoords(Vect2F a, Vect2F b) { return new Vect2F(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y)); }

        /// <summary>
        /// Folds from the opposite extreme, so an empty sequence returns MaxValues here and
        /// MinValues from MaxCoords.
        /// </summary>
        public static Vect2F MinCoords(IEnumerable<Vect2F> vs) { return vs.Aggregate(MaxValues, MinCoords); }
        public static Vect2F MaxCoords(IEnumerable<Vect2F> vs) { return vs.Aggregate(MinValues, MaxCoords); }

        /// <summary>
        /// Returns a at t = 0 and b at t = 1. t is not clamped, so t = 2 with a = (0, 0) and b =
        /// (1, 1) gives (2, 2).
        /// </summary>
        public static Vect2F Lerp(Vect2F a, Vect2F b, float t) { return new Vect2F(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
        public static Vect2F Lerp(ref Vect2F a, ref Vect2F b, float t) { return Lerp(a, b, t); }

        /// <summary>
        /// The angle by which from has to be turned counterclockwise to point along to, in [0, 2π).
        /// </summary>
        public static float EnclosingAngleCounterClockwise(Vect2F from, Vect2F to)
        {
            // Uses atan2 of cross and dot to get the signed angle in (−π, π], then adds 2π when it
            // is negative. For from = (1, 0) and to = (0, −1), cross is −1 and dot is 0, so atan2
            // gives −π/2 and the result is 3π/2.
            double a = System.Math.Atan2(Cross(ref from, ref to), Dot(ref from, ref to));
            return (float)(a < 0 ? a + 2 * System.Math.PI : a);
        }

        /// <summary>
        /// The unsigned angle between a and b in [0, π].
        /// </summary>
        public static float EnclosingAngle(Vect2F a, Vect2F b)
        {
            // The same signed angle made positive. For (1, 0) and (0, −1) it is π/2, and for
            // opposite vectors it is π.
            return (float)System.Math.Abs(System.Math.Atan2(Cross(ref a, ref b), Dot(ref a, ref b)));
        }

        /// <summary>
        /// Rotates v counterclockwise by angle (radians) about the origin.
        /// </summary>
        public static Vect2F Rotate(Vect2F v, float angle)
        {
            // Applies the standard rotation matrix. Rotating (1, 0) by π/2 gives about (0, 1),
            // with float rounding leaving a tiny x.
            float c = (float)System.Math.Cos(angle), s = (float)System.Math.Sin(angle);
            return new Vect2F(v.x * c - v.y * s, v.x * s + v.y * c);
        }

        /// <summary>
        /// Transforms the point v by m (with translation).
        /// </summary>
        public static Vect2F Transform(Vect2F v, Matrix3F m) { return m.HomogeneTransform(v); }
        public static Vect2F Transform(Vect2F v, ref Matrix3F m) { return m.HomogeneTransform(v); }
        /// <summary>
        /// All three Transform overloads call HomogeneTransform on m with the vector, and so return
        /// the same value.
        /// </summary>
        public static Vect2F Transform(ref Vect2F v, ref Matrix3F m) { return m.HomogeneTransform(v); }

        /// <summary>
        /// Transforms the direction v by m (without translation).
        /// </summary>
        public static Vect2F TransformNormal(Vect2F v, ref Matrix3F m) { return m.AffineTransformWithoutTranslation(v); }

        #endregion

        #region Equality

        /// <summary>
        /// float.Equals counts NaN as equal to NaN, unlike ==, which keeps Equals reflexive for use
        /// as a dictionary key.
        /// </summary>
        public bool Equals(Vect2F other) { return x.Equals(other.x) && y.Equals(other.y); }

        public override bool Equals(object obj) { return obj is Vect2F && Equals((Vect2F)obj); }

        public override int GetHashCode() { return unchecked(x.GetHashCode() * 397 ^ y.GetHashCode()); }

        /// <summary>
        /// The same comparison as ==, including its IEEE handling of NaN and signed zero.
        /// </summary>
        public bool EqualsExactly(Vect2F other) { return x == other.x && y == other.y; }
        public bool EqualsExactly(ref Vect2F other) { return x == other.x && y == other.y; }

        /// <summary>
        /// Uses ApproximateComparerF.Default as the tolerance. The overload below takes a
        /// caller-supplied comparer instead.
        /// </summary>
        public bool ApproximateEquals(Vect2F other) { return ApproximateComparerF.Default.Equals(ref this, ref other); }
        public bool ApproximateEquals(Vect2F other, ref ApproximateComparerF apx) { return apx.Equals(ref this, ref other); }

        #endregion

        public override string ToString()
        {
            // Always uses the invariant culture, so the decimal point never becomes a comma, and
            // separates the coordinates with "; ", for example (1.5; -2).
            return string.Format(CultureInfo.InvariantCulture, "({0}; {1})", x, y);
        }

        public string ToString(IFormatProvider provider)
        {
            return string.Format(provider, "({0}; {1})", x, y);
        }
    }
}
