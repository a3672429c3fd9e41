/*
 * Checks the geometry algorithms on small shapes whose answers can be worked out by hand: segment
 * intersection, region finding in a planar graph, polygon clipping and arc merging. The graph
 * tests add every edge with FindOrAddEdge before calling FindRegions. They read the result two
 * ways: as closed vertex loops, and through the IPlanarGeometricGraph view as regions with edge
 * lists. Region areas are checked by building a SimplePolygon2 from the loop's vertex positions
 * and comparing to nine decimal places.
 */
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Algorithms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Xunit;

namespace Velranex.Tests.Welnevan
{
    public class AlgorithmTests
    {
        [Fact]
        public void SegmentsMeetInAPointOverlapOnACommonLineOrMiss()
        {
            // The two diagonals of the square from (0,0) to (4,4) cross at their common midpoint
            // (2,2).
            var cross = IntersectionUtil.Intersect(new LineSegment2(new Vect2(0, 0), new Vect2(4, 4)), new LineSegment2(new Vect2(0, 4), new Vect2(4, 0)));
            Assert.True(cross == IntersectionType.Point);
            Assert.Equal(new Vect2(2, 2), cross.GetVect2());

            // The carrying lines y = x and y = 3 - x meet at (1.5, 1.5). That point lies past the
            // end (1,1) of the first segment, so the segments themselves miss.
            var apart = IntersectionUtil.Intersect(new LineSegment2(new Vect2(0, 0), new Vect2(1, 1)), new LineSegment2(new Vect2(3, 0), new Vect2(4, -1)));
            Assert.True(apart == IntersectionType.None);

            // Both segments lie on the x axis, and [0,4] and [2,6] share [2,4], a piece of length
            // 2.
            var overlap = IntersectionUtil.Intersect(new LineSegment2(new Vect2(0, 0), new Vect2(4, 0)), new LineSegment2(new Vect2(2, 0), new Vect2(6, 0)));
            Assert.True(overlap == IntersectionType.LineSegment);
            Assert.Equal(2, overlap.GetLineSegment2().Length, 9);
        }

        [Fact]
        public void SquareCutByADiagonalHasTwoTriangularRegions()
        {
            var graph = new SimplePlanarGraph();
            graph.FindOrAddEdge(0, 0, 4, 0, true);
            graph.FindOrAddEdge(4, 0, 4, 4, true);
            graph.FindOrAddEdge(4, 4, 0, 4, true);
            graph.FindOrAddEdge(0, 4, 0, 0, true);
            // The diagonal is added without the flag and splits the square into two triangles,
            // each of area 4 * 4 / 2 = 8.
            graph.FindOrAddEdge(0, 0, 4, 4);

            var regions = graph.FindRegions();
            Assert.Equal(2, regions.Length);
            // Each region is a closed loop: three corners and the first one again.
            Assert.All(regions, r => Assert.Equal(4, r.Length));
            // Assert.Same checks reference identity, so the loop must close on the very vertex
            // object it started from.
            Assert.All(regions, r => Assert.Same(r[0], r[3]));
            var areas = regions.Select(r => new SimplePolygon2(r.Select(v => v.Position)).Area);
            Assert.All(areas, a => Assert.Equal(8, a, 9));

            var asGraph = (IPlanarGeometricGraph)graph;
            Assert.Equal(2, asGraph.RegionCount);
            // The edge list can hold null entries, so only the non-null ones are counted, three
            // per triangle.
            Assert.All(asGraph.Regions, r => Assert.Equal(3, r.Edges.Count(e => e != null)));
        }

        [Fact]
        public void ClipperUnitesSubtractsAndTestsOverlap()
        {
            var apx = ApproximateComparer.Default;
            var clipper = new GpcClipper(ref apx);
            // The squares [0,4]² and [2,6]² overlap in a 2 by 2 square, so the union is one
            // contour of area 16 + 16 - 4 = 28 with no holes.
            clipper.Union(new Vect2(0, 0), new Vect2(4, 0), new Vect2(4, 4), new Vect2(0, 4));
            clipper.Union(new Vect2(2, 2), new Vect2(6, 2), new Vect2(6, 6), new Vect2(2, 6));
            var union = Assert.Single(clipper.GetCurrentResult());
            Assert.Equal(28, new SimplePolygon2(union.Contour).Area, 9);
            Assert.Empty(union.Holes);

            // The square [1,2]² lies wholly inside the union, so subtracting it leaves one polygon
            // with a hole of area 1.
            clipper.Difference(new Vect2(1, 1), new Vect2(2, 1), new Vect2(2, 2), new Vect2(1, 2));
            var withHole = Assert.Single(clipper.GetCurrentResult());
            var hole = Assert.Single(withHole.Holes);
            Assert.Equal(1, new SimplePolygon2(hole).Area, 9);

            var far = new[] { new Vect2(10, 10), new Vect2(11, 10), new Vect2(11, 11) };
            // union still holds the outline taken before the subtraction. This triangle lies
            // outside that outline's box [0,6]².
            Assert.False(GpcClipper.DoIntersect(union.Contour, far, ref apx));
            // The corner (5,5) of this triangle lies inside the upper square [2,6]², so the two
            // shapes overlap.
            Assert.True(GpcClipper.DoIntersect(union.Contour, new[] { new Vect2(5, 5), new Vect2(8, 5), new Vect2(8, 8) }, ref apx));
        }

        [Fact]
        public void ArcsTouchingAcrossAngleZeroMergeIntoOneArc()
        {
            // A quarter arc ending at angle 2π and one starting at 0, on the same circle.
            var merged = ArcMerger.GetMergedArcs(
                new Arc(Vect2.Zero, 2, 1.5 * System.Math.PI, 0.5 * System.Math.PI),
                new Arc(Vect2.Zero, 2, 0, 0.5 * System.Math.PI));
            // The merged arc starts at 1.5π and sweeps π, ending at 2.5π. That is the same
            // direction as the second arc's end at 0.5π, so a single half circle remains.
            var arc = Assert.Single(merged);
            Assert.Equal(1.5 * System.Math.PI, arc.StartAngle, 9);
            Assert.Equal(System.Math.PI, arc.SweepAngle, 9);
        }

        [Fact]
        public void TwoSquaresMeetingAtACornerAreTwoSquareRegions()
        {
            var graph = new SimplePlanarGraph();
            graph.FindOrAddEdge(0, 0, 4, 0, true);
            graph.FindOrAddEdge(4, 0, 4, 4, true);
            graph.FindOrAddEdge(4, 4, 0, 4, true);
            graph.FindOrAddEdge(0, 4, 0, 0, true);
            // The second square starts at (4,4), the corner the first square ends on, so the two
            // touch at one point only.
            graph.FindOrAddEdge(4, 4, 8, 4, true);
            graph.FindOrAddEdge(8, 4, 8, 8, true);
            graph.FindOrAddEdge(8, 8, 4, 8, true);
            graph.FindOrAddEdge(4, 8, 4, 4, true);

            var regions = graph.FindRegions();
            // The shared corner does not fuse the squares into one region; each comes back on its
            // own with area 16.
            Assert.Equal(2, regions.Length);
            Assert.All(regions, r => Assert.Equal(16, new SimplePolygon2(r.Select(v => v.Position)).Area, 9));
        }
    }
}
