/*
 * Creates small 2D overlay marker shapes, each wrapped in its own VisualGroup around the origin,
 * for use as dimension chain templates.
 */
using System;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;
using Vect2F = Welnevan.MathF.LinearAlgebra.Vect2F;

namespace Welnevan.VisualModeler3.Utils.DimensionChains
{
    public static class DimensionUtil
    {
        public static VisualGroup CreateEquilateralTriangle(float sideLength, OverlayPen pen, IVisualMaterial material)
        {
            var group = new VisualGroup();
            // p1 and p2 form a vertical side, and p3 lies on the x axis at the triangle height
            // minus s/2, so the apex points along +x. E.g. s=2 gives (-1,1), (-1,-1) and
            // (≈0.732,0), with all sides 2.
            var p1 = new Vect2F(-sideLength / 2, sideLength / 2);
            var p2 = new Vect2F(-sideLength / 2, -sideLength / 2);
            var p3 = new Vect2F(sideLength * System.Math.Sqrt(3) / 2 - sideLength / 2, 0d);
            var triangle = new OverlayPolyLine2D(new[] {p1, p2, p3}, pen, DrawMode.Closed, material);
            group.Add(triangle);
            return group;
        }

        public static VisualGroup CreateLineInnerTemplate(float length, OverlayPen pen, IVisualMaterial material)
        {
            var group = new VisualGroup();
            // Draws a vertical tick of the given length and a 45-degree diagonal whose half-extent
            // on each axis is cos45·length/2, so the diagonal has the same length as the tick.
            // E.g. length 2 gives endpoints (∓0.707, ±0.707).
            var cos45 = System.Math.Sqrt(2) / 2d;
            var p1 = new Vect2F(0f, -length / 2);
            var p2 = new Vect2F(0f, +length / 2);
            var line = new OverlayPolyLine2D(new[] {p1, p2}, pen, DrawMode.Open, material);

            var diagonalLength = (float) cos45 * length / 2;
            var p3 = new Vect2F(-diagonalLength, diagonalLength);
            var p4 = new Vect2F(+diagonalLength, -diagonalLength);
            var diagonal = new OverlayPolyLine2D(new[] {p3, p4}, pen, DrawMode.Open, material);

            group.Add(diagonal, line);
            return group;
        }
    }
}
