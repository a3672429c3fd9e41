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

    }
}
