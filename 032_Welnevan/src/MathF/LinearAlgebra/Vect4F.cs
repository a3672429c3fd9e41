/*
 * Provides a float 4-D vector value type used as a homogeneous point, a plane or an RGBA colour.
 * It has componentwise operators, a transform by Matrix4F with the vector on the left, and
 * explicit conversions to and from the double-based Vect4. Convert clamps each channel to [0, 1]
 * and scales it to a 0–255 byte value for a System.Drawing.Color. Equality is offered as IEEE ==
 * on all four components, float.Equals semantics through Equals, and a tolerance-based
 * ApproximateEquals.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.LinearAlgebra
{
    /// <summary>
    /// A four dimensional vector of floats, the float twin of Vect4: a homogeneous point, a plane
    /// (normal and D), or an RGBA colour with x = red, y = green, z = blue and w = alpha, each in
    /// [0, 1]. A blittable struct of exactly x, y, z, w.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Vect4F : IEquatable<Vect4F>, IApproximateEquatableF<Vect4F>
    {
        /// <summary>
        /// Sequential layout with x, y, z, w in that order. Colour code reads x, y, z, w as red,
        /// green, blue, alpha.
        /// </summary>
        public float x;
        public float y;
        public float z;
        public float w;

        #region Constants

        public static readonly Vect4F Zero = new Vect4F(0, 0, 0, 0);
        public static readonly Vect4F One = new Vect4F(1, 1, 1, 1);

        /// <summary>
        /// The colour constants are fully opaque (w = 1). Zero is transparent black.
        /// </summary>
        public static readonly Vect4F Black = new Vect4F(0, 0, 0, 1);
        public static readonly Vect4F White = new Vect4F(1, 1, 1, 1);
        public static readonly Vect4F Red = new Vect4F(1, 0, 0, 1);
        public static readonly Vect4F Green = new Vect4F(0, 1, 0, 1);
        public static readonly Vect4F Blue = new Vect4F(0, 0, 1, 1);

        #endregion

        #region Constructors

        public Vect4F(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// Narrows each double to float, rounding away extra precision and turning out-of-range
        /// values into infinities.
        /// </summary>
        public Vect4F(double x, double y, double z, double w) : this((float)x, (float)y, (float)z, (float)w) { }

        public Vect4F(float xyzw) : this(xyzw, xyzw, xyzw, xyzw) { }

        public Vect4F(Vect3F xyz, float w) : this(xyz.x, xyz.y, xyz.z, w) { }

        #endregion

        #region Properties

        public float X { get { return x; } set { x = value; } }
        public float Y { get { return y; } set { y = value; } }
        public float Z { get { return z; } set { z = value; } }
        public float W { get { return w; } set { w = value; } }

        /// <summary>
        /// XY is read-only, while setting XYZ overwrites x, y and z and leaves w untouched.
        /// </summary>
        public Vect2F XY { get { return new Vect2F(x, y); } }
        public Vect3F XYZ { get { return new Vect3F(x, y, z); } set { x = value.x; y = value.y; z = value.z; } }

        /// <summary>
        /// Includes w, so for a homogeneous point or a colour this is not the length of the xyz
        /// part.
        /// </summary>
        public float Length { get { return (float)System.Math.Sqrt(x * x + y * y + z * z + w * w); } }

        public float this[int idx]
        {
            get
            {
                switch (idx)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    case 3: return w;
                    default: throw new ArgumentOutOfRangeException("idx");
                }
            }
            set
            {
                switch (idx)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    case 3: w = value; break;
                    default: throw new ArgumentOutOfRangeException("idx");
                }
            }
        }

        public Vect3 ToVect3() { return new Vect3(x, y, z); }

        /// <summary>
        /// The colour as a GDI+ colour; channels are clamped to [0, 1].
        /// </summary>
        public System.Drawing.Color Convert()
        {
            // FromArgb takes alpha first, so w is passed before x, y and z.
            return System.Drawing.Color.FromArgb(Channel(w), Channel(x), Channel(y), Channel(z));
        }

        private static int Channel(float c)
        {
            // Clamps to [0, 1], scales by 255 and rounds half to even: 0.5 gives 127.5, which
            // rounds to 128, while 1.2 gives 255 and −0.3 gives 0.
            return (int)System.Math.Round(System.Math.Max(0, System.Math.Min(1, c)) * 255);
        }

        #endregion

        #region Conversions

        /// <summary>
        /// Both directions are explicit, even though float to double is exact.
        /// </summary>
        public static explicit operator Vect4(Vect4F v) { return new Vect4(v.x, v.y, v.z, v.w); }

        public static explicit operator Vect4F(Vect4 v) { return new Vect4F((float)v.x, (float)v.y, (float)v.z, (float)v.w); }

        #endregion

        #region Operators

        public static Vect4F operator +(Vect4F a, Vect4F b) { return new Vect4F(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w); }
        public static Vect4F operator -(Vect4F a, Vect4F b) { return new Vect4F(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w); }
        public static Vect4F operator -(Vect4F a) { return new Vect4F(-a.x, -a.y, -a.z, -a.w); }
        public static Vect4F operator *(Vect4F a, float s) { return new Vect4F(a.x * s, a.y * s, a.z * s, a.w * s); }
        public static Vect4F operator *(float s, Vect4F a) { return new Vect4F(a.x * s, a.y * s, a.z * s, a.w * s); }
        public static Vect4F operator /(Vect4F a, float s) { return new Vect4F(a.x / s, a.y / s, a.z / s, a.w / s); }
        /// <summary>
        /// Passes both operands by reference to Matrix4F.Transform, with the vector on the left.
        /// </summary>
        public static Vect4F operator *(Vect4F v, Matrix4F m) { return Matrix4F.Transform(ref v, ref m); }

        /// <summary>
        /// Per IEEE, a NaN component makes == false, while Equals below treats NaN as equal to NaN.
        /// </summary>
        public static bool operator ==(Vect4F a, Vect4F b) { return a.x == b.x && a.y == b.y && a.z == b.z && a.w == b.w; }
        public static bool operator !=(Vect4F a, Vect4F b) { return !(a == b); }

        #endregion

        public static float Dot(Vect4F a, Vect4F b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

        /// <summary>
        /// a + (b − a)·t is the same unclamped extrapolating form as Vect2F.Lerp.
        /// </summary>
        public static Vect4F Lerp(Vect4F a, Vect4F b, float t) { return a + (b - a) * t; }

        #region Equality

        public bool Equals(Vect4F other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w); }

        public override bool Equals(object obj) { return obj is Vect4F && Equals((Vect4F)obj); }

        public override int GetHashCode()
        {
            unchecked
            {
                // The same 397-multiply and XOR chain is applied component by component, so
                // swapping two components usually changes the hash.
                return ((x.GetHashCode() * 397 ^ y.GetHashCode()) * 397 ^ z.GetHashCode()) * 397 ^ w.GetHashCode();
            }
        }

        public bool ApproximateEquals(Vect4F other) { return ApproximateComparerF.Default.Equals(ref this, ref other); }
        public bool ApproximateEquals(Vect4F other, ref ApproximateComparerF apx) { return apx.Equals(ref this, ref other); }

        #endregion

        public override string ToString()
        {
            // Always uses the invariant culture, producing for example (1; 0; 0; 1) for Red.
            return string.Format(CultureInfo.InvariantCulture, "({0}; {1}; {2}; {3})", x, y, z, w);
        }

        public string ToString(IFormatProvider provider)
        {
            return string.Format(provider, "({0}; {1}; {2}; {3})", x, y, z, w);
        }
    }
}
