// GlmSharp replacement (stubs/GlmSharp): 2-component float vector, only the members the callers use.
using System;

namespace GlmSharp
{
    /// <summary>
    /// Two-float vector; unlike GlmSharp's vec2, it defines no == or != operator and no Zero.
    /// </summary>
    [Serializable]
    public struct vec2
    {
        public float x;
        public float y;

        public vec2(float x, float y) { this.x = x; this.y = y; }
        public vec2(float v) : this(v, v) { }
        public vec2(vec2 v) : this(v.x, v.y) { }

        public float Length => (float)Math.Sqrt(x * x + y * y);
        public vec2 Normalized => this / Length;

        public static bool ApproxEqual(vec2 a, vec2 b, float eps = 0.1f) =>
            Math.Abs(a.x - b.x) <= eps && Math.Abs(a.y - b.y) <= eps;

        public static vec2 operator +(vec2 a, vec2 b) => new vec2(a.x + b.x, a.y + b.y);
        public static vec2 operator -(vec2 a, vec2 b) => new vec2(a.x - b.x, a.y - b.y);
        public static vec2 operator -(vec2 a) => new vec2(-a.x, -a.y);
        public static vec2 operator *(vec2 a, float s) => new vec2(a.x * s, a.y * s);
        public static vec2 operator *(float s, vec2 a) => a * s;
        public static vec2 operator /(vec2 a, float s) => new vec2(a.x / s, a.y / s);
    }
}
