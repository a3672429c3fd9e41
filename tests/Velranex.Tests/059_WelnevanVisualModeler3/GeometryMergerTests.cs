/*
 * Merges two single-triangle polyhedra that share no edge and checks the halfedge data of the
 * result.
 */
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.GeometryModeling;
using Xunit;

namespace Velranex.Tests.WelnevanVisualModeler3
{
    public class GeometryMergerTests
    {
        private static Geometry OpenTriangle(double x)
        {
            // This is one triangle at the given x offset, with one surface group holding triangle
            // 0 alone; no other triangle borders it, so each edge is open.
            var polyhedron = new Polyhedron(new[] { new Vect3(x, 0, 0), new Vect3(x + 1, 0, 0), new Vect3(x, 1, 0) }, new[] { 0, 1, 2 }) { SurfaceGroups = new[] { new TriangleList(0, 1) } };
            return new Geometry(null, polyhedron);
        }

        [Fact]
        public void MergedOpenTrianglesKeepTheirBoundaryHalfedgesWithoutOpposites()
        {
            var merger = new GeometryMerger();
            merger.Append(OpenTriangle(0));
            merger.Append(OpenTriangle(5));

            var merged = merger.ExecuteMerge(ModelElements.Polyhedrons);

            // Three halfedges per triangle gives 6. Because the triangles lie 5 apart they have no
            // edge in common, so every opposite is -1.
            Assert.Equal(6, merged.Polyhedron.Halfedge2Vertex.Length);
            Assert.All(merged.Polyhedron.OppositeHalfedges, o => Assert.Equal(-1, o));
        }
    }
}
