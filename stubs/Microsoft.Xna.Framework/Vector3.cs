// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): 3-component vector, real maths (handed on to
// System.Numerics), the members 033 uses.
using N = System.Numerics.Vector3;

namespace Microsoft.Xna.Framework
{
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        private Vector3(N v) : this(v.X, v.Y, v.Z) { }

        internal N ToNumerics() => new N(X, Y, Z);

        public static Vector3 Zero => new Vector3(0, 0, 0);
        public static Vector3 Up => new Vector3(0, 1, 0);

        public float Length() => ToNumerics().Length();

        public static Vector3 Normalize(Vector3 v) => new Vector3(N.Normalize(v.ToNumerics()));

        /// <summary>Makes this vector unit length.</summary>
        public void Normalize() => this = Normalize(this);

        public static float Distance(Vector3 a, Vector3 b) => N.Distance(a.ToNumerics(), b.ToNumerics());

        /// <summary>Transforms the point (x, y, z, 1) by the row-vector matrix.</summary>
        public static void Transform(ref Vector3 position, ref Matrix matrix, out Vector3 result) =>
            result = new Vector3(N.Transform(position.ToNumerics(), matrix.ToNumerics()));

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3 operator *(Vector3 v, float s) => new Vector3(v.X * s, v.Y * s, v.Z * s);
    }
}
