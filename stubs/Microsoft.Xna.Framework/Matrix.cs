// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): 4x4 matrix for row vectors (v' = v * M, translation in
// M41..M43), the members 033 uses. The maths is handed on to System.Numerics.Matrix4x4, which has the same layout
// and conventions (right-handed, depth 0..1).
using N = System.Numerics.Matrix4x4;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// Every operation copies the sixteen fields into a System.Numerics matrix with ToNumerics,
    /// computes there, and copies the result back field by field through the private constructor.
    /// </summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        private Matrix(N m)
        {
            M11 = m.M11; M12 = m.M12; M13 = m.M13; M14 = m.M14;
            M21 = m.M21; M22 = m.M22; M23 = m.M23; M24 = m.M24;
            M31 = m.M31; M32 = m.M32; M33 = m.M33; M34 = m.M34;
            M41 = m.M41; M42 = m.M42; M43 = m.M43; M44 = m.M44;
        }

        internal N ToNumerics() =>
            new N(M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44);

        public static Matrix Identity => new Matrix(N.Identity);

        public static Matrix operator *(Matrix a, Matrix b) => new Matrix(a.ToNumerics() * b.ToNumerics());

        public static void Multiply(ref Matrix a, ref Matrix b, out Matrix result) => result = a * b;

        public static void Transpose(ref Matrix m, out Matrix result) => result = new Matrix(N.Transpose(m.ToNumerics()));

        /// <summary>The inverse; a singular matrix gives NaN entries.</summary>
        public static void Invert(ref Matrix m, out Matrix result)
        {
            N.Invert(m.ToNumerics(), out var inverse);
            result = new Matrix(inverse);
        }

        public static Matrix CreateRotationZ(float radians) => new Matrix(N.CreateRotationZ(radians));

        public static Matrix CreateLookAt(Vector3 position, Vector3 target, Vector3 up) =>
            new Matrix(N.CreateLookAt(position.ToNumerics(), target.ToNumerics(), up.ToNumerics()));

        public static Matrix CreateOrthographic(float width, float height, float near, float far) =>
            new Matrix(N.CreateOrthographic(width, height, near, far));

        public static Matrix CreateOrthographicOffCenter(float left, float right, float bottom, float top, float near, float far) =>
            new Matrix(N.CreateOrthographicOffCenter(left, right, bottom, top, near, far));
    }
}
