using System.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.GeometryModeling.IntersectionHandling;
using Xunit;

namespace Velranex.Tests.WelnevanVisualModeler3
{
    public class TriangleIntersectionTests
    {
        /// <summary>
        /// Two overlapping triangles in one plane, both wound so that their normals point down the
        /// projection axis, face the same way: their lines are of the common-normals kind.
        /// </summary>
        [Fact]
        public void CoplanarTrianglesFacingDownTheAxisHaveCommonNormals()
        {
            var vertices = new[]
            {
                new Vect3(0, 0, 0), new Vect3(0, 4, 0), new Vect3(4, 0, 0),
                new Vect3(1, -1, 0), new Vect3(1, 3, 0), new Vect3(5, -1, 0)
            };
            var indices = new[] { 0, 1, 2, 3, 4, 5 };
            var a = new TriangleIntersectionObjectCollection(vertices, indices, 0);
            var b = new TriangleIntersectionObjectCollection(vertices, indices, 3);
            var apx = ApproximateComparer.Default;

            Assert.True(new CoplanarTriangleIntersector(a, b, ref apx).Execute());

            var lines = a.GetAllIntersectionLines().Concat(b.GetAllIntersectionLines()).ToArray();
            Assert.NotEmpty(lines);
            Assert.All(lines, l => Assert.Equal(TriangleIntersectionKind.CoplanarCommonNormals, l.IntersectionKind));
        }

        /// <summary>
        /// A mesh of more triangles than a tree leaf holds, which no plane can part because they
        /// all lie on one another, crossed by a single triangle of another mesh: each pair of
        /// crossing triangles gives one line, once.
        /// </summary>
        [Fact]
        public void AnUnsplittableNodeIsIntersectedOnce()
        {
            int count = Polyhedron.OBBTriangleCountLimit + 1;
            var stacked = new Polyhedron(
                new[] { new Vect3(0, 0, 0), new Vect3(4, 0, 0), new Vect3(0, 4, 0) },
                Enumerable.Range(0, 3 * count).Select(i => i % 3).ToArray());
            var crossing = new Polyhedron(
                new[] { new Vect3(1, 1, -1), new Vect3(1, 1, 1), new Vect3(2, 0.5, 0) },
                new[] { 0, 1, 2 });
            var apx = ApproximateComparer.Default;

            Polyhedron.IntersectLazyBuildOBBTree(stacked, crossing, out var intersections1, out var intersections2, ref apx);

            Assert.Equal(count, intersections2.Single().GetAllIntersectionLines().Length);
            Assert.All(intersections1, t => Assert.Single(t.GetAllIntersectionLines()));
        }
    }
}
