using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Welnevan.Math.LinearAlgebra
{
    /// <summary>
    /// A 3x3 matrix of doubles, row-major (m[row][column]). As a 2-D transform it works on row
    /// vectors: a point p becomes (p.x, p.y, 1) * M, so the linear part is m11, m12, m21, m22 and
    /// the translation is m31, m32; A * B applies A first, then B. A blittable struct of exactly
    /// these nine doubles, since callers pin it and hand it to native code.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Matrix3x3 : IEquatable<Matrix3x3>
    {
        public double m11, m12, m13;
        public double m21, m22, m23;
        public double m31, m32, m33;

        // Not readonly: callers pass it by ref, as they do ApproximateComparer.Default.
        public static Matrix3x3 Identity = new Matrix3x3(1, 0, 0, 0, 1, 0, 0, 0, 1);
        public static readonly Matrix3x3 Zero = new Matrix3x3();

        #region Constructors

        public Matrix3x3(double m11, double m12, double m13,
                         double m21, double m22, double m23,
                         double m31, double m32, double m33)
        {
            this.m11 = m11; this.m12 = m12; this.m13 = m13;
            this.m21 = m21; this.m22 = m22; this.m23 = m23;
            this.m31 = m31; this.m32 = m32; this.m33 = m33;
        }

        /// <summary>
        /// A 2-D linear transform that maps the x-axis to xAxis and the y-axis to yAxis.
        /// </summary>
        public Matrix3x3(Vect2 xAxis, Vect2 yAxis) : this(xAxis.x, xAxis.y, 0, yAxis.x, yAxis.y, 0, 0, 0, 1) { }

        /// <summary>
        /// A matrix with the given rows.
        /// </summary>
        public Matrix3x3(Vect3 row1, Vect3 row2, Vect3 row3)
            : this(row1.x, row1.y, row1.z, row2.x, row2.y, row2.z, row3.x, row3.y, row3.z) { }

        public Matrix3x3(double[,] m)
            : this(m[0, 0], m[0, 1], m[0, 2], m[1, 0], m[1, 1], m[1, 2], m[2, 0], m[2, 1], m[2, 2]) { }

        #endregion

        #region Properties

        public Vect3 Row1 { get { return new Vect3(m11, m12, m13); } }
        public Vect3 Row2 { get { return new Vect3(m21, m22, m23); } }
        public Vect3 Row3 { get { return new Vect3(m31, m32, m33); } }
        public Vect3 Column1 { get { return new Vect3(m11, m21, m31); } }
        public Vect3 Column2 { get { return new Vect3(m12, m22, m32); } }
        public Vect3 Column3 { get { return new Vect3(m13, m23, m33); } }

        public double this[int row, int column]
        {
            get
            {
                switch (row * 3 + column)
                {
                    case 0: return m11; case 1: return m12; case 2: return m13;
                    case 3: return m21; case 4: return m22; case 5: return m23;
                    case 6: return m31; case 7: return m32; case 8: return m33;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                switch (row * 3 + column)
                {
                    case 0: m11 = value; break; case 1: m12 = value; break; case 2: m13 = value; break;
                    case 3: m21 = value; break; case 4: m22 = value; break; case 5: m23 = value; break;
                    case 6: m31 = value; break; case 7: m32 = value; break; case 8: m33 = value; break;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// The determinant.
        /// </summary>
        public double Det
        {
            get
            {
                return m11 * (m22 * m33 - m23 * m32)
                     - m12 * (m21 * m33 - m23 * m31)
                     + m13 * (m21 * m32 - m22 * m31);
            }
        }

        public Matrix3x3 Inverse { get { return Invert(this); } }

        public Matrix3x3 Transposed { get { return new Matrix3x3(m11, m21, m31, m12, m22, m32, m13, m23, m33); } }

        /// <summary>
        /// The 2-D translation part (m31, m32).
        /// </summary>
        public Vect2 Translation { get { return new Vect2(m31, m32); } }

        /// <summary>
        /// The lengths of the images of the x- and y-axis.
        /// </summary>
        public Vect2 Scale
        {
            get { return new Vect2(System.Math.Sqrt(m11 * m11 + m12 * m12), System.Math.Sqrt(m21 * m21 + m22 * m22)); }
        }

        /// <summary>
        /// The counterclockwise angle of the image of the x-axis, in (-π, π].
        /// </summary>
        public double RotationAngle { get { return System.Math.Atan2(m12, m11); } }

        /// <summary>
        /// True when no element is NaN or infinite.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return IsFinite(m11) && IsFinite(m12) && IsFinite(m13) && IsFinite(m21) && IsFinite(m22)
                    && IsFinite(m23) && IsFinite(m31) && IsFinite(m32) && IsFinite(m33);
            }
        }

        private static bool IsFinite(double d) { return !double.IsNaN(d) && !double.IsInfinity(d); }

        public void Transpose() { this = Transposed; }

        #endregion

        #region Arithmetic

        public static Matrix3x3 Multiply(Matrix3x3 a, Matrix3x3 b) { return Multiply(ref a, ref b); }

        public static Matrix3x3 Multiply(ref Matrix3x3 a, ref Matrix3x3 b)
        {
            return new Matrix3x3(
                a.m11 * b.m11 + a.m12 * b.m21 + a.m13 * b.m31,
                a.m11 * b.m12 + a.m12 * b.m22 + a.m13 * b.m32,
                a.m11 * b.m13 + a.m12 * b.m23 + a.m13 * b.m33,
                a.m21 * b.m11 + a.m22 * b.m21 + a.m23 * b.m31,
                a.m21 * b.m12 + a.m22 * b.m22 + a.m23 * b.m32,
                a.m21 * b.m13 + a.m22 * b.m23 + a.m23 * b.m33,
                a.m31 * b.m11 + a.m32 * b.m21 + a.m33 * b.m31,
                a.m31 * b.m12 + a.m32 * b.m22 + a.m33 * b.m32,
                a.m31 * b.m13 + a.m32 * b.m23 + a.m33 * b.m33);
        }

        public static Matrix3x3 operator *(Matrix3x3 a, Matrix3x3 b) { return Multiply(ref a, ref b); }

        public static Matrix3x3 operator *(Matrix3x3 a, double s)
        {
            return new Matrix3x3(a.m11 * s, a.m12 * s, a.m13 * s, a.m21 * s, a.m22 * s, a.m23 * s, a.m31 * s, a.m32 * s, a.m33 * s);
        }

        public static Matrix3x3 operator *(double s, Matrix3x3 a) { return a * s; }

        public static Matrix3x3 operator +(Matrix3x3 a, Matrix3x3 b)
        {
            return new Matrix3x3(a.m11 + b.m11, a.m12 + b.m12, a.m13 + b.m13, a.m21 + b.m21, a.m22 + b.m22, a.m23 + b.m23,
                a.m31 + b.m31, a.m32 + b.m32, a.m33 + b.m33);
        }

        public static Matrix3x3 operator -(Matrix3x3 a, Matrix3x3 b) { return a + b * -1; }

        /// <summary>
        /// The row vector v times m.
        /// </summary>
        public static Vect3 operator *(Vect3 v, Matrix3x3 m) { return m.Transform(v); }

        /// <summary>
        /// The inverse through the adjugate; a singular matrix gives infinite or NaN elements.
        /// </summary>
        public static Matrix3x3 Invert(Matrix3x3 m) { return Invert(ref m); }

        public static Matrix3x3 Invert(ref Matrix3x3 m)
        {
            double c11 = m.m22 * m.m33 - m.m23 * m.m32;
            double c12 = m.m23 * m.m31 - m.m21 * m.m33;
            double c13 = m.m21 * m.m32 - m.m22 * m.m31;
            double invDet = 1.0 / (m.m11 * c11 + m.m12 * c12 + m.m13 * c13);
            return new Matrix3x3(
                c11 * invDet, (m.m13 * m.m32 - m.m12 * m.m33) * invDet, (m.m12 * m.m23 - m.m13 * m.m22) * invDet,
                c12 * invDet, (m.m11 * m.m33 - m.m13 * m.m31) * invDet, (m.m13 * m.m21 - m.m11 * m.m23) * invDet,
                c13 * invDet, (m.m12 * m.m31 - m.m11 * m.m32) * invDet, (m.m11 * m.m22 - m.m12 * m.m21) * invDet);
        }

        #endregion

        #region Transforming vectors

        /// <summary>
        /// The row vector v times this matrix (3-D linear map).
        /// </summary>
        public Vect3 Transform(Vect3 v)
        {
            return new Vect3(v.x * m11 + v.y * m21 + v.z * m31, v.x * m12 + v.y * m22 + v.z * m32, v.x * m13 + v.y * m23 + v.z * m33);
        }

        /// <summary>
        /// Transforms the 2-D point p, dividing by the homogeneous coordinate.
        /// </summary>
        public Vect2 HomogeneTransform(Vect2 p)
        {
            double w = p.x * m13 + p.y * m23 + m33;
            return new Vect2((p.x * m11 + p.y * m21 + m31) / w, (p.x * m12 + p.y * m22 + m32) / w);
        }

        public Vect2 HomogeneTransform(ref Vect2 p) { return HomogeneTransform(p); }

        /// <summary>
        /// Transforms the 2-D point p with the affine part (linear map and translation).
        /// </summary>
        public Vect2 AffineTransform(Vect2 p)
        {
            return new Vect2(p.x * m11 + p.y * m21 + m31, p.x * m12 + p.y * m22 + m32);
        }

        /// <summary>
        /// Transforms the 2-D direction v with the linear part only.
        /// </summary>
        public Vect2 AffineTransformWithoutTranslation(Vect2 v)
        {
            return new Vect2(v.x * m11 + v.y * m21, v.x * m12 + v.y * m22);
        }

        /// <summary>
        /// The box around the transformed corners of the box.
        /// </summary>
        public Geometry.AABB2 HomogeneTransform(Geometry.AABB2 box) { return box.Transform(ref this); }

        public Vect2[] HomogeneTransformAll(IList<Vect2> points)
        {
            var result = new Vect2[points.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = HomogeneTransform(points[i]);
            return result;
        }

        public void HomogeneTransformAllInplace(IList<Vect2> points)
        {
            for (int i = 0; i < points.Count; i++)
                points[i] = HomogeneTransform(points[i]);
        }

        #endregion

        #region 2-D transform factories

        public static Matrix3x3 CreateTranslation(Vect2 t) { return new Matrix3x3(1, 0, 0, 0, 1, 0, t.x, t.y, 1); }

        public static Matrix3x3 CreateTranslation(ref Vect2 t) { return CreateTranslation(t); }

        public static Matrix3x3 CreateTranslation(double x, double y) { return new Matrix3x3(1, 0, 0, 0, 1, 0, x, y, 1); }

        /// <summary>
        /// A counterclockwise rotation by angle (radians) about the origin.
        /// </summary>
        public static Matrix3x3 CreateRotation(double angle)
        {
            double c = System.Math.Cos(angle), s = System.Math.Sin(angle);
            return new Matrix3x3(c, s, 0, -s, c, 0, 0, 0, 1);
        }

        /// <summary>
        /// A counterclockwise rotation by angle (radians) about center.
        /// </summary>
        public static Matrix3x3 CreateRotation(ref Vect2 center, double angle)
        {
            return CreateTranslation(-center) * CreateRotation(angle) * CreateTranslation(center);
        }

        public static Matrix3x3 CreateRotation(Vect2 center, double angle) { return CreateRotation(ref center, angle); }

        public static Matrix3x3 CreateScale(double sx, double sy) { return new Matrix3x3(sx, 0, 0, 0, sy, 0, 0, 0, 1); }

        public static Matrix3x3 CreateScale(Vect2 scale) { return CreateScale(scale.x, scale.y); }

        public static Matrix3x3 CreateScale(ref Vect2 center, Vect2 scale)
        {
            return CreateTranslation(-center) * CreateScale(scale) * CreateTranslation(center);
        }

        public static Matrix3x3 CreateScale(ref Vect2 center, double scale) { return CreateUniformScale(ref center, scale); }

        public static Matrix3x3 CreateUniformScale(double scale) { return CreateScale(scale, scale); }

        public static Matrix3x3 CreateUniformScale(ref Vect2 center, double scale)
        {
            return CreateTranslation(-center) * CreateUniformScale(scale) * CreateTranslation(center);
        }

        /// <summary>
        /// Maps the x-axis to xAxis, the y-axis to yAxis and the origin to origin.
        /// </summary>
        public static Matrix3x3 CreateTransform(Vect2 xAxis, Vect2 yAxis, Vect2 origin)
        {
            return new Matrix3x3(xAxis.x, xAxis.y, 0, yAxis.x, yAxis.y, 0, origin.x, origin.y, 1);
        }

        public static Matrix3x3 CreateTransform(Vect2 xAxis, Vect2 yAxis) { return CreateTransform(xAxis, yAxis, Vect2.Zero); }

        /// <summary>
        /// A counterclockwise rotation by angle about the origin followed by a translation by
        /// position.
        /// </summary>
        public static Matrix3x3 CreateAffineTransform(Vect2 position, double angle)
        {
            Matrix3x3 m = CreateRotation(angle);
            m.m31 = position.x;
            m.m32 = position.y;
            return m;
        }

        public static Matrix3x3 CreateAffineTransform(Vect2 position, double angle, Vect2 scale)
        {
            return CreateScale(scale) * CreateAffineTransform(position, angle);
        }

        public static Matrix3x3 CreateAffineTransform(Vect2 position, double angle, double uniformScale)
        {
            return CreateUniformScale(uniformScale) * CreateAffineTransform(position, angle);
        }

        /// <summary>
        /// The reflection across the line through origin with the given direction.
        /// </summary>
        public static Matrix3x3 CreateMirror(Vect2 origin, Vect2 direction)
        {
            Vect2 d = Vect2.Normalize(direction);
            double xx = d.x * d.x - d.y * d.y;
            double xy = 2 * d.x * d.y;
            var mirror = new Matrix3x3(xx, xy, 0, xy, -xx, 0, 0, 0, 1);
            return CreateTranslation(-origin) * mirror * CreateTranslation(origin);
        }

        #endregion

        #region Equality

        public bool Equals(Matrix3x3 o)
        {
            return m11 == o.m11 && m12 == o.m12 && m13 == o.m13 && m21 == o.m21 && m22 == o.m22 && m23 == o.m23
                && m31 == o.m31 && m32 == o.m32 && m33 == o.m33;
        }

        public bool ExactEquals(ref Matrix3x3 o) { return Equals(o); }

        public override bool Equals(object obj) { return obj is Matrix3x3 && Equals((Matrix3x3)obj); }

        public override int GetHashCode()
        {
            unchecked
            {
                int h = m11.GetHashCode();
                h = h * 397 ^ m12.GetHashCode();
                h = h * 397 ^ m21.GetHashCode();
                h = h * 397 ^ m22.GetHashCode();
                h = h * 397 ^ m31.GetHashCode();
                h = h * 397 ^ m32.GetHashCode();
                return h;
            }
        }

        public static bool operator ==(Matrix3x3 a, Matrix3x3 b) { return a.Equals(b); }
        public static bool operator !=(Matrix3x3 a, Matrix3x3 b) { return !a.Equals(b); }

        #endregion

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[({0}; {1}; {2}) ({3}; {4}; {5}) ({6}; {7}; {8})]",
                m11, m12, m13, m21, m22, m23, m31, m32, m33);
        }
    }
}
