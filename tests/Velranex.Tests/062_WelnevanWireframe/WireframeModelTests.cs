/*
 * Builds rectangles and crossings of wireframe edges in the z = 0 plane. It checks the faces the
 * model finds, how edges are split where they meet, and that CommandStack undo and redo restore
 * vertices, edges and faces exactly. Edges come in through AddEdgesCommand on a stack, or through
 * AddEdge inside a BeginOperation/EndOperation bracket. The static FaceDetectionEpsilon is set to
 * the legacy tolerance for each instance and put back by Dispose, so the constructor and Dispose
 * must stay paired.
 */
using System.Linq;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Xunit;

namespace Velranex.Tests.WireframeTests
{
    /// <summary>
    /// Runs with the wireframe's own face tolerance: the block model's static constructor, run by other
    /// tests, widens it process-wide to the 1 mm that block geometry needs.
    /// </summary>
    public class WireframeModelTests : System.IDisposable
    {
        /// <summary>
        /// A field initializer runs before the constructor body overwrites the static value, so
        /// this captures whatever earlier code had set, ready for Dispose to restore.
        /// </summary>
        private readonly double mPrevious = WireframeModel.FaceDetectionEpsilon;

        public WireframeModelTests() => WireframeModel.FaceDetectionEpsilon = ApproximateComparer.LegacyEpsilonApx.Eps;

        public void Dispose() => WireframeModel.FaceDetectionEpsilon = mPrevious;

        private static LineSegment3 Seg(double x1, double y1, double x2, double y2) =>
            new LineSegment3(new Vect3(x1, y1, 0), new Vect3(x2, y2, 0));

        /// <summary>
        /// Keeps the order of the points, so the vertices can be handed to FindFace as a face's
        /// outline.
        /// </summary>
        private static WireframeVertex[] Vertices(WireframeModel model, params (double x, double y)[] points) =>
            points.Select(p => model.FindVertex(new Vect3(p.x, p.y, 0))).ToArray();

        [Fact]
        public void ARectangleOfEdgesGetsItsFaceAndAnEdgeSplitIsUndone()
        {
            var model = new WireframeModel();
            var stack = new CommandStack();

            stack.Execute(new AddEdgesCommand(new[] { Seg(0, 0, 10, 0), Seg(10, 0, 10, 6), Seg(10, 6, 0, 6), Seg(0, 6, 0, 0) }, model.RootGroup, model));
            Assert.Equal(4, model.Verts.Count());
            Assert.Equal(4, model.AllEdges.Count());
            WireframeVertex[] corners = Vertices(model, (0, 0), (10, 0), (10, 6), (0, 6));
            WireframeFace face = model.RootGroup.FindFace(corners);
            Assert.NotNull(face);
            Assert.Single(model.AllFaces);
            // The rectangle lies in z = 0, so its unit normal lies along z, in either direction.
            Assert.Equal(1.0, System.Math.Abs(face.Normal.z), 6);

            // A stub from the middle of the bottom edge splits it; the face takes the new vertex.
            stack.Execute(new AddEdgesCommand(new[] { Seg(5, 0, 5, -4) }, model.RootGroup, model));
            Assert.Equal(6, model.Verts.Count());
            Assert.Equal(6, model.AllEdges.Count());
            Assert.Null(model.FindEdgeUndirected(corners[0], corners[1]));
            WireframeVertex middle = model.FindVertex(new Vect3(5, 0, 0));
            // Degree 3 counts the two halves of the old bottom edge and the stub down to (5, -4).
            Assert.Equal(3, middle.Degree);
            Assert.Null(model.RootGroup.FindFace(corners));
            Assert.NotNull(model.RootGroup.FindFace(new[] { corners[0], middle, corners[1], corners[2], corners[3] }));

            stack.Undo();
            Assert.Equal(4, model.Verts.Count());
            Assert.Equal(4, model.AllEdges.Count());
            Assert.NotNull(model.FindEdgeUndirected(corners[0], corners[1]));
            // Undo gives back the very same face object, not an equal new one.
            Assert.Same(face, model.RootGroup.FindFace(corners));
            Assert.Equal(4, model.RootGroup.Verts.Count());

            stack.Redo();
            Assert.Equal(6, model.AllEdges.Count());
            Assert.Null(model.RootGroup.FindFace(corners));
        }

        [Fact]
        public void CrossingEdgesAreSplitAtTheCrossingAndTheQuartersBecomeFaces()
        {
            var model = new WireframeModel();
            // All six segments are added within one operation, and the checks below read the model
            // only after EndOperation.
            model.BeginOperation();
            foreach (var segment in new[] { Seg(0, 0, 4, 0), Seg(4, 0, 4, 4), Seg(4, 4, 0, 4), Seg(0, 4, 0, 0), Seg(2, 0, 2, 4), Seg(0, 2, 4, 2) })
                model.AddEdge(segment);
            model.EndOperation();

            WireframeVertex center = model.FindVertex(new Vect3(2, 2, 0));
            Assert.NotNull(center);
            Assert.Equal(4, center.Degree);
            // 4 corners, 4 points where the cross meets the border and the centre give 9 vertices.
            // Each side split in two (8) and each arm of the cross split in two (4) give 12 edges.
            // The 2 by 2 quarters give 4 faces.
            Assert.Equal(9, model.Verts.Count());
            Assert.Equal(12, model.AllEdges.Count());
            Assert.Equal(4, model.AllFaces.Count());
            Assert.All(model.AllFaces, f => Assert.Equal(4, f.VertexCount));
            Assert.NotNull(model.FindFace(Vertices(model, (0, 0), (2, 0), (2, 2), (0, 2))));
        }
    

        [Fact]
        public void AnEdgeAcrossAFaceLeavesTheTwoHalvesAsFaces()
        {
            var model = new WireframeModel();
            var stack = new CommandStack();
            stack.Execute(new AddEdgesCommand(new[] { Seg(0, 0, 10, 0), Seg(10, 0, 10, 6), Seg(10, 6, 0, 6), Seg(0, 6, 0, 0) }, model.RootGroup, model));

            stack.Execute(new AddEdgesCommand(new[] { Seg(5, 0, 5, 6) }, model.RootGroup, model));
            Assert.Equal(2, model.AllFaces.Count());
            Assert.NotNull(model.FindFace(Vertices(model, (0, 0), (5, 0), (5, 6), (0, 6))));
            Assert.NotNull(model.FindFace(Vertices(model, (5, 0), (10, 0), (10, 6), (5, 6))));

            stack.Undo();
            Assert.Single(model.AllFaces);
            Assert.NotNull(model.FindFace(Vertices(model, (0, 0), (10, 0), (10, 6), (0, 6))));
        }
    }
}
