// GlmSharp replacement (stubs/GlmSharp): 4x4 float matrix for column vectors, stored column-major (mCR = column C,
// row R) as the callers write it (new mat4(column0..., column3...), m[0] the first element), only the members they
// use. The maths is handed on to System.Numerics.Matrix4x4, the same matrix for row vectors: field mCR is its
// M(C+1)(R+1), and a * b here is b * a there.
using System;
using N = System.Numerics.Matrix4x4;

namespace GlmSharp
{
    [Serializable]
    public struct mat4
    {
        private float m00, m01, m02, m03;
        private float m10, m11, m12, m13;
        private float m20, m21, m22, m23;
        private float m30, m31, m32, m33;

        public mat4(float m00, float m01, float m02, float m03,
                    float m10, float m11, float m12, float m13,
                    float m20, float m21, float m22, float m23,
                    float m30, float m31, float m32, float m33)
        {
            this.m00 = m00; this.m01 = m01; this.m02 = m02; this.m03 = m03;
            this.m10 = m10; this.m11 = m11; this.m12 = m12; this.m13 = m13;
            this.m20 = m20; this.m21 = m21; this.m22 = m22; this.m23 = m23;
            this.m30 = m30; this.m31 = m31; this.m32 = m32; this.m33 = m33;
        }

        private mat4(N m)
            : this(m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24,
                   m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44) { }

        private N ToNumerics() =>
            new N(m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33);

        private float[] ToArray() =>
            new[] { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 };

        public static mat4 Identity => new mat4(N.Identity);

        /// <summary>Element by column-major index (0..15).</summary>
        public float this[int index]
        {
            get { return ToArray()[index]; }
            set
            {
                var a = ToArray();
                a[index] = value;
                this = new mat4(a[0], a[1], a[2], a[3], a[4], a[5], a[6], a[7],
                                a[8], a[9], a[10], a[11], a[12], a[13], a[14], a[15]);
            }
        }

        /// <summary>Element in the column and row.</summary>
        public float this[int column, int row]
        {
            get { return this[column * 4 + row]; }
            set { this[column * 4 + row] = value; }
        }

        /// <summary>The inverse; a singular matrix gives NaN entries.</summary>
        public mat4 Inverse
        {
            get
            {
                N.Invert(ToNumerics(), out var inverse);
                return new mat4(inverse);
            }
        }

        /// <summary>The determinant.</summary>
        public float Determinant
        {
            get { return ToNumerics().GetDeterminant(); }
        }

        public static mat4 Translate(vec3 v) => new mat4(N.CreateTranslation(v.x, v.y, v.z));
        public static mat4 Scale(vec3 v) => new mat4(N.CreateScale(v.x, v.y, v.z));
        public static mat4 Scale(float s) => new mat4(N.CreateScale(s));

        /// <summary>Right-handed rotation by <paramref name="angle"/> radians about <paramref name="axis"/>.</summary>
        public static mat4 Rotate(float angle, vec3 axis)
        {
            var n = axis.Normalized;
            return new mat4(N.CreateFromAxisAngle(new System.Numerics.Vector3(n.x, n.y, n.z), angle));
        }

        public static mat4 RotateX(float angle) => new mat4(N.CreateRotationX(angle));
        public static mat4 RotateY(float angle) => new mat4(N.CreateRotationY(angle));
        public static mat4 RotateZ(float angle) => new mat4(N.CreateRotationZ(angle));

        public static mat4 operator *(mat4 a, mat4 b) => new mat4(b.ToNumerics() * a.ToNumerics());

        public static vec4 operator *(mat4 m, vec4 v)
        {
            var r = System.Numerics.Vector4.Transform(new System.Numerics.Vector4(v.x, v.y, v.z, v.w), m.ToNumerics());
            return new vec4(r.X, r.Y, r.Z, r.W);
        }
    }
}
