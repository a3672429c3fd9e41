/*
 * Provides 4x4 matrix algebra for row-vector 3-D transforms: construction, products, a determinant
 * and inverse built from shared 2x2 minors, transforms of points and directions, factories for
 * translation, scale, rotation and frames, and a split into scale, rotation and translation.
 * Homogeneous transforms divide by a w built from column 4, while affine ones ignore that column,
 * so the two agree only when column 4 is (0,0,0,1). The ref overloads pass the struct without
 * copying it and, apart from the in-place point transform, never change their arguments. Only
 * Normalize and the Translation setter mutate a matrix; everything else returns a new one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Welnevan.Math.LinearAlgebra
{
    /// <summary>
    /// A 4x4 matrix of doubles, row-major (m[row][column]). As a 3-D transform it works on row
    /// vectors: a point p becomes (p.x, p.y, p.z, 1) * M, so rows 1 to 3 are the images of the
    /// axes and m41, m42, m43 the translation; A * B applies A first, then B. A blittable struct of
    /// exactly these sixteen doubles.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Matrix4x4 : IEquatable<Matrix4x4>
    {
        public double m11, m12, m13, m14;
        public double m21, m22, m23, m24;
        public double m31, m32, m33, m34;
        public double m41, m42, m43, m44;

        public static readonly Matrix4x4 Identity = new Matrix4x4(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);
        /// <summary>
        /// All sixteen elements are 0, so as a homogeneous transform it gives w = 0 for every
        /// point.
        /// </summary>
        public static readonly Matrix4x4 Zero = new Matrix4x4();

        #region Constructors

        public Matrix4x4(double m11, double m12, double m13, double m14,
                         double m21, double m22, double m23, double m24,
                         double m31, double m32, double m33, double m34,
                         double m41, double m42, double m43, double m44)
        {
            this.m11 = m11; this.m12 = m12; this.m13 = m13; this.m14 = m14;
            this.m21 = m21; this.m22 = m22; this.m23 = m23; this.m24 = m24;
            this.m31 = m31; this.m32 = m32; this.m33 = m33; this.m34 = m34;
            this.m41 = m41; this.m42 = m42; this.m43 = m43; this.m44 = m44;
        }

        /// <summary>
        /// Indexed [row, column]; the array must be at least 4 by 4, or the access throws
        /// IndexOutOfRangeException.
        /// </summary>
        public Matrix4x4(double[,] m)
            : this(m[0, 0], m[0, 1], m[0, 2], m[0, 3], m[1, 0], m[1, 1], m[1, 2], m[1, 3],
                   m[2, 0], m[2, 1], m[2, 2], m[2, 3], m[3, 0], m[3, 1], m[3, 2], m[3, 3]) { }

        /// <summary>
        /// The elements row by row.
        /// </summary>
        public Matrix4x4(double[] m)
            : this(m[0], m[1], m[2], m[3], m[4], m[5], m[6], m[7], m[8], m[9], m[10], m[11], m[12], m[13], m[14], m[15]) { }

        /// <summary>
        /// The 3-D embedding of a linear 3x3 matrix (no translation).
        /// </summary>
        public Matrix4x4(Matrix3x3 m)
            : this(m.m11, m.m12, m.m13, 0, m.m21, m.m22, m.m23, 0, m.m31, m.m32, m.m33, 0, 0, 0, 0, 1) { }

        #endregion

        #region Properties

        /// <summary>
        /// The rows without their fourth element: the images of the x-, y- and z-axis under the
        /// linear part.
        /// </summary>
        public Vect3 Row1 { get { return new Vect3(m11, m12, m13); } }
        public Vect3 Row2 { get { return new Vect3(m21, m22, m23); } }
        public Vect3 Row3 { get { return new Vect3(m31, m32, m33); } }

        /// <summary>
        /// The translation part (m41, m42, m43).
        /// </summary>
        public Vect3 Translation
        {
            get { return new Vect3(m41, m42, m43); }
            set { m41 = value.x; m42 = value.y; m43 = value.z; }
        }

        /// <summary>
        /// Recomputed from the sixteen elements on every read; a singular matrix gives infinite or
        /// NaN elements, as in Invert.
        /// </summary>
        public Matrix4x4 Inverse { get { return Invert(ref this); } }

        public Matrix4x4 Transposed
        {
            // Swapping rows and columns turns this row-vector form into the column-vector form of
            // the same transform.
            get { return new Matrix4x4(m11, m21, m31, m41, m12, m22, m32, m42, m13, m23, m33, m43, m14, m24, m34, m44); }
        }

        public double Det
        {
            get
            {
                // Laplace expansion by complementary minors: the s values are 2x2 minors of rows 1
                // and 2, the c values those of rows 3 and 4 in the remaining columns, paired with
                // alternating signs. For the identity only s0 and c5 are 1, so the determinant is
                // 1.
                double s0 = m11 * m22 - m21 * m12, s1 = m11 * m23 - m21 * m13, s2 = m11 * m24 - m21 * m14;
                double s3 = m12 * m23 - m22 * m13, s4 = m12 * m24 - m22 * m14, s5 = m13 * m24 - m23 * m14;
                double c5 = m33 * m44 - m43 * m34, c4 = m32 * m44 - m42 * m34, c3 = m32 * m43 - m42 * m33;
                double c2 = m31 * m44 - m41 * m34, c1 = m31 * m43 - m41 * m33, c0 = m31 * m42 - m41 * m32;
                return s0 * c5 - s1 * c4 + s2 * c3 + s3 * c2 - s4 * c1 + s5 * c0;
            }
        }

        /// <summary>
        /// The matrix as a COLLADA &lt;matrix&gt; text: the column-vector form, row by row.
        /// </summary>
        public string ColladaString
        {
            get
            {
                // Columns are written as rows, so a translation (x, y, z) appears as the 4th, 8th
                // and 12th numbers.
                return string.Format(CultureInfo.InvariantCulture,
                    "{0} {1} {2} {3} {4} {5} {6} {7} {8} {9} {10} {11} {12} {13} {14} {15}",
                    m11, m21, m31, m41, m12, m22, m32, m42, m13, m23, m33, m43, m14, m24, m34, m44);
            }
        }

        /// <summary>
        /// Scales rows 1 to 3 to unit length, leaving a pure rotation (and the translation).
        /// </summary>
        public void Normalize()
        {
            // A zero row gives 0/0, i.e. NaN elements; column 4 and the translation row are left
            // untouched.
            double l1 = System.Math.Sqrt(m11 * m11 + m12 * m12 + m13 * m13);
            double l2 = System.Math.Sqrt(m21 * m21 + m22 * m22 + m23 * m23);
            double l3 = System.Math.Sqrt(m31 * m31 + m32 * m32 + m33 * m33);
            m11 /= l1; m12 /= l1; m13 /= l1;
            m21 /= l2; m22 /= l2; m23 /= l2;
            m31 /= l3; m32 /= l3; m33 /= l3;
        }

        #endregion

        #region Arithmetic

        public static Matrix4x4 Multiply(Matrix4x4 a, Matrix4x4 b) { return Multiply(ref a, ref b); }

        public static Matrix4x4 Multiply(ref Matrix4x4 a, ref Matrix4x4 b)
        {
            // Every element of r is assigned before return, as C# requires for the unassigned
            // local; writing into r rather than a or b keeps Multiply(ref m, ref m) correct.
            Matrix4x4 r;
            // Element (i,j) is row i of a times column j of b. Example: CreateTranslation(1,0,0) *
            // CreateScale(2) has m41 = 2, so the origin goes to (2,0,0): translate first, then
            // scale.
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

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) { return Multiply(ref a, ref b); }

        public static Matrix4x4 operator *(Matrix4x4 a, double s)
        {
            // All sixteen elements are scaled, m44 included. HomogeneTransform therefore returns
            // the same points, because w scales by s as well, while AffineTransform returns
            // results scaled by s.
            return new Matrix4x4(a.m11 * s, a.m12 * s, a.m13 * s, a.m14 * s, a.m21 * s, a.m22 * s, a.m23 * s, a.m24 * s,
                a.m31 * s, a.m32 * s, a.m33 * s, a.m34 * s, a.m41 * s, a.m42 * s, a.m43 * s, a.m44 * s);
        }

        public static Matrix4x4 Invert(Matrix4x4 m) { return Invert(ref m); }

        /// <summary>
        /// The inverse through the adjugate; a singular matrix gives infinite or NaN elements.
        /// </summary>
        public static Matrix4x4 Invert(ref Matrix4x4 m)
        {
            // The same twelve minors as Det; inv is 1 / determinant, so a singular matrix gives
            // infinities or NaN instead of an exception.
            double s0 = m.m11 * m.m22 - m.m21 * m.m12, s1 = m.m11 * m.m23 - m.m21 * m.m13;
            double s2 = m.m11 * m.m24 - m.m21 * m.m14, s3 = m.m12 * m.m23 - m.m22 * m.m13;
            double s4 = m.m12 * m.m24 - m.m22 * m.m14, s5 = m.m13 * m.m24 - m.m23 * m.m14;
            double c5 = m.m33 * m.m44 - m.m43 * m.m34, c4 = m.m32 * m.m44 - m.m42 * m.m34;
            double c3 = m.m32 * m.m43 - m.m42 * m.m33, c2 = m.m31 * m.m44 - m.m41 * m.m34;
            double c1 = m.m31 * m.m43 - m.m41 * m.m33, c0 = m.m31 * m.m42 - m.m41 * m.m32;
            double inv = 1.0 / (s0 * c5 - s1 * c4 + s2 * c3 + s3 * c2 - s4 * c1 + s5 * c0);
            Matrix4x4 r;
            // Each element is a cofactor in transposed position divided by the determinant.
            // Example: for CreateTranslation(x, y, z) the determinant is 1 and c1 = -x, so m41
            // becomes -x, the opposite translation.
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
        public Vect3 HomogeneTransform(Vect3 p)
        {
            // w comes from column 4 and is 1 for affine matrices; w = 0 gives infinite or NaN
            // coordinates.
            double w = p.x * m14 + p.y * m24 + p.z * m34 + m44;
            return new Vect3((p.x * m11 + p.y * m21 + p.z * m31 + m41) / w,
                             (p.x * m12 + p.y * m22 + p.z * m32 + m42) / w,
                             (p.x * m13 + p.y * m23 + p.z * m33 + m43) / w);
        }

        public Vect3 HomogeneTransform(ref Vect3 p) { return HomogeneTransform(p); }

        public static Vect3 HomogeneTransform(Vect3 p, ref Matrix4x4 m) { return m.HomogeneTransform(p); }

        /// <summary>
        /// Transforms p in place and returns it.
        /// </summary>
        public static Vect3 HomogeneTransform(ref Vect3 p, ref Matrix4x4 m) { return p = m.HomogeneTransform(p); }

        /// <summary>
        /// Transforms the point p with the affine part (rows 1 to 3 and the translation).
        /// </summary>
        public Vect3 AffineTransform(Vect3 p)
        {
            // Skips column 4 and the division, so for a perspective matrix the result differs from
            // HomogeneTransform.
            return new Vect3(p.x * m11 + p.y * m21 + p.z * m31 + m41,
                             p.x * m12 + p.y * m22 + p.z * m32 + m42,
                             p.x * m13 + p.y * m23 + p.z * m33 + m43);
        }

        public Vect3 AffineTransform(ref Vect3 p) { return AffineTransform(p); }

        /// <summary>
        /// Transforms the direction v with rows 1 to 3 only.
        /// </summary>
        public Vect3 AffineTransformWithoutTranslation(Vect3 v)
        {
            // Leaving out row 4 suits directions, which are differences of points, because a
            // translation cancels in any difference.
            return new Vect3(v.x * m11 + v.y * m21 + v.z * m31, v.x * m12 + v.y * m22 + v.z * m32, v.x * m13 + v.y * m23 + v.z * m33);
        }

        public Vect3 AffineTransformWithoutTranslation(ref Vect3 v) { return AffineTransformWithoutTranslation(v); }

        /// <summary>
        /// The row vector v times m.
        /// </summary>
        public static Vect4 Transform(ref Vect4 v, ref Matrix4x4 m)
        {
            // The full row-vector product, w included, with no division, so the result stays
            // homogeneous.
            return new Vect4(v.x * m.m11 + v.y * m.m21 + v.z * m.m31 + v.w * m.m41,
                             v.x * m.m12 + v.y * m.m22 + v.z * m.m32 + v.w * m.m42,
                             v.x * m.m13 + v.y * m.m23 + v.z * m.m33 + v.w * m.m43,
                             v.x * m.m14 + v.y * m.m24 + v.z * m.m34 + v.w * m.m44);
        }

        public static Vect4 Transform(Vect4 v, Matrix4x4 m) { return Transform(ref v, ref m); }

        /// <summary>
        /// Unlike the Vect4 overload, a Vect3 is treated as a point with w = 1 and divided by the
        /// resulting w.
        /// </summary>
        public static Vect3 Transform(Vect3 p, Matrix4x4 m) { return m.HomogeneTransform(p); }

        public static Vect3[] AffineTransformAll(IList<Vect3> points, ref Matrix4x4 m)
        {
            // Returns a new array and leaves points unchanged; HomogeneTransformAllInplace is the
            // overwriting form.
            var result = new Vect3[points.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = m.AffineTransform(points[i]);
            return result;
        }

        public Vect3[] HomogeneTransformAll(IList<Vect3> points)
        {
            var result = new Vect3[points.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = HomogeneTransform(points[i]);
            return result;
        }

        public void HomogeneTransformAllInplace(IList<Vect3> points)
        {
            // Writes each result back through the list indexer, so a read-only list such as
            // ReadOnlyCollection throws NotSupportedException.
            for (int i = 0; i < points.Count; i++)
                points[i] = HomogeneTransform(points[i]);
        }

        #endregion

        #region Factories

        public static Matrix4x4 CreateTranslation(Vect3 t) { return CreateTranslation(t.x, t.y, t.z); }

        public static Matrix4x4 CreateTranslation(ref Vect3 t) { return CreateTranslation(t.x, t.y, t.z); }

        public static Matrix4x4 CreateTranslation(double x, double y, double z)
        {
            // The translation sits in row 4 because points are row vectors: (1,2,3) with
            // CreateTranslation(10,0,0) becomes (11,2,3).
            return new Matrix4x4(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, x, y, z, 1);
        }

        public static Matrix4x4 CreateScale(double sx, double sy, double sz)
        {
            return new Matrix4x4(sx, 0, 0, 0, 0, sy, 0, 0, 0, 0, sz, 0, 0, 0, 0, 1);
        }

        public static Matrix4x4 CreateScale(Vect3 s) { return CreateScale(s.x, s.y, s.z); }

        public static Matrix4x4 CreateScale(double s) { return CreateScale(s, s, s); }

        /// <summary>
        /// Gives the same matrix as CreateScale(double).
        /// </summary>
        public static Matrix4x4 CreateUniformScale(double s) { return CreateScale(s, s, s); }

        /// <summary>
        /// A counterclockwise (right-handed) rotation by angle about the x-axis.
        /// </summary>
        public static Matrix4x4 CreateRotationX(double angle)
        {
            double c = System.Math.Cos(angle), s = System.Math.Sin(angle);
            // Row 2 is the image of the y-axis: angle π/2 sends y to (0,0,1), i.e. to z, which is
            // counterclockwise when looking from +x.
            return new Matrix4x4(1, 0, 0, 0, 0, c, s, 0, 0, -s, c, 0, 0, 0, 0, 1);
        }

        public static Matrix4x4 CreateRotationY(double angle)
        {
            double c = System.Math.Cos(angle), s = System.Math.Sin(angle);
            // Here the sine signs flip, so angle π/2 sends z to (1,0,0) and x to (0,0,-1), keeping
            // the right-handed sense about y.
            return new Matrix4x4(c, 0, -s, 0, 0, 1, 0, 0, s, 0, c, 0, 0, 0, 0, 1);
        }

        public static Matrix4x4 CreateRotationZ(double angle)
        {
            double c = System.Math.Cos(angle), s = System.Math.Sin(angle);
            // Angle π/2 sends x to (0,1,0).
            return new Matrix4x4(c, s, 0, 0, -s, c, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);
        }

        /// <summary>
        /// A counterclockwise (right-handed) rotation by angle about the axis through the origin.
        /// </summary>
        public static Matrix4x4 CreateRotation(Vect3 axis, double angle)
        {
            return CreateRotation(Quat.CreateRotationAxis(axis, angle));
        }

        /// <summary>
        /// The rotation about rotationVector by the angle |rotationVector| (a rotation vector).
        /// </summary>
        public static Matrix4x4 CreateRotation(Vect3 rotationVector)
        {
            return CreateRotation(Quat.CreateFromAxisAngleVector(rotationVector));
        }

        public static void CreateRotation(Vect3 axis, double angle, out Matrix4x4 result)
        {
            result = CreateRotation(axis, angle);
        }

        public static Matrix4x4 CreateRotation(Quat q)
        {
            // The standard unit-quaternion formula, laid out transposed for row vectors. The
            // identity quaternion (0,0,0,1) gives Identity, and a non-unit q does not give a pure
            // rotation.
            double xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
            double xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
            double xw = q.x * q.w, yw = q.y * q.w, zw = q.z * q.w;
            return new Matrix4x4(
                1 - 2 * (yy + zz), 2 * (xy + zw), 2 * (xz - yw), 0,
                2 * (xy - zw), 1 - 2 * (xx + zz), 2 * (yz + xw), 0,
                2 * (xz + yw), 2 * (yz - xw), 1 - 2 * (xx + yy), 0,
                0, 0, 0, 1);
        }

        /// <summary>
        /// Maps the x-, y- and z-axis to the given axes and the origin to origin: the transform from
        /// the local frame into the frame in which the axes are given.
        /// </summary>
        public static Matrix4x4 CreateTransform(Vect3 xAxis, Vect3 yAxis, Vect3 zAxis, Vect3 origin)
        {
            // The axes become rows 1 to 3 and origin becomes row 4, so the local point (1,0,0)
            // maps to origin + xAxis.
            return new Matrix4x4(xAxis.x, xAxis.y, xAxis.z, 0, yAxis.x, yAxis.y, yAxis.z, 0,
                                 zAxis.x, zAxis.y, zAxis.z, 0, origin.x, origin.y, origin.z, 1);
        }

        public static Matrix4x4 CreateTransform(Vect3 xAxis, Vect3 yAxis, Vect3 zAxis)
        {
            return CreateTransform(xAxis, yAxis, zAxis, Vect3.Zero);
        }

        /// <summary>
        /// The 3-D form of a 2-D transform: x and y as in m, z kept.
        /// </summary>
        public static Matrix4x4 CreateSpatialTransformMatrix(ref Matrix3x3 m)
        {
            // The third row and column of m move to row and column 4, with an identity z between
            // them: m31 and m32 land in m41 and m42, and m13 and m23 in m14 and m24.
            return new Matrix4x4(m.m11, m.m12, 0, m.m13, m.m21, m.m22, 0, m.m23, 0, 0, 1, 0, m.m31, m.m32, 0, m.m33);
        }

        #endregion

        #region Decomposition

        /// <summary>
        /// Splits an affine matrix into scale * rotation * translation. Returns false when a scale
        /// factor is zero; a mirroring matrix gets a negative z-scale.
        /// </summary>
        public bool Decompose(out Vect3 scale, out Quat rotation, out Vect3 translation)
        {
            return Decompose(out scale, out rotation, out translation, ref ApproximateComparer.Default);
        }

        public bool Decompose(out Vect3 scale, out Quat rotation, out Vect3 translation, ref ApproximateComparer apx)
        {
            // Row 4 is taken as the translation; column 4 plays no part, so any projective part is
            // dropped.
            translation = new Vect3(m41, m42, m43);
            Vect3 r1 = Row1, r2 = Row2, r3 = Row3;
            scale = new Vect3(r1.Length, r2.Length, r3.Length);
            // A negative triple product means the rows form a left-handed frame; flipping the
            // z-scale divides that out, so the rotation rows stay right-handed. Example:
            // CreateScale(2,3,-1) gives lengths (2,3,1), triple product -6, scale (2,3,-1) and
            // identity rotation rows.
            if (Vect3.TripleProduct(r1, r2, r3) < 0)
                scale.z = -scale.z;
            // A zero scale would divide by zero below; the out values still carry the translation
            // and scale found so far.
            if (apx.IsZero(scale.x) || apx.IsZero(scale.y) || apx.IsZero(scale.z))
            {
                rotation = Quat.Identity;
                return false;
            }
            var rot = new Matrix3x3(r1 / scale.x, r2 / scale.y, r3 / scale.z);
            rotation = Quat.CreateFromRotationMatrix(ref rot);
            return true;
        }

        #endregion

        #region Equality

        /// <summary>
        /// An exact element-wise comparison; a NaN element makes a matrix unequal even to itself.
        /// </summary>
        public bool Equals(Matrix4x4 o)
        {
            return m11 == o.m11 && m12 == o.m12 && m13 == o.m13 && m14 == o.m14
                && m21 == o.m21 && m22 == o.m22 && m23 == o.m23 && m24 == o.m24
                && m31 == o.m31 && m32 == o.m32 && m33 == o.m33 && m34 == o.m34
                && m41 == o.m41 && m42 == o.m42 && m43 == o.m43 && m44 == o.m44;
        }

        public bool ExactEquals(ref Matrix4x4 o) { return Equals(o); }

        public override bool Equals(object obj) { return obj is Matrix4x4 && Equals((Matrix4x4)obj); }

        public override int GetHashCode()
        {
            unchecked
            {
                // Only m11, m22, m33 and the translation are hashed, so matrices that differ only
                // elsewhere can share a hash; equal matrices still hash alike.
                int h = m11.GetHashCode();
                h = h * 397 ^ m22.GetHashCode();
                h = h * 397 ^ m33.GetHashCode();
                h = h * 397 ^ m41.GetHashCode();
                h = h * 397 ^ m42.GetHashCode();
                h = h * 397 ^ m43.GetHashCode();
                return h;
            }
        }

        public static bool operator ==(Matrix4x4 a, Matrix4x4 b) { return a.Equals(b); }
        public static bool operator !=(Matrix4x4 a, Matrix4x4 b) { return !a.Equals(b); }

        #endregion

        public override string ToString()
        {
            // Invariant culture keeps the decimal point as '.' whatever the current culture; each
            // row appears in parentheses with its elements separated by semicolons.
            return string.Format(CultureInfo.InvariantCulture,
                "[({0}; {1}; {2}; {3}) ({4}; {5}; {6}; {7}) ({8}; {9}; {10}; {11}) ({12}; {13}; {14}; {15})]",
                m11, m12, m13, m14, m21, m22, m23, m24, m31, m32, m33, m34, m41, m42, m43, m44);
        }
    }
}
