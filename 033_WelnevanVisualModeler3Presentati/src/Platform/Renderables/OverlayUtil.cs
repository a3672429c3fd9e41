using System.Collections.Generic;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Microsoft.Xna.Framework;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
    /// <summary>
    /// Overlay geometry in viewport pixels.
    /// </summary>
    internal static class OverlayUtil
    {
        /// <summary>
        /// The segments of the path (closed by a last segment back to the first point when the
        /// mode is Closed), each cut to the part inside the viewport; segments wholly outside are
        /// left out.
        /// </summary>
        public static IEnumerable<LineSegment2> CutTheSegments(ICanvasBase viewport, Vector2[] points, DrawMode pathStyle)
        {
            int count = pathStyle == DrawMode.Closed && points.Length > 2 ? points.Length : points.Length - 1;
            for (int i = 0; i < count; i++)
            {
                var a = points[i];
                var b = points[(i + 1) % points.Length];
                LineSegment2 inside;
                if (Clip(new Vect2(a.X, a.Y), new Vect2(b.X, b.Y), viewport.Width, viewport.Height, out inside))
                    yield return inside;
            }
        }

        /// <summary>
        /// Liang-Barsky clipping of the segment from a to b to the rectangle 0..width x 0..height.
        /// </summary>
        private static bool Clip(Vect2 a, Vect2 b, double width, double height, out LineSegment2 inside)
        {
            double t0 = 0, t1 = 1;
            Vect2 d = b - a;
            double[] p = { -d.x, d.x, -d.y, d.y };
            double[] q = { a.x, width - a.x, a.y, height - a.y };
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0)
                {
                    if (q[i] < 0)
                    {
                        inside = null;
                        return false;
                    }
                    continue;
                }
                double t = q[i] / p[i];
                if (p[i] < 0)
                    t0 = System.Math.Max(t0, t);
                else
                    t1 = System.Math.Min(t1, t);
            }
            if (t0 > t1)
            {
                inside = null;
                return false;
            }
            inside = new LineSegment2(a + d * t0, a + d * t1);
            return true;
        }
    }
}
