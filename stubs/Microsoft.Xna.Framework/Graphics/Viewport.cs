// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): the viewport in pixels, depth 0..1, with a real Unproject.
using N = System.Numerics;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Viewport
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Viewport(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }

        /// <summary>The world point that projects to the screen point <paramref name="source"/> (x, y in pixels,
        /// z the depth 0..1) through world * view * projection.</summary>
        public Vector3 Unproject(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            N.Matrix4x4.Invert((world * view * projection).ToNumerics(), out var inverse);
            var clip = new N.Vector4((source.X - X) / Width * 2 - 1, 1 - (source.Y - Y) / Height * 2, source.Z, 1);
            var p = N.Vector4.Transform(clip, inverse);
            return new Vector3(p.X / p.W, p.Y / p.W, p.Z / p.W);
        }
    }
}
