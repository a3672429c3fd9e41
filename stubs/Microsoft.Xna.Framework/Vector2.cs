// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): 2-component vector, real maths, the members 033 uses.
using N = System.Numerics.Vector2;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y) { X = x; Y = y; }

        public static Vector2 Zero => new Vector2(0, 0);

        public static Vector2 operator *(Vector2 v, float s) => new Vector2(v.X * s, v.Y * s);

        /// <summary>Transforms each point (x, y, 0, 1) of <paramref name="source"/> by the row-vector matrix.</summary>
        public static void Transform(Vector2[] source, ref Matrix matrix, Vector2[] destination)
        {
            var m = matrix.ToNumerics();
            for (int i = 0; i < source.Length; i++)
            {
                var p = N.Transform(new N(source[i].X, source[i].Y), m);
                destination[i] = new Vector2(p.X, p.Y);
            }
        }
    }
}
