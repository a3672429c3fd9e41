// GlmSharp replacement (stubs/GlmSharp): 3-component double vector, only the members the callers use.
using System;

namespace GlmSharp
{
    /// <summary>
    /// Unlike GlmSharp's dvec3, Length is private and binary arithmetic operators are absent.
    /// </summary>
    [Serializable]
    public struct dvec3
    {
        public double x;
        public double y;
        public double z;

        public dvec3(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }

        private double Length => Math.Sqrt(x * x + y * y + z * z);
        public dvec3 Normalized => new dvec3(x / Length, y / Length, z / Length);

        public static double Dot(dvec3 a, dvec3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static bool ApproxEqual(dvec3 a, dvec3 b, double eps = 0.1) =>
            Math.Abs(a.x - b.x) <= eps && Math.Abs(a.y - b.y) <= eps && Math.Abs(a.z - b.z) <= eps;

        public static dvec3 operator -(dvec3 a) => new dvec3(-a.x, -a.y, -a.z);
    }
}
