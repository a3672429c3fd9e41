/*
 * Shows that a command the wireframe model refuses by throwing WireframeConsistencyException
 * leaves the model and the CommandStack usable. The edge stays, a later AddEdgesCommand still
 * splits the face, and undo reverts only that later command. A 1000 by 600 rectangle of four edges
 * is built first so that it has one face.
 */
using System.Linq;
using Welnevan.Commands;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Xunit;

namespace Velranex.Tests.WireframeTests
{
    public class RefusedCommandTests
    {
        private static LineSegment3 Seg(double x1, double y1, double x2, double y2) =>
            new LineSegment3(new Vect3(x1, y1, 0), new Vect3(x2, y2, 0));

        [Fact]
        public void ACommandTheModelRefusesLeavesTheModelFreeForTheNextOne()
        {
            var model = new WireframeModel();
            var stack = new CommandStack();
            stack.Execute(new AddEdgesCommand(new[] { Seg(0, 0, 1000, 0), Seg(1000, 0, 1000, 600), Seg(1000, 600, 0, 600), Seg(0, 600, 0, 0) }, model.RootGroup, model));
            WireframeEdge bottom = model.FindEdgeUndirected(model.FindVertex(new Vect3(0, 0, 0)), model.FindVertex(new Vect3(1000, 0, 0)));

            // The bottom edge carries the rectangle's face, so removing it alone is refused.
            Assert.Throws<WireframeConsistencyException>(() => stack.Execute(new RemoveEdgeCommand(bottom, model)));
            Assert.Contains(bottom, model.AllEdges);

            stack.Execute(new AddEdgesCommand(new[] { Seg(500, 0, 500, 600) }, model.RootGroup, model));
            Assert.Equal(2, model.AllFaces.Count());
            // Undo must take back the split, not the refused removal, so a single face remains.
            stack.Undo();
            Assert.Single(model.AllFaces);
        }
    }
}
