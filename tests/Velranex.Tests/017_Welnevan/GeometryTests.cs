/*
 * Checks bounding boxes, polygons, planes and work planes on small shapes with hand-worked
 * answers. The tests cover edge and boundary cases: points exactly on a border, a tolerance, an
 * empty union, a concave notch, collinear vertices and parallel planes. Results are compared
 * exactly or to nine decimal places.
 */
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Utils;
using Xunit;

namespace Velranex.Tests.Welnevan
{
    public class GeometryTests
    {
        [Fact]
        public void BoundingBoxesUniteIntersectAndContain()
        {
            // The corners are given max first, yet Min comes out as (0,0), so the constructor
            // orders them.
            var a = new AABB2(new Vect2(2, 2), new Vect2(0, 0));
            var b = new AABB2(new[] { new Vect2(1, 1), new Vect2(3, 4) });
            Assert.Equal(new Vect2(0, 0), a.Min);
            var u = AABB2.Union(new[] { a, b });
            Assert.Equal(new Vect2(3, 4), u.Max);
            // The union of no boxes is AABB2.Invalid rather than a degenerate box.
            Assert.Equal(AABB2.Union(new AABB2[0]), AABB2.Invalid);
            Assert.True(a.Intersect(b));
            Assert.False(a.Intersect(new AABB2(5, 5, 6, 6)));
            // [0,2]² and [1,3]×[1,4] overlap in the square from (1,1) to (2,2).
            Assert.Equal(new AABB2(1, 1, 2, 2), AABB2.Intersection(a, b));
            // (2,1) lies on the right edge and counts as contained; (2.1,1) is 0.1 outside, which
            // a tolerance of 0.2 lets in.
            Assert.True(a.Contains(new Vect2(2, 1)));
            Assert.False(a.Contains(new Vect2(2.1, 1)));
            Assert.True(a.Contains(new Vect2(2.1, 1), 0.2));
            var apx = ApproximateComparer.Default;
            // ContainsInside excludes the border, so the edge point (2,1) fails.
            Assert.False(a.ContainsInside(new Vect2(2, 1), ref apx));

            var box3 = new AABB3(new[] { Vect3.Zero, new Vect3(1, 2, 3) });
            // The box [0,1]×[0,2]×[0,3] grows to x from -1 to 1, so SizeX is 2. The point
            // (0.5,2,3) sits on its max faces, and the box's z stops at 3, short of the other
            // box's 4.
            box3.UnionWith(new AABB3(new Vect3(-1, 0, 0), Vect3.One));
            Assert.Equal(2, box3.SizeX);
            Assert.True(box3.Contains(new Vect3(0.5, 2, 3)));
            Assert.False(box3.Intersect(new AABB3(new Vect3(0, 0, 4), new Vect3(1, 1, 5))));
        }

        [Fact]
        public void PolygonAreaOrientationAndPointInPolygon()
        {
            var square = SimplePolygon2s.Rectangle(Vect2.Zero, 4, 2);
            // Four corners plus the first one repeated to close the ring. The 4 by 2 rectangle has
            // signed area +8, which means counter-clockwise.
            Assert.Equal(5, square.Vertices.Count);
            Assert.Equal(8, square.SignedArea, 9);
            Assert.False(square.IsClockwise);
            var reversed = new SimplePolygon2(square.GetVerticesFirstNotRepeated().Reverse());
            Assert.True(reversed.IsClockwise);
            // Area is unsigned, so the clockwise copy still reports 8.
            Assert.Equal(8, reversed.Area, 9);
            reversed.SetVerticesToCounterClockwise();
            Assert.False(reversed.IsClockwise);

            var apx = ApproximateComparer.Default;
            Assert.True(square.ContainsPoint(new Vect2(1, 1)));
            Assert.True(square.ContainsPoint(new Vect2(4, 1)));
            // (4,1) lies on the right edge: ContainsPoint accepts it, ContainsPointInside does
            // not.
            Assert.False(square.ContainsPointInside(new Vect2(4, 1), ref apx));
            Assert.False(square.ContainsPoint(new Vect2(5, 1)));
            // A concave L: the notch is outside.
            var l = new SimplePolygon2(new Vect2(0, 0), new Vect2(2, 0), new Vect2(2, 1), new Vect2(1, 1), new Vect2(1, 2), new Vect2(0, 2));
            Assert.False(l.ContainsPoint(new Vect2(1.5, 1.5)));
            Assert.True(l.ContainsPoint(new Vect2(0.5, 1.5)));
            // The L is a 2 by 2 square (area 4, centre (1,1)) minus the unit square at centre
            // (1.5,1.5). Its centroid is (4 * 1 - 1.5) / 3 = 5/6 on each axis.
            Assert.Equal(5.0 / 6, l.Centroid.x, 9);
            Assert.Equal(5.0 / 6, l.Centroid.y, 9);
        }

        [Fact]
        public void ClippingCutsHolesAndLines()
        {
            var outer = SimplePolygon2s.Rectangle(Vect2.Zero, 10, 10);
            var hole = SimplePolygon2s.Rectangle(new Vect2(4, 4), 2, 2);
            var pieces = SimplePolygon2.ClipPoly(outer, new[] { hole });
            Assert.Equal(2, pieces.Count);
            // Rounding to six places makes the double comparison exact. The expected areas 4 and
            // 100 match the hole and the full outer rectangle.
            Assert.Equal(new[] { 4.0, 100.0 }, pieces.Select(p => System.Math.Round(p.Area, 6)).OrderBy(a => a));

            // The line y = 5 crosses the 10-wide square once, giving one cut of length 10.
            var cuts = outer.CutByContour(new Line2(new Vect2(0, 5), Vect2.UnitX));
            Assert.Single(cuts);
            Assert.Equal(10, cuts[0].Length, 9);
        }

        [Fact]
        public void PlaneStaysInPlaceWhenNormalizedClonedOrTransformed()
        {
            // 2x - 4 = 0 is the plane x = 2.
            var plane = new Plane3(2, 0, 0, -4);
            Assert.True(plane.Normalized.Contains(new Vect3(2, 1, 1)));
            Assert.True(((Plane3)plane.Clone()).Contains(new Vect3(2, 1, 1)));
            var stretch = Matrix4x4.CreateScale(3, 1, 1);
            // Stretching x by 3 moves the plane x = 2 to x = 6.
            Assert.True(plane.Transformed(ref stretch).Contains(new Vect3(6, 1, 1)));
        }

        [Fact]
        public void ParallelPlanesMeetOnlyWhenTheyAreTheSamePlane()
        {
            // z = 1 and z = 2.
            var lower = new Plane3(0, 0, 1, -1);
            var upper = new Plane3(0, 0, 1, -2);
            Assert.False(lower.ApproximateEquals(upper));
            Assert.False(lower.ApproximateEquals(ref upper));
            Assert.Equal(IntersectionType.None, IntersectionUtil.Intersect(lower, upper).IntersectionType);
            // A plane equal to lower intersects it in a whole plane, while the parallel upper
            // misses it entirely.
            Assert.Equal(IntersectionType.Plane, IntersectionUtil.Intersect(lower, new Plane3(0, 0, 1, -1)).IntersectionType);
        }

        [Fact]
        public void PolygonStartingWithCollinearEdgesIsConvexOnlyWithoutADent()
        {
            // The extra vertex (1,0) lies on the bottom edge and does not break convexity; the
            // second polygon is not convex because of its dent at (1,1).
            Assert.True(new[] { new Vect2(0, 0), new Vect2(1, 0), new Vect2(2, 0), new Vect2(2, 2), new Vect2(0, 2) }.IsConvexPolygonLastNotRepeated());
            Assert.False(new[] { new Vect2(0, 0), new Vect2(1, 0), new Vect2(2, 0), new Vect2(2, 2), new Vect2(1, 1), new Vect2(0, 2) }.IsConvexPolygonLastNotRepeated());
        }

        [Fact]
        public void WorkPlaneFromTwoAxesPutsPointsAboveItAtPositiveHeight()
        {
            var bounds = new AABB2(new Vect2(-10, -10), new Vect2(10, 10));
            var above = new Vect3(1, 2, 3);
            // Both ways of building the XY work plane map (1,2,3) to local height 3, its distance
            // above the plane.
            Assert.Equal(3, new WorkPlane(Plane3.XY, bounds).InverseTransform.HomogeneTransform(above).z, 9);
            Assert.Equal(3, new WorkPlane(Vect3.UnitX, Vect3.UnitY, Vect3.Zero, bounds).InverseTransform.HomogeneTransform(above).z, 9);
        }
    }
}
