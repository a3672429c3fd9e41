/*
 * A singleton shape manager that turns RectangleParameters into geometry. Four vertices span from
 * the origin to (width, height) in the z = 0 plane, each with the texture coordinate of its
 * corner, and two triangles cover them.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Shapes
{
    internal class RectangleManager : ShapeManager<RectangleParameters>
    {
        public static readonly RectangleManager Instance = new RectangleManager();

        protected override ShapeGeometry CreateProductObject(RectangleParameters parameters)
        {
            float w = parameters.Width;
            float h = parameters.Height;

            //v[x, y, z, tx, ty]
            var vertices = new[]
            {
                new VertexPT(new Vect3F(0,h,0), new Vect2F(0,1f)),
                new VertexPT(new Vect3F(w,h,0), new Vect2F(1f, 1)),
                new VertexPT(new Vect3F(w,0,0), new Vect2F(1f, 0)),
                new VertexPT(new Vect3F(0,0,0), new Vect2F(0,0))
            };

            // The triangles 0-1-2 and 2-3-0 share the diagonal from (0,h) to (w,0). Both wind
            // clockwise when seen from +z, for example (0,h)→(w,h)→(w,0).
            int[] indices = new[] { 0, 1, 2, 2, 3, 0 };

            return new ShapeGeometry(vertices, indices);
        }
    }
}
