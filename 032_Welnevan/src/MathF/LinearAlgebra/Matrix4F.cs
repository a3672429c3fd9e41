using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.LinearAlgebra
{
    /// <summary>
    /// A 4x4 matrix of floats, the float twin of Matrix4x4: row-major (m[row][column]); as a 3-D
    /// transform it works on row vectors, a point p becomes (p.x, p.y, p.z, 1) * M, so m41, m42,
    /// m43 hold the translation and A * B applies A first, then B. The camera matrices are
    /// right-handed with depth in [0, 1] after projection. A blittable struct of exactly these
    /// sixteen floats, since callers hand it to the renderer.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Matrix4F : IEquatable<Matrix4F>
    {
        public float m11, m12, m13, m14;
        public float m21, m22, m23, m24;
        public float m31, m32, m33, m34;
        public float m41, m42, m43, m44;

        public static readonly Matrix4F Identity = new Matrix4F(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);
        public static readonly Matrix4F Zero = new Matrix4F();

        #region Constructors

        public Matrix4F(float m11, float m12, float m13, float m14,
                        float m21, float m22, float m23, float m24,
                        float m31, float m32, float m33, float m34,
                        float m41, float m42, float m43, float m44)
        {
            this.m11 = m11; this.m12 = m12; this.m13 = m13; this.m14 = m14;
            this.m21 = m21; this.m22 = m22; this.m23 = m23; this.m24 = m24;
            this.m31 = m31; this.m32 = m32; this.m33 = m33; this.m34 = m34;
            this.m41 = m41; this.m42 = m42; this.m43 = m43; this.m44 = m44;
        }

        /// <summary>
        /// The elements row by row.
        /// </summary>
        public Matrix4F(float[] m)
            : this(m[0], m[1], m[2], m[3], m[4], m[5], m[6], m[7], m[8], m[9], m[10], m[11], m[12], m[13], m[14], m[15]) { }

        /// <summary>
        /// The 3-D embedding of a linear 3x3 matrix (no translation).
        /// </summary>
        public Matrix4F(Matrix3F m)
            : this(m.m11, m.m12, m.m13, 0, m.m21, m.m22, m.m23, 0, m.m31, m.m32, m.m33, 0, 0, 0, 0, 1) { }

        #endregion

        #region Properties

        public Vect3F Row1 { get { return new Vect3F(m11, m12, m13); } }
        public Vect3F Row2 { get { return new Vect3F(m21, m22, m23); } }
        public Vect3F Row3 { get { return new Vect3F(m31, m32, m33); } }

        /// <summary>
        /// The translation part (m41, m42, m43).
        /// </summary>
        public Vect3F Translation
        {
            get { return new Vect3F(m41, m42, m43); }
            set { m41 = value.x; m42 = value.y; m43 = value.z; }
        }

        public Matrix4F Inverse { get { return Invert(ref this); } }

        public Matrix4F Transposed
        {
            get { return new Matrix4F(m11, m21, m31, m41, m12, m22, m32, m42, m13, m23, m33, m43, m14, m24, m34, m44); }
        }

        public float Det
        {
            get
            {
                float s0 = m11 * m22 - m21 * m12, s1 = m11 * m23 - m21 * m13, s2 = m11 * m24 - m21 * m14;
                float s3 = m12 * m23 - m22 * m13, s4 = m12 * m24 - m22 * m14, s5 = m13 * m24 - m23 * m14;
                float c5 = m33 * m44 - m43 * m34, c4 = m32 * m44 - m42 * m34, c3 = m32 * m43 - m42 * m33;
                float c2 = m31 * m44 - m41 * m34, c1 = m31 * m43 - m41 * m33, c0 = m31 * m42 - m41 * m32;
                return s0 * c5 - s1 * c4 + s2 * c3 + s3 * c2 - s4 * c1 + s5 * c0;
            }
        }

        /// <summary>
        /// True when the determinant is not zero, so the inverse exists.
        /// </summary>
        public bool IsInvertable
        {
            get
            {
                float det = Det;
                return det != 0 && !float.IsNaN(det) && !float.IsInfinity(det);
            }
        }

        /// <summary>
        /// True when the transform mirrors, so that it turns the orientation of faces over.
        /// </summary>
        public bool IsOrientationReversing { get { return Linear.Det < 0; } }

        /// <summary>
        /// Splits the linear part as T * Q (row vectors): Q (rotation) has orthonormal rows, the
        /// rows of this matrix made orthonormal one after the other, so its determinant has the
        /// sign of this matrix's, and T (reflection) is lower triangular with a positive diagonal.
        /// Both come without translation.
        /// </summary>
        public void DecomposeQR(out Matrix4F rotation, out Matrix4F reflection)
        {
            Vect3F r1 = Row1, r2 = Row2, r3 = Row3;
            Vect3F q1 = r1.Normalized;
            Vect3F q2 = (r2 - q1 * (r2 * q1)).Normalized;
            Vect3F q3 = (r3 - q1 * (r3 * q1) - q2 * (r3 * q2)).Normalized;
            rotation = new Matrix4F(new Matrix3F(q1, q2, q3));
            reflection = new Matrix4F(new Matrix3F(r1 * q1, 0, 0, r2 * q1, r2 * q2, 0, r3 * q1, r3 * q2, r3 * q3));
        }

        /// <summary>
        /// The upper left 3x3 (linear) part.
        /// </summary>
        public Matrix3F Linear
        {
            get { return new Matrix3F(m11, m12, m13, m21, m22, m23, m31, m32, m33); }
        }

        /// <summary>
        /// Scales rows 1 to 3 to unit length, leaving a pure rotation (and the translation).
        /// </summary>
        public void Normalize()
        {
            float l1 = (float)System.Math.Sqrt(m11 * m11 + m12 * m12 + m13 * m13);
            float l2 = (float)System.Math.Sqrt(m21 * m21 + m22 * m22 + m23 * m23);
            float l3 = (float)System.Math.Sqrt(m31 * m31 + m32 * m32 + m33 * m33);
            m11 /= l1; m12 /= l1; m13 /= l1;
            m21 /= l2; m22 /= l2; m23 /= l2;
            m31 /= l3; m32 /= l3; m33 /= l3;
        }

        /// <summary>
        /// The inverse without a test for a singular matrix, which gives infinite or NaN elements.
        /// </summary>
        public Matrix4F InvertUnchecked() { return Invert(ref this); }

        #endregion

        #region Conversions

        public static implicit operator Matrix4x4(Matrix4F m)
        {
            return new Matrix4x4(m.m11, m.m12, m.m13, m.m14, m.m21, m.m22, m.m23, m.m24,
                                 m.m31, m.m32, m.m33, m.m34, m.m41, m.m42, m.m43, m.m44);
        }

        public static explicit operator Matrix4F(Matrix4x4 m)
        {
            return new Matrix4F((float)m.m11, (float)m.m12, (float)m.m13, (float)m.m14,
                                (float)m.m21, (float)m.m22, (float)m.m23, (float)m.m24,
                                (float)m.m31, (float)m.m32, (float)m.m33, (float)m.m34,
                                (float)m.m41, (float)m.m42, (float)m.m43, (float)m.m44);
        }

        #endregion

        #region Arithmetic

        public static Matrix4F Multiply(Matrix4F a, Matrix4F b) { return Multiply(ref a, ref b); }

        public static Matrix4F Multiply(ref Matrix4F a, ref Matrix4F b)
        {
            Matrix4F r;
            r.m11 = a.m11 * b.m11 + a.m12 * b.m21 + a.m13 * b.m31 + a.m14 * b.m41;
            r.m12 = a.m11 * b.m12 + a.m12 * b.m22 + a.m13 * b.m32 + a.m14 * b.m42;
            r.m13 = a.m11 * b.m13 + a.m12 * b.m23 + a.m13 * b.m33 + a.m14 * b.m43;
            r.m14 = a.m11 * b.m14 + a.m12 * b.m24 + a.m13 * b.m34 + a.m14 * b.m44;
            r.m21 = a.m21 * b.m11 + a.m22 * b.m21 + a.m23 * b.m31 + a.m24 * b.m41;
            r.m22 = a.m21 * b.m12 + a.m22 * b.m22 + a.m23 * b.m32 + a.m24 * b.m42;
            r.m23 = a.m21 * b.m13 + a.m22 * b.m23 + a.m23 * b.m33 + a.m24 * b.m43;
            r.m24 = a.m21 * b.m14 + a.m22 * b.m24 + a.m23 * b.m34 + a.m24 * b.m44;
            r.m31 = a.m31 * b.m11 + a.m32 * b.m21 + a.m33 * b.m31 + a.m34 * b.m41;
            r.m32 = a.m31 * b.m12 + a.m32 * b.m22 + a.m33 * b.m32 + a.m34 * b.m42;
            r.m33 = a.m31 * b.m13 + a.m32 * b.m23 + a.m33 * b.m33 + a.m34 * b.m43;
            r.m34 = a.m31 * b.m14 + a.m32 * b.m24 + a.m33 * b.m34 + a.m34 * b.m44;
            r.m41 = a.m41 * b.m11 + a.m42 * b.m21 + a.m43 * b.m31 + a.m44 * b.m41;
            r.m42 = a.m41 * b.m12 + a.m42 * b.m22 + a.m43 * b.m32 + a.m44 * b.m42;
            r.m43 = a.m41 * b.m13 + a.m42 * b.m23 + a.m43 * b.m33 + a.m44 * b.m43;
            r.m44 = a.m41 * b.m14 + a.m42 * b.m24 + a.m43 * b.m34 + a.m44 * b.m44;
            return r;
        }

        public static Matrix4F operator *(Matrix4F a, Matrix4F b) { return Multiply(ref a, ref b); }

        public static Matrix4F Invert(Matrix4F m) { return Invert(ref m); }

        /// <summary>
        /// The inverse through the adjugate; a singular matrix gives infinite or NaN elements.
        /// </summary>
        public static Matrix4F Invert(ref Matrix4F m)
        {
            float s0 = m.m11 * m.m22 - m.m21 * m.m12, s1 = m.m11 * m.m23 - m.m21 * m.m13;
            float s2 = m.m11 * m.m24 - m.m21 * m.m14, s3 = m.m12 * m.m23 - m.m22 * m.m13;
            float s4 = m.m12 * m.m24 - m.m22 * m.m14, s5 = m.m13 * m.m24 - m.m23 * m.m14;
            float c5 = m.m33 * m.m44 - m.m43 * m.m34, c4 = m.m32 * m.m44 - m.m42 * m.m34;
            float c3 = m.m32 * m.m43 - m.m42 * m.m33, c2 = m.m31 * m.m44 - m.m41 * m.m34;
            float c1 = m.m31 * m.m43 - m.m41 * m.m33, c0 = m.m31 * m.m42 - m.m41 * m.m32;
            float inv = 1f / (s0 * c5 - s1 * c4 + s2 * c3 + s3 * c2 - s4 * c1 + s5 * c0);
            Matrix4F r;
            r.m11 = (m.m22 * c5 - m.m23 * c4 + m.m24 * c3) * inv;
            r.m12 = (-m.m12 * c5 + m.m13 * c4 - m.m14 * c3) * inv;
            r.m13 = (m.m42 * s5 - m.m43 * s4 + m.m44 * s3) * inv;
            r.m14 = (-m.m32 * s5 + m.m33 * s4 - m.m34 * s3) * inv;
            r.m21 = (-m.m21 * c5 + m.m23 * c2 - m.m24 * c1) * inv;
            r.m22 = (m.m11 * c5 - m.m13 * c2 + m.m14 * c1) * inv;
            r.m23 = (-m.m41 * s5 + m.m43 * s2 - m.m44 * s1) * inv;
            r.m24 = (m.m31 * s5 - m.m33 * s2 + m.m34 * s1) * inv;
            r.m31 = (m.m21 * c4 - m.m22 * c2 + m.m24 * c0) * inv;
            r.m32 = (-m.m11 * c4 + m.m12 * c2 - m.m14 * c0) * inv;
            r.m33 = (m.m41 * s4 - m.m42 * s2 + m.m44 * s0) * inv;
            r.m34 = (-m.m31 * s4 + m.m32 * s2 - m.m34 * s0) * inv;
            r.m41 = (-m.m21 * c3 + m.m22 * c1 - m.m23 * c0) * inv;
            r.m42 = (m.m11 * c3 - m.m12 * c1 + m.m13 * c0) * inv;
            r.m43 = (-m.m41 * s3 + m.m42 * s1 - m.m43 * s0) * inv;
            r.m44 = (m.m31 * s3 - m.m32 * s1 + m.m33 * s0) * inv;
            return r;
        }

        #endregion

        #region Transforming vectors

        /// <summary>
        /// Transforms the point p, dividing by the homogeneous coordinate.
        /// </summary>
        public Vect3F HomogeneTransform(Vect3F p)
        {
            float w = p.x * m14 + p.y * m24 + p.z * m34 + m44;
            return new Vect3F((p.x * m11 + p.y * m21 + p.z * m31 + m41) / w,
                              (p.x * m12 + p.y * m22 + p.z * m32 + m42) / w,
                              (p.x * m13 + p.y * m23 + p.z * m33 + m43) / w);
        }

        public static Vect3F HomogeneTransform(Vect3F p, ref Matrix4F m) { return m.HomogeneTransform(p); }

        public static Vect3F HomogeneTransform(ref Vect3F p, ref Matrix4F m) { return m.HomogeneTransform(p); }

        /// <summary>
        /// The ray through the transformed start and the transformed point one direction ahead.
        /// </summary>
        public static Geometry.RayF HomogeneTransform(ref Geometry.RayF ray, ref Matrix4F m)
        {
            var start = m.HomogeneTransform(ray.Start);
            return new Geometry.RayF(start, m.HomogeneTransform(ray.Start + ray.Direction) - start);
        }

        public static Vect3F[] HomogeneTransform(Vect3F[] points, Matrix4F m) { return m.HomogeneTransformAll(points); }

        public Vect3F[] HomogeneTransformAll(IList<Vect3F> points)
        {
            var result = new Vect3F[points.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = HomogeneTransform(points[i]);
            return result;
        }

        public void HomogeneTransformAllInplace(IList<Vect3F> points)
        {
            for (int i = 0; i < points.Count; i++)
                points[i] = HomogeneTransform(points[i]);
        }

        /// <summary>
        /// Transforms the point p with the affine part (rows 1 to 3 and the translation).
        /// </summary>
        public Vect3F AffineTransform(Vect3F p)
        {
            return new Vect3F(p.x * m11 + p.y * m21 + p.z * m31 + m41,
                              p.x * m12 + p.y * m22 + p.z * m32 + m42,
                              p.x * m13 + p.y * m23 + p.z * m33 + m43);
        }

        /// <summary>
        /// Transforms the direction v with rows 1 to 3 only.
        /// </summary>
        public Vect3F AffineTransformWithoutTranslation(Vect3F v)
        {
            return new Vect3F(v.x * m11 + v.y * m21 + v.z * m31, v.x * m12 + v.y * m22 + v.z * m32, v.x * m13 + v.y * m23 + v.z * m33);
        }

        /// <summary>
        /// Transforms a surface normal: by the inverse transpose of the linear part, so that it
        /// stays normal to transformed surfaces under non-uniform scale, then normalized.
        /// </summary>
        public static Vect3F TransformNormalVector(Vect3F normal, ref Matrix4F m)
        {
            Matrix3F inverseTransposed = m.Linear.Inverse.Transposed;
            return inverseTransposed.Transform(normal).Normalized;
        }

        /// <summary>
        /// Transforms the vertices: positions by the affine part, normals as TransformNormalVector
        /// does; texture coordinates are kept.
        /// </summary>
        public static VertexPNT[] AffineTransformAll(IList<VertexPNT> vertices, ref Matrix4F m)
        {
            Matrix3F normalMatrix = m.Linear.Inverse.Transposed;
            var result = new VertexPNT[vertices.Count];
            for (int i = 0; i < result.Length; i++)
            {
                VertexPNT v = vertices[i];
                result[i] = new VertexPNT(m.AffineTransform(v.Position), normalMatrix.Transform(v.Normal).Normalized, v.Texture);
            }
            return result;
        }

        public static Vect3F[] AffineTransformAll(IList<Vect3F> points, ref Matrix4F m)
        {
            var result = new Vect3F[points.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = m.AffineTransform(points[i]);
            return result;
        }

        /// <summary>
        /// The row vector v times m.
        /// </summary>
        public static Vect4F Transform(ref Vect4F v, ref Matrix4F m)
        {
            return new Vect4F(v.x * m.m11 + v.y * m.m21 + v.z * m.m31 + v.w * m.m41,
                              v.x * m.m12 + v.y * m.m22 + v.z * m.m32 + v.w * m.m42,
                              v.x * m.m13 + v.y * m.m23 + v.z * m.m33 + v.w * m.m43,
                              v.x * m.m14 + v.y * m.m24 + v.z * m.m34 + v.w * m.m44);
        }

        public static Vect4F Transform(Vect4F v, Matrix4F m) { return Transform(ref v, ref m); }

        #endregion

        #region Factories

        public static Matrix4F CreateTranslation(Vect3F t) { return CreateTranslation(t.x, t.y, t.z); }

        public static Matrix4F CreateTranslation(float x, float y, float z)
        {
            return new Matrix4F(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, x, y, z, 1);
        }

        public static Matrix4F CreateScale(float sx, float sy, float sz)
        {
            return new Matrix4F(sx, 0, 0, 0, 0, sy, 0, 0, 0, 0, sz, 0, 0, 0, 0, 1);
        }

        public static Matrix4F CreateScale(Vect3F s) { return CreateScale(s.x, s.y, s.z); }

        public static Matrix4F CreateUniformScale(float s) { return CreateScale(s, s, s); }

        /// <summary>
        /// A counterclockwise (right-handed) rotation by angle about the x-axis.
        /// </summary>
        public static Matrix4F CreateRotationX(float angle)
        {
            float c = (float)System.Math.Cos(angle), s = (float)System.Math.Sin(angle);
            return new Matrix4F(1, 0, 0, 0, 0, c, s, 0, 0, -s, c, 0, 0, 0, 0, 1);
        }

        public static Matrix4F CreateRotationY(float angle)
        {
            float c = (float)System.Math.Cos(angle), s = (float)System.Math.Sin(angle);
            return new Matrix4F(c, 0, -s, 0, 0, 1, 0, 0, s, 0, c, 0, 0, 0, 0, 1);
        }

        public static Matrix4F CreateRotationZ(float angle)
        {
            float c = (float)System.Math.Cos(angle), s = (float)System.Math.Sin(angle);
            return new Matrix4F(c, s, 0, 0, -s, c, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);
        }

        /// <summary>
        /// A counterclockwise (right-handed) rotation by angle about the axis through the origin.
        /// </summary>
        public static Matrix4F CreateRotation(Vect3F axis, float angle)
        {
            return CreateRotation(QuatF.CreateRotationAxis(axis, angle));
        }

        public static Matrix4F CreateRotation(QuatF q)
        {
            float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
            float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
            float xw = q.x * q.w, yw = q.y * q.w, zw = q.z * q.w;
            return new Matrix4F(
                1 - 2 * (yy + zz), 2 * (xy + zw), 2 * (xz - yw), 0,
                2 * (xy - zw), 1 - 2 * (xx + zz), 2 * (yz + xw), 0,
                2 * (xz + yw), 2 * (yz - xw), 1 - 2 * (xx + yy), 0,
                0, 0, 0, 1);
        }

        /// <summary>
        /// Maps the x-, y- and z-axis to the given axes and the origin to origin.
        /// </summary>
        public static Matrix4F CreateTransform(Vect3F xAxis, Vect3F yAxis, Vect3F zAxis, Vect3F origin)
        {
            return new Matrix4F(xAxis.x, xAxis.y, xAxis.z, 0, yAxis.x, yAxis.y, yAxis.z, 0,
                                zAxis.x, zAxis.y, zAxis.z, 0, origin.x, origin.y, origin.z, 1);
        }

        /// <summary>
        /// The right-handed view matrix of a camera at eye looking at target: the camera looks
        /// along its negative z-axis, with up as its y-axis as far as it is normal to the view.
        /// </summary>
        public static Matrix4F CreateLookAt(Vect3F eye, Vect3F target, Vect3F up)
        {
            Vect3F zAxis = Vect3F.Normalize(eye - target);
            Vect3F xAxis = Vect3F.Normalize(Vect3F.Cross(up, zAxis));
            Vect3F yAxis = Vect3F.Cross(zAxis, xAxis);
            return new Matrix4F(xAxis.x, yAxis.x, zAxis.x, 0,
                                xAxis.y, yAxis.y, zAxis.y, 0,
                                xAxis.z, yAxis.z, zAxis.z, 0,
                                -Vect3F.Dot(xAxis, eye), -Vect3F.Dot(yAxis, eye), -Vect3F.Dot(zAxis, eye), 1);
        }

        /// <summary>
        /// The right-handed perspective projection: the view frustum with the vertical opening
        /// angle fovY (radians) and width/height aspect between the near and far planes goes to
        /// x, y in [-1, 1] and depth in [0, 1].
        /// </summary>
        public static Matrix4F CreatePerspectiveFieldOfView(float fovY, float aspect, float near, float far)
        {
            float yScale = 1f / (float)System.Math.Tan(fovY * 0.5f);
            float xScale = yScale / aspect;
            return new Matrix4F(xScale, 0, 0, 0,
                                0, yScale, 0, 0,
                                0, 0, far / (near - far), -1,
                                0, 0, near * far / (near - far), 0);
        }

        /// <summary>
        /// The inverse of CreatePerspectiveFieldOfView with the same arguments.
        /// </summary>
        public static Matrix4F CreateInversePerspectiveFieldOfView(float fovY, float aspect, float near, float far)
        {
            float yScale = 1f / (float)System.Math.Tan(fovY * 0.5f);
            float xScale = yScale / aspect;
            return new Matrix4F(1f / xScale, 0, 0, 0,
                                0, 1f / yScale, 0, 0,
                                0, 0, 0, (near - far) / (near * far),
                                0, 0, -1, 1f / near);
        }

        /// <summary>
        /// The right-handed orthographic projection of a width x height view between the near and
        /// far planes to x, y in [-1, 1] and depth in [0, 1].
        /// </summary>
        public static Matrix4F CreateOrthographic(float width, float height, float near, float far)
        {
            return new Matrix4F(2f / width, 0, 0, 0,
                                0, 2f / height, 0, 0,
                                0, 0, 1f / (near - far), 0,
                                0, 0, near / (near - far), 1);
        }

        /// <summary>
        /// The inverse of CreateOrthographic with the same arguments.
        /// </summary>
        public static Matrix4F CreateInverseOrthographic(float width, float height, float near, float far)
        {
            return new Matrix4F(width * 0.5f, 0, 0, 0,
                                0, height * 0.5f, 0, 0,
                                0, 0, near - far, 0,
                                0, 0, -near, 1);
        }

        #endregion

        #region Equality

        public bool Equals(Matrix4F o)
        {
            return m11 == o.m11 && m12 == o.m12 && m13 == o.m13 && m14 == o.m14
                && m21 == o.m21 && m22 == o.m22 && m23 == o.m23 && m24 == o.m24
                && m31 == o.m31 && m32 == o.m32 && m33 == o.m33 && m34 == o.m34
                && m41 == o.m41 && m42 == o.m42 && m43 == o.m43 && m44 == o.m44;
        }

        public override bool Equals(object obj) { return obj is Matrix4F && Equals((Matrix4F)obj); }

        public override int GetHashCode()
        {
            unchecked
            {
                int h = m11.GetHashCode();
                h = h * 397 ^ m22.GetHashCode();
                h = h * 397 ^ m33.GetHashCode();
                h = h * 397 ^ m41.GetHashCode();
                h = h * 397 ^ m42.GetHashCode();
                h = h * 397 ^ m43.GetHashCode();
                return h;
            }
        }

        public static bool operator ==(Matrix4F a, Matrix4F b) { return a.Equals(b); }
        public static bool operator !=(Matrix4F a, Matrix4F b) { return !a.Equals(b); }

        #endregion

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture,
                "[({0}; {1}; {2}; {3}) ({4}; {5}; {6}; {7}) ({8}; {9}; {10}; {11}) ({12}; {13}; {14}; {15})]",
                m11, m12, m13, m14, m21, m22, m23, m24, m31, m32, m33, m34, m41, m42, m43, m44);
        }
    }
}
