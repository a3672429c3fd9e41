/*
 * Checks that ComplexCameraMatchingTool, restored through RestoreState with model points and photo
 * points, gives the photo points back unchanged through Points2dDownscaled. A ShownScene holds one
 * red block and a camera. The block's corners are projected through that camera's renderer,
 * shifted by a fixed pixel offset and divided by the control's size, so they act as points placed
 * on a photo. The tool is made the control's UserTool before it is restored.
 */
using System.Linq;
using Velranex.Tests.WelnevanVisualModeler3;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.Utils.CameraMatching;
using Xunit;

namespace Velranex.Tests.WelnevanVisualModeler3Utils
{
    public class ComplexCameraMatchingToolTests
    {
        [Fact]
        public void RestoringAMatchedCameraKeepsThePhotoPointsWhereTheUserPlacedThem()
        {
            using (var shown = new ShownScene(new Library()))
            {
                shown.Scene.Add(new Block(2, 2, 2, Materials.Red));
                shown.Scene.CommitChanges();
                shown.LookAt(new Vect3F(1, 1, 1), new Vect3F(6, -8, 5));

                var tool = new ComplexCameraMatchingTool(shown.Scene);
                shown.Control.UserTool = tool;
                var corners = new[] { new Vect3(0, 0, 0), new Vect3(2, 0, 0), new Vect3(2, 2, 0), new Vect3(0, 2, 0), new Vect3(0, 0, 2), new Vect3(2, 0, 2) };
                tool.SetModelPoints(corners);

                // The photo points lie a few pixels beside the corners, as placed on the photo; they
                // are kept scaled to the control's size.
                var size = shown.Control.Size;
                var photoPoints = corners.Select(c => shown.Control.Renderer.ProjectToViewport((Vect3F)c))
                    .Select(p => new Vect2((p.x + 6) / size.Width, (p.y - 4) / size.Height)).ToList();
                tool.RestoreState(shown.Control.Renderer.Camera, corners, photoPoints, ComplexCameraMatchingTool.State.MatchCamera);

                var restored = tool.Points2dDownscaled.ToList();
                Assert.Equal(photoPoints.Count, restored.Count);
                for (int i = 0; i < photoPoints.Count; i++)
                {
                    // Six decimal places are checked. The 6 and -4 pixel offset means a restore
                    // that projected the corners through the camera again would miss by that
                    // offset divided by the control's size, far more than this precision allows.
                    Assert.Equal(photoPoints[i].x, restored[i].x, 6);
                    Assert.Equal(photoPoints[i].y, restored[i].y, 6);
                }
            }
        }
    }
}
