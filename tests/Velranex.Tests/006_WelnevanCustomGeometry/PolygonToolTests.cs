/*
 * Sets up a wireframe model and a custom geometry manager over a shown scene, switches on the
 * polygon tool, and sends mouse move, down and up at the four corners of a 1000 by 1000 square and
 * then at the first corner again. It checks that the model then holds one face with those four
 * corners, within 10 units each, bounded by four model edges and facing +Z.
 */
using System.Linq;
using Velranex.Tests.WelnevanVisualModeler3;
using Welnevan.CustomGeometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.Wireframe;
using Xunit;

namespace Velranex.Tests.WelnevanCustomGeometry
{
    public class PolygonToolTests
    {
        [Fact]
        public void ClickingFourCornersAndTheFirstAgainAddsAClosedFace()
        {
            using (var shown = new ShownScene(new Library()))
            {
                var context = new WireframeViewContext();
                shown.Scene.Add(context.WireframeWorld);
                var wireframe = new WireframeModel(context);
                var manager = new CustomGeometryManager(wireframe, wireframe.RootGroup, shown.Scene, shown.Control, context, null);
                shown.LookAt(new Vect3F(500, 500, 0), new Vect3F(500, -2500, 4000));

                manager.SetPolygonTool();
                var corners = new[] { new Vect3(0, 0, 0), new Vect3(1000, 0, 0), new Vect3(1000, 1000, 0), new Vect3(0, 1000, 0) };
                // Concat repeats corners[0] as the fifth click, the one that closes the polygon.
                foreach (var corner in corners.Concat(new[] { corners[0] }))
                    shown.Mouse((Vect3F)corner, "OnMouseMove", "OnMouseDown", "OnMouseUp");

                var face = Assert.Single(wireframe.AllFaces);
                Assert.Equal(4, face.VertexCoordinates.Count);
                // A click lands on a whole pixel, some millimetres across at this distance.
                foreach (var corner in corners)
                    Assert.Contains(face.VertexCoordinates, v => Vect3.Distance(v, corner) < 10);
                // Closed: every side is an edge of the model, and the face looks along the work plane's normal.
                Assert.Equal(4, wireframe.AllEdges.Count(e => face.HasEdge(e)));
                // A positive dot product with the unit Z vector means the normal points to the +Z
                // side.
                Assert.True(face.Normal * Vect3.UnitZ > 0);
            }
        }
    }
}
