// GlmSharp replacement (stubs/GlmSharp): 3-component float vector, only the members the callers use.
using System;

namespace GlmSharp
{
    /// <summary>
    /// Three-float vector with the arithmetic, Dot, Cross and exact equality callers use;
    /// GetHashCode mixes component hashes with shifts and XOR, whereas GlmSharp's vec3 multiplies
    /// them by 397, so hashes differ.
    /// </summary>
    [Serializable]
    public struct vec3
    {
        public float x;
        public float y;
        public float z;

        public vec3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public vec3(float v) : this(v, v, v) { }
        public vec3(vec2 xy, float z) : this(xy.x, xy.y, z) { }
        /// <summary>The first three components (no division by w).</summary>
        public vec3(vec4 v) : this(v.x, v.y, v.z) { }

        public static vec3 Zero => new vec3(0f);

        public float Length => (float)Math.Sqrt(x * x + y * y + z * z);
        public vec3 Normalized => this / Length;

        public static float Dot(vec3 a, vec3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static vec3 Cross(vec3 a, vec3 b) =>
            new vec3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static bool ApproxEqual(vec3 a, vec3 b, float eps = 0.1f) =>
            Math.Abs(a.x - b.x) <= eps && Math.Abs(a.y - b.y) <= eps && Math.Abs(a.z - b.z) <= eps;

        public static vec3 operator +(vec3 a, vec3 b) => new vec3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static vec3 operator -(vec3 a, vec3 b) => new vec3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static vec3 operator -(vec3 a) => new vec3(-a.x, -a.y, -a.z);
        public static vec3 operator *(vec3 a, float s) => new vec3(a.x * s, a.y * s, a.z * s);
        public static vec3 operator *(float s, vec3 a) => a * s;
        public static vec3 operator /(vec3 a, float s) => new vec3(a.x / s, a.y / s, a.z / s);
        public static bool operator ==(vec3 a, vec3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(vec3 a, vec3 b) => !(a == b);
        public override bool Equals(object obj) => obj is vec3 v && this == v;
        public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
    }
}
