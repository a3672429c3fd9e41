/*
 * Evaluates a unit cube's geometry, turns it into hidden-line data and evaluates the visible
 * segments for a perspective camera looking along -x at the cube's centre. The asserts accept only
 * the four outline edges of the near face, projected as a square centred on the view axis.
 */
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.GeometryModeling.HiddenLine;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Primitives;
using Xunit;

namespace Velranex.Tests.WelnevanVisualModeler3
{
    public class HiddenLineTests
    {
        [Fact]
        public void CubeSeenAlongAnAxisShowsTheOutlineOfItsNearFace()
        {
            var library = new Library();
            library.RegisterVisualModelerManagers();
            var cube = new Block(1, 1, 1);
            // EvaluateGeometry fills cube.Geometry, which the hidden-line converter reads below.
            cube.EvaluateGeometry(new PrimitiveEvaluationContext(library, ModelElements.All));

            var renderData = new RenderData { Width = 400, Height = 400 };
            var camera = new PerspectiveCamera { LookAtPoint = new Vect3F(0.5f, 0.5f, 0.5f) };
            camera.EyeLocation = new Vect3F(10, 0.5f, 0.5f);
            renderData.Camera = camera;

            var segments = new HLEvaluator(new HLConverter().Convert(cube.Geometry)).Evaluate(camera).ToList();

            // The face x = 1 faces the camera; its four edges border the back-facing sides, and
            // they project to a square centred on the view axis.
            Assert.Equal(4, segments.Count);
            Assert.All(segments, s => Assert.Equal(HLEdgeCategory.ConvexBoundaryEdge, s.OwnerEdge.Category));
            var corners = segments.SelectMany(s => new[] { s.StartPosition, s.EndPosition }).ToList();
            // a is the half side of the projected square, taken from the first corner; it must
            // exceed 0.01 so that a collapsed square fails.
            double a = System.Math.Abs(corners[0].x);
            Assert.True(a > 0.01);
            Assert.All(corners, p => Assert.True(System.Math.Abs(System.Math.Abs(p.x) - a) < 1e-6 && System.Math.Abs(System.Math.Abs(p.y) - a) < 1e-6));
            // All four sign pairs of (x, y) must occur, which puts one corner in each quadrant.
            Assert.Equal(4, corners.Select(p => (System.Math.Sign(p.x), System.Math.Sign(p.y))).Distinct().Count());
        }
    }
}
