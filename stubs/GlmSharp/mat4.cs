// GlmSharp replacement (stubs/GlmSharp): 4x4 float matrix, column-major (mCR = column C, row R) as the
// callers write it (new mat4(column0..., column3...), m[0] the first element), only the members they use.
using System;

namespace GlmSharp
{
    [Serializable]
    public struct mat4 : IEquatable<mat4>
    {
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;
        public float m30, m31, m32, m33;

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

        private mat4(float[] v)
            : this(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9], v[10], v[11], v[12], v[13], v[14], v[15]) { }

        public static mat4 Identity => new mat4(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);

        /// <summary>Element by column-major index (0..15).</summary>
        public float this[int index]
        {
            get { return ToArray()[index]; }
            set { var a = ToArray(); a[index] = value; this = new mat4(a); }
        }

        /// <summary>Element at column <paramref name="col"/>, row <paramref name="row"/>.</summary>
        private float this[int col, int row]
        {
            get { return this[col * 4 + row]; }
            set { this[col * 4 + row] = value; }
        }

        private float[] ToArray() =>
            new[] { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 };

        /// <summary>The inverse (Gauss-Jordan with partial pivoting); a singular matrix gives NaN entries.</summary>
        public mat4 Inverse
        {
            get
            {
                var a = new double[4, 8];
                for (int r = 0; r < 4; r++)
                {
                    for (int c = 0; c < 4; c++) a[r, c] = this[c, r];
                    a[r, 4 + r] = 1;
                }
                for (int c = 0; c < 4; c++)
                {
                    int p = c;
                    for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
                    for (int k = 0; k < 8; k++) { var t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t; }
                    double d = a[c, c];
                    for (int k = 0; k < 8; k++) a[c, k] /= d;
                    for (int r = 0; r < 4; r++)
                    {
                        if (r == c) continue;
                        double f = a[r, c];
                        if (f != 0) for (int k = 0; k < 8; k++) a[r, k] -= f * a[c, k];
                    }
                }
                var m = new mat4();
                for (int r = 0; r < 4; r++) for (int c = 0; c < 4; c++) m[c, r] = (float)a[r, 4 + c];
                return m;
            }
        }

        public static mat4 Translate(float x, float y, float z)
        {
            var m = Identity;
            m.m30 = x; m.m31 = y; m.m32 = z;
            return m;
        }

        public static mat4 Translate(vec3 v) => Translate(v.x, v.y, v.z);

        public static mat4 Scale(float x, float y, float z)
        {
            var m = Identity;
            m.m00 = x; m.m11 = y; m.m22 = z;
            return m;
        }

        public static mat4 Scale(vec3 v) => Scale(v.x, v.y, v.z);
        public static mat4 Scale(float s) => Scale(s, s, s);

        /// <summary>Right-handed rotation by <paramref name="angle"/> radians about <paramref name="axis"/>.</summary>
        public static mat4 Rotate(float angle, vec3 axis)
        {
            var n = axis.Normalized;
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle), t = 1 - c;
            float x = n.x, y = n.y, z = n.z;
            return new mat4(
                t * x * x + c, t * x * y + s * z, t * x * z - s * y, 0,
                t * x * y - s * z, t * y * y + c, t * y * z + s * x, 0,
                t * x * z + s * y, t * y * z - s * x, t * z * z + c, 0,
                0, 0, 0, 1);
        }

        public static mat4 RotateX(float angle) => Rotate(angle, new vec3(1, 0, 0));
        public static mat4 RotateY(float angle) => Rotate(angle, new vec3(0, 1, 0));
        public static mat4 RotateZ(float angle) => Rotate(angle, new vec3(0, 0, 1));

        public static mat4 operator *(mat4 a, mat4 b)
        {
            var m = new mat4();
            for (int c = 0; c < 4; c++)
                for (int r = 0; r < 4; r++)
                {
                    float s = 0;
                    for (int k = 0; k < 4; k++) s += a[k, r] * b[c, k];
                    m[c, r] = s;
                }
            return m;
        }

        public static vec4 operator *(mat4 m, vec4 v) => new vec4(
            m.m00 * v.x + m.m10 * v.y + m.m20 * v.z + m.m30 * v.w,
            m.m01 * v.x + m.m11 * v.y + m.m21 * v.z + m.m31 * v.w,
            m.m02 * v.x + m.m12 * v.y + m.m22 * v.z + m.m32 * v.w,
            m.m03 * v.x + m.m13 * v.y + m.m23 * v.z + m.m33 * v.w);

        public static bool operator ==(mat4 a, mat4 b) => a.Equals(b);
        public static bool operator !=(mat4 a, mat4 b) => !a.Equals(b);

        public bool Equals(mat4 o)
        {
            var a = ToArray(); var b = o.ToArray();
            for (int i = 0; i < 16; i++) if (!a[i].Equals(b[i])) return false;
            return true;
        }

        public override bool Equals(object obj) => obj is mat4 m && Equals(m);

        public override int GetHashCode()
        {
            int h = 0;
            foreach (var f in ToArray()) h = h * 397 ^ f.GetHashCode();
            return h;
        }
    }
}
