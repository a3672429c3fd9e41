/*
 * Checks the profile shapes and the triangulator. A 4 by 2 rectangle anchored at its top-left
 * corner and an eight-point circle are evaluated through a library with profile and path managers
 * registered, and their vertices, normals, edge lengths and triangulation are compared. A square
 * with an off-centre square hole is then triangulated, with every triangle checked for winding and
 * for lying outside the hole.
 */
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Utils;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Extensions;
using Xunit;

namespace Velranex.Tests.WelnevanMathF
{
    public class ExtrusionTests
    {
        [Fact]
        public void RectangleAndCircleProfilesHaveTheirOutlines()
        {
            var library = new Library();
            library.RegisterProfileAndPathManagers();

            // The top-left corner sits at the origin, so the rectangle spans x 0 to 4 and y -2 to
            // 0, listed counterclockwise from the bottom-left.
            ProfileShape rect = new RectangleShape(4, 2, AnchorType.TopLeft).EvaluateProfile(library);
            Assert.Equal(new[] { new Vect2(0, -2), new Vect2(4, -2), new Vect2(4, 0), new Vect2(0, 0) }, rect.Contour.Vertices);
            Assert.Empty(rect.Holes);
            // Sharp corners: one wall normal each side of corners 1 to 3, and corner 0 opens and
            // closes the list.
            Assert.Equal(new[] { -Vect2.UnitY, -Vect2.UnitY, Vect2.UnitX, Vect2.UnitX, Vect2.UnitY, Vect2.UnitY, -Vect2.UnitX, -Vect2.UnitX },
                rect.Contour.Normals);
            // Edge lengths in vertex order: bottom 4, right 2, top 4, left 2. Six indices make two
            // triangles.
            Assert.Equal(new[] { 4.0, 2, 4, 2 }, rect.Contour.DistanceData);
            Assert.Equal(6, rect.Triangulation.Length);

            ProfileShape circle = new CircleShape(2, 8, new Vect2(1, 1), true).EvaluateProfile(library);
            Vect2[] v = circle.Contour.Vertices;
            Assert.Equal(8, v.Length);
            Assert.All(v, p => Assert.Equal(2, Vect2.Distance(p, new Vect2(1, 1)), 9));
            // Vertex 0 lies at angle zero: centre (1,1) plus radius 2 along x gives (3,1).
            Assert.Equal(0, Vect2.Distance(new Vect2(3, 1), v[0]), 9);
            Assert.True(circle.Contour.IsCounterClockwise);
            // Smooth: one outward normal a vertex, and vertex 0's again at the end.
            Vect2[] n = circle.Contour.Normals;
            Assert.Equal(9, n.Length);
            for (int i = 0; i < 8; i++)
                Assert.Equal(0, Vect2.Distance(Vect2.Normalize(v[i] - new Vect2(1, 1)), n[i]), 9);
        }

        [Fact]
        public void SquareWithSquareHoleTriangulatesToExactlyTheRing()
        {
            var outer = new[] { new Vect2(0, 0), new Vect2(4, 0), new Vect2(4, 4), new Vect2(0, 4) };
            // The hole given clockwise, off centre.
            var hole = new[] { new Vect2(1, 1), new Vect2(1, 3), new Vect2(3, 3), new Vect2(3, 1) };
            var all = outer.Concat(hole).ToArray();

            int[] t = Triangulator.Create().Triangulate(outer, new[] { hole });

            Assert.Equal(0, t.Length % 3);
            double area = 0;
            for (int i = 0; i < t.Length; i += 3)
            {
                // Half the cross product of two edges is the signed area, positive only for
                // counterclockwise winding.
                double a = Vect2.Cross(all[t[i + 1]] - all[t[i]], all[t[i + 2]] - all[t[i]]) / 2;
                Assert.True(a > 0);
                area += a;
                Vect2 centroid = (all[t[i]] + all[t[i + 1]] + all[t[i + 2]]) / 3;
                Assert.False(centroid.x > 1 && centroid.x < 3 && centroid.y > 1 && centroid.y < 3);
            }
            // 4 by 4 minus 2 by 2 is 12, so the positive areas must add up to exactly the ring's
            // area.
            Assert.Equal(16 - 4, area, 9);
        }
    }
}
