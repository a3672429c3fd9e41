using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.LinearAlgebra
{
    /// <summary>
    /// A quaternion x*i + y*j + z*k + w of floats, the float twin of Quat; a unit quaternion is a
    /// rotation, counterclockwise (right-handed) about its axis as Matrix4F.CreateRotation.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct QuatF : IEquatable<QuatF>
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static readonly QuatF Identity = new QuatF(0, 0, 0, 1);

        public QuatF(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// The rotation by angle (radians) about axis.
        /// </summary>
        public QuatF(Vect3F axis, float angle)
        {
            this = CreateRotationAxis(axis, angle);
        }

        /// <summary>
        /// The shortest rotation that turns the direction from into the direction to.
        /// </summary>
        public QuatF(Vect3F from, Vect3F to)
        {
            Quat q = new Quat(from, to);
            this = new QuatF((float)q.x, (float)q.y, (float)q.z, (float)q.w);
        }

        public float Length { get { return (float)System.Math.Sqrt(x * x + y * y + z * z + w * w); } }

        public QuatF Normalized
        {
            get
            {
                float l = Length;
                return new QuatF(x / l, y / l, z / l, w / l);
            }
        }

        public QuatF Conjugate { get { return new QuatF(-x, -y, -z, w); } }

        /// <summary>
        /// The rotation axis (not normalized; zero for the identity).
        /// </summary>
        public Vect3F Axis { get { return new Vect3F(x, y, z); } }

        /// <summary>
        /// The rotation angle in [0, 2π].
        /// </summary>
        public float Angle { get { return (float)(2 * System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, w / Length)))); } }

        public static QuatF CreateRotationAxis(Vect3F axis, float angle)
        {
            Vect3F a = Vect3F.Normalize(axis);
            float s = (float)System.Math.Sin(angle / 2);
            return new QuatF(a.x * s, a.y * s, a.z * s, (float)System.Math.Cos(angle / 2));
        }

        public static explicit operator Quat(QuatF q) { return new Quat(q.x, q.y, q.z, q.w); }

        public static explicit operator QuatF(Quat q) { return new QuatF((float)q.x, (float)q.y, (float)q.z, (float)q.w); }

        /// <summary>
        /// The composition in the order of application: (a * b).Rotate(v) equals
        /// b.Rotate(a.Rotate(v)).
        /// </summary>
        public static QuatF operator *(QuatF a, QuatF b)
        {
            return new QuatF(
                b.w * a.x + b.x * a.w + b.y * a.z - b.z * a.y,
                b.w * a.y - b.x * a.z + b.y * a.w + b.z * a.x,
                b.w * a.z + b.x * a.y - b.y * a.x + b.z * a.w,
                b.w * a.w - b.x * a.x - b.y * a.y - b.z * a.z);
        }

        /// <summary>
        /// Rotates v by this (unit) quaternion.
        /// </summary>
        public Vect3F Rotate(Vect3F v)
        {
            Vect3F u = new Vect3F(x, y, z);
            Vect3F t = Vect3F.Cross(ref u, ref v) * 2;
            return v + t * w + Vect3F.Cross(ref u, ref t);
        }

        public Matrix4F ToMatrix() { return Matrix4F.CreateRotation(this); }

        public bool Equals(QuatF o) { return x == o.x && y == o.y && z == o.z && w == o.w; }

        public override bool Equals(object obj) { return obj is QuatF && Equals((QuatF)obj); }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((x.GetHashCode() * 397 ^ y.GetHashCode()) * 397 ^ z.GetHashCode()) * 397 ^ w.GetHashCode();
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}; {1}; {2}; {3})", x, y, z, w);
        }
    }
}
