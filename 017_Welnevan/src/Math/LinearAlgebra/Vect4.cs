/*
 * Stores four doubles that serve both as a vector and as an RGBA colour. The arithmetic, distance
 * and equality members treat all four components alike, while the colour members map x, y, z and w
 * to red, green, blue and alpha. The public fields are the storage, and the X to W properties,
 * GetCoord and SetCoord reach the same fields through IVector by name or by index 0 to 3. Equality
 * comes in three strengths: == uses the double operator, Equals uses double.Equals, and
 * ApproximateEquals defers to an ApproximateComparer.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Welnevan.Math.LinearAlgebra
{
    /// <summary>
    /// A four dimensional vector of doubles: a homogeneous point, or an RGBA colour with the
    /// channels x = red, y = green, z = blue and w = alpha, each in [0, 1].
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Vect4 : IVector, IEquatable<Vect4>, IApproximateEquatable<Vect4>
    {
        /// <summary>
        /// Sequential layout keeps these four 8-byte fields in memory in the order x, y, z, w.
        /// </summary>
        public double x;
        public double y;
        public double z;
        public double w;

        #region Constants

        public static readonly Vect4 Zero = new Vect4(0, 0, 0, 0);
        public static readonly Vect4 One = new Vect4(1, 1, 1, 1);
        public static readonly Vect4 UnitX = new Vect4(1, 0, 0, 0);
        public static readonly Vect4 UnitY = new Vect4(0, 1, 0, 0);
        public static readonly Vect4 UnitZ = new Vect4(0, 0, 1, 0);
        public static readonly Vect4 UnitW = new Vect4(0, 0, 0, 1);

        /// <summary>
        /// The colour constants are opaque (w = 1), and White has the same components as One, so
        /// the two compare equal.
        /// </summary>
        public static readonly Vect4 Black = new Vect4(0, 0, 0, 1);
        public static readonly Vect4 White = new Vect4(1, 1, 1, 1);
        public static readonly Vect4 Red = new Vect4(1, 0, 0, 1);
        public static readonly Vect4 Green = new Vect4(0, 1, 0, 1);
        public static readonly Vect4 Blue = new Vect4(0, 0, 1, 1);

        #endregion

        #region Constructors

        public Vect4(double x, double y, double z, double w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// An opaque colour (w = 1).
        /// </summary>
        public Vect4(double x, double y, double z) : this(x, y, z, 1) { }

        public Vect4(Vect3 xyz, double w) : this(xyz.x, xyz.y, xyz.z, w) { }

        public Vect4(Vect2 xy, Vect2 zw) : this(xy.x, xy.y, zw.x, zw.y) { }

        /// <summary>
        /// An opaque colour from 0..255 channel values.
        /// </summary>
        public static Vect4 Color(int r, int g, int b) { return Color(r, g, b, 255); }

        /// <summary>
        /// Each channel is divided by 255.0, so Color(255, 128, 0) gives (1, 0.50196..., 0, 1);
        /// values outside 0..255 are not clamped and give channels outside [0, 1].
        /// </summary>
        public static Vect4 Color(int r, int g, int b, int a) { return new Vect4(r / 255.0, g / 255.0, b / 255.0, a / 255.0); }

        #endregion

        #region Properties

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }
        public double Z { get { return z; } set { z = value; } }
        public double W { get { return w; } set { w = value; } }
        public int DimensionCount { get { return 4; } }

        public Vect2 XY { get { return new Vect2(x, y); } }
        public Vect2 ZW { get { return new Vect2(z, w); } }
        public Vect3 XYZ { get { return new Vect3(x, y, z); } }

        /// <summary>
        /// The length runs over all four components, w included: (1, 2, 2, 4) has length sqrt(1 + 4
        /// + 4 + 16) = 5.
        /// </summary>
        public double Length { get { return System.Math.Sqrt(x * x + y * y + z * z + w * w); } }

        public double GetCoord(int idx)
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

        public void SetCoord(int idx, double value)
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

        public double SquaredDistanceTo(IVector other)
        {
            // The other vector is read only through its X, Y, Z and W properties, so any IVector
            // works here.
            double dx = x - other.X, dy = y - other.Y, dz = z - other.Z, dw = w - other.W;
            return dx * dx + dy * dy + dz * dz + dw * dw;
        }

        public Vect4 Normalized
        {
            get
            {
                // Each component is divided by the length, so (1, 2, 2, 4) becomes (0.2, 0.4, 0.4,
                // 0.8); the zero vector has length 0 and gives NaN components.
                double l = Length;
                return new Vect4(x / l, y / l, z / l, w / l);
            }
        }

        /// <summary>
        /// The colour as a GDI+ colour; channels are clamped to [0, 1].
        /// </summary>
        public System.Drawing.Color Convert()
        {
            // FromArgb takes alpha first, so w is passed before x, y and z.
            return System.Drawing.Color.FromArgb(Channel(w), Channel(x), Channel(y), Channel(z));
        }

        private static int Channel(double c)
        {
            // Clamps to [0, 1], scales by 255 and rounds with Math.Round's default to-even rule:
            // 0.5 gives 127.5, which rounds to 128, and 1.2 clamps to 1 and gives 255.
            return (int)System.Math.Round(System.Math.Max(0, System.Math.Min(1, c)) * 255);
        }

        #endregion

        #region Operators

        public static Vect4 operator +(Vect4 a, Vect4 b) { return new Vect4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w); }
        public static Vect4 operator -(Vect4 a, Vect4 b) { return new Vect4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w); }
        public static Vect4 operator -(Vect4 a) { return new Vect4(-a.x, -a.y, -a.z, -a.w); }
        public static Vect4 operator *(Vect4 a, double s) { return new Vect4(a.x * s, a.y * s, a.z * s, a.w * s); }
        public static Vect4 operator *(double s, Vect4 a) { return new Vect4(a.x * s, a.y * s, a.z * s, a.w * s); }
        public static Vect4 operator /(Vect4 a, double s) { return new Vect4(a.x / s, a.y / s, a.z / s, a.w / s); }
        /// <summary>
        /// The vector and matrix are handed by reference to Matrix4x4.Transform, which computes the
        /// result.
        /// </summary>
        public static Vect4 operator *(Vect4 v, Matrix4x4 m) { return Matrix4x4.Transform(ref v, ref m); }

        /// <summary>
        /// This is an exact comparison with the double == operator, so a vector holding NaN is
        /// never == to itself, while Equals below uses double.Equals and treats NaN as equal to
        /// NaN.
        /// </summary>
        public static bool operator ==(Vect4 a, Vect4 b) { return a.x == b.x && a.y == b.y && a.z == b.z && a.w == b.w; }
        public static bool operator !=(Vect4 a, Vect4 b) { return !(a == b); }

        #endregion

        public static double Dot(Vect4 a, Vect4 b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

        public static double SquaredDistance(ref Vect4 a, ref Vect4 b)
        {
            double dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z, dw = a.w - b.w;
            return dx * dx + dy * dy + dz * dz + dw * dw;
        }

        public static double Distance(ref Vect4 a, ref Vect4 b) { return System.Math.Sqrt(SquaredDistance(ref a, ref b)); }

        #region Equality

        public bool Equals(Vect4 other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w); }

        public override bool Equals(object obj) { return obj is Vect4 && Equals((Vect4)obj); }

        public override int GetHashCode()
        {
            unchecked
            {
                // Folds in the four component hashes by multiplying by 397 and XOR-ing in the next
                // one; since it builds on double.GetHashCode, it agrees with Equals.
                return ((x.GetHashCode() * 397 ^ y.GetHashCode()) * 397 ^ z.GetHashCode()) * 397 ^ w.GetHashCode();
            }
        }

        /// <summary>
        /// Uses the tolerance of the default comparer; the overload below takes a comparer from the
        /// caller instead.
        /// </summary>
        public bool ApproximateEquals(Vect4 other) { return ApproximateComparer.Default.Equals(ref this, ref other); }
        public bool ApproximateEquals(Vect4 other, ref ApproximateComparer apx) { return apx.Equals(ref this, ref other); }

        #endregion

        public override string ToString()
        {
            // Invariant culture keeps the decimal point a dot whatever the current culture, and
            // semicolons separate the components, e.g. (0.5; 1; 0; 1).
            return string.Format(CultureInfo.InvariantCulture, "({0}; {1}; {2}; {3})", x, y, z, w);
        }
    }
}
