using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.LinearAlgebra
{
    /// <summary>
    /// A 3x3 matrix of floats, the float twin of Matrix3x3: row-major (m[row][column]); as a 2-D
    /// transform it works on row vectors, a point p becomes (p.x, p.y, 1) * M, so the translation
    /// is m31, m32 and A * B applies A first, then B. A blittable struct of exactly these nine
    /// floats, since callers pin it and hand it to native code.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Matrix3F : IEquatable<Matrix3F>
    {
        public float m11, m12, m13;
        public float m21, m22, m23;
        public float m31, m32, m33;

        public static readonly Matrix3F Identity = new Matrix3F(1, 0, 0, 0, 1, 0, 0, 0, 1);
        public static readonly Matrix3F Zero = new Matrix3F();

        #region Constructors

        public Matrix3F(float m11, float m12, float m13,
                        float m21, float m22, float m23,
                        float m31, float m32, float m33)
        {
            this.m11 = m11; this.m12 = m12; this.m13 = m13;
            this.m21 = m21; this.m22 = m22; this.m23 = m23;
            this.m31 = m31; this.m32 = m32; this.m33 = m33;
        }

        /// <summary>
        /// A matrix with the given rows.
        /// </summary>
        public Matrix3F(Vect3F row1, Vect3F row2, Vect3F row3)
            : this(row1.x, row1.y, row1.z, row2.x, row2.y, row2.z, row3.x, row3.y, row3.z) { }

        #endregion

        #region Properties

        public Vect3F Row1 { get { return new Vect3F(m11, m12, m13); } }
        public Vect3F Row2 { get { return new Vect3F(m21, m22, m23); } }
        public Vect3F Row3 { get { return new Vect3F(m31, m32, m33); } }
        public Vect3F Column1 { get { return new Vect3F(m11, m21, m31); } }
        public Vect3F Column2 { get { return new Vect3F(m12, m22, m32); } }
        public Vect3F Column3 { get { return new Vect3F(m13, m23, m33); } }

        public float Det
        {
            get
            {
                return m11 * (m22 * m33 - m23 * m32)
                     - m12 * (m21 * m33 - m23 * m31)
                     + m13 * (m21 * m32 - m22 * m31);
            }
        }

        public Matrix3F Inverse { get { return Invert(ref this); } }

        public Matrix3F Transposed { get { return new Matrix3F(m11, m21, m31, m12, m22, m32, m13, m23, m33); } }

        /// <summary>
        /// The 2-D translation part (m31, m32).
        /// </summary>
        public Vect2F Translation { get { return new Vect2F(m31, m32); } }

        #endregion

        #region Conversions

        public static explicit operator Matrix3x3(Matrix3F m)
        {
            return new Matrix3x3(m.m11, m.m12, m.m13, m.m21, m.m22, m.m23, m.m31, m.m32, m.m33);
        }

        public static explicit operator Matrix3F(Matrix3x3 m)
        {
            return new Matrix3F((float)m.m11, (float)m.m12, (float)m.m13, (float)m.m21, (float)m.m22, (float)m.m23,
                (float)m.m31, (float)m.m32, (float)m.m33);
        }

        public Matrix3x3 ToMatrix3x3() { return (Matrix3x3)this; }

        #endregion

        #region Arithmetic

        public static Matrix3F Multiply(ref Matrix3F a, ref Matrix3F b)
        {
            return new Matrix3F(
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

        public static Matrix3F Multiply(Matrix3F a, Matrix3F b) { return Multiply(ref a, ref b); }

        public static Matrix3F operator *(Matrix3F a, Matrix3F b) { return Multiply(ref a, ref b); }

        public static Matrix3F operator *(Matrix3F a, float s)
        {
            return new Matrix3F(a.m11 * s, a.m12 * s, a.m13 * s, a.m21 * s, a.m22 * s, a.m23 * s, a.m31 * s, a.m32 * s, a.m33 * s);
        }

        public static Matrix3F operator *(float s, Matrix3F a) { return a * s; }

        public static Matrix3F operator +(Matrix3F a, Matrix3F b)
        {
            return new Matrix3F(a.m11 + b.m11, a.m12 + b.m12, a.m13 + b.m13, a.m21 + b.m21, a.m22 + b.m22, a.m23 + b.m23,
                a.m31 + b.m31, a.m32 + b.m32, a.m33 + b.m33);
        }

        public static Vect3F operator *(Vect3F v, Matrix3F m) { return m.Transform(v); }

        /// <summary>
        /// The inverse through the adjugate; a singular matrix gives infinite or NaN elements.
        /// </summary>
        public static Matrix3F Invert(ref Matrix3F m)
        {
            float c11 = m.m22 * m.m33 - m.m23 * m.m32;
            float c12 = m.m23 * m.m31 - m.m21 * m.m33;
            float c13 = m.m21 * m.m32 - m.m22 * m.m31;
            float invDet = 1f / (m.m11 * c11 + m.m12 * c12 + m.m13 * c13);
            return new Matrix3F(
                c11 * invDet, (m.m13 * m.m32 - m.m12 * m.m33) * invDet, (m.m12 * m.m23 - m.m13 * m.m22) * invDet,
                c12 * invDet, (m.m11 * m.m33 - m.m13 * m.m31) * invDet, (m.m13 * m.m21 - m.m11 * m.m23) * invDet,
                c13 * invDet, (m.m12 * m.m31 - m.m11 * m.m32) * invDet, (m.m11 * m.m22 - m.m12 * m.m21) * invDet);
        }

        public static Matrix3F Invert(Matrix3F m) { return Invert(ref m); }

        #endregion

        #region Transforming vectors

        /// <summary>
        /// The row vector v times this matrix (3-D linear map).
        /// </summary>
        public Vect3F Transform(Vect3F v)
        {
            return new Vect3F(v.x * m11 + v.y * m21 + v.z * m31, v.x * m12 + v.y * m22 + v.z * m32, v.x * m13 + v.y * m23 + v.z * m33);
        }

        /// <summary>
        /// Transforms the 2-D point p, dividing by the homogeneous coordinate.
        /// </summary>
        public Vect2F HomogeneTransform(Vect2F p)
        {
            float w = p.x * m13 + p.y * m23 + m33;
            return new Vect2F((p.x * m11 + p.y * m21 + m31) / w, (p.x * m12 + p.y * m22 + m32) / w);
        }

        public Vect2F HomogeneTransform(ref Vect2F p) { return HomogeneTransform(p); }

        /// <summary>
        /// Transforms the 2-D point p with the affine part (linear map and translation).
        /// </summary>
        public Vect2F AffineTransform(Vect2F p)
        {
            return new Vect2F(p.x * m11 + p.y * m21 + m31, p.x * m12 + p.y * m22 + m32);
        }

        /// <summary>
        /// Transforms the 2-D direction v with the linear part only.
        /// </summary>
        public Vect2F AffineTransformWithoutTranslation(Vect2F v)
        {
            return new Vect2F(v.x * m11 + v.y * m21, v.x * m12 + v.y * m22);
        }

        public Vect2F[] HomogeneTransformAll(IList<Vect2F> points)
        {
            var result = new Vect2F[points.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = HomogeneTransform(points[i]);
            return result;
        }

        #endregion

        #region 2-D transform factories

        public static Matrix3F CreateTranslation(Vect2F t) { return new Matrix3F(1, 0, 0, 0, 1, 0, t.x, t.y, 1); }

        public static Matrix3F CreateTranslation(float x, float y) { return new Matrix3F(1, 0, 0, 0, 1, 0, x, y, 1); }

        /// <summary>
        /// A counterclockwise rotation by angle (radians) about the origin.
        /// </summary>
        public static Matrix3F CreateRotation(float angle)
        {
            float c = (float)System.Math.Cos(angle), s = (float)System.Math.Sin(angle);
            return new Matrix3F(c, s, 0, -s, c, 0, 0, 0, 1);
        }

        public static Matrix3F CreateScale(float sx, float sy) { return new Matrix3F(sx, 0, 0, 0, sy, 0, 0, 0, 1); }

        public static Matrix3F CreateScale(Vect2F scale) { return CreateScale(scale.x, scale.y); }

        public static Matrix3F CreateUniformScale(float scale) { return CreateScale(scale, scale); }

        /// <summary>
        /// Maps the x-axis to xAxis, the y-axis to yAxis and the origin to origin.
        /// </summary>
        public static Matrix3F CreateTransform(Vect2F xAxis, Vect2F yAxis, Vect2F origin)
        {
            return new Matrix3F(xAxis.x, xAxis.y, 0, yAxis.x, yAxis.y, 0, origin.x, origin.y, 1);
        }

        /// <summary>
        /// The reflection across the given coordinate axis: X keeps x and negates y, Y keeps y and
        /// negates x.
        /// </summary>
        public static Matrix3F CreateMirror(Axis axis)
        {
            return axis == Axis.X ? CreateScale(1, -1) : CreateScale(-1, 1);
        }

        #endregion

        #region Equality

        public bool Equals(Matrix3F o)
        {
            return m11 == o.m11 && m12 == o.m12 && m13 == o.m13 && m21 == o.m21 && m22 == o.m22 && m23 == o.m23
                && m31 == o.m31 && m32 == o.m32 && m33 == o.m33;
        }

        public override bool Equals(object obj) { return obj is Matrix3F && Equals((Matrix3F)obj); }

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

        public static bool operator ==(Matrix3F a, Matrix3F b) { return a.Equals(b); }
        public static bool operator !=(Matrix3F a, Matrix3F b) { return !a.Equals(b); }

        #endregion

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[({0}; {1}; {2}) ({3}; {4}; {5}) ({6}; {7}; {8})]",
                m11, m12, m13, m21, m22, m23, m31, m32, m33);
        }
    }
}
