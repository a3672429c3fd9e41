using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Welnevan.CustomGeometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Wireframe;
using Xunit;

namespace Velranex.Tests.WelnevanCustomGeometry
{
    public class PolygonToolTests
    {
        /// <summary>
        /// Mouse events on the OpenGL control inside the graphics control, at the pixel where a
        /// point of the work plane shows.
        /// </summary>
        private static void Mouse(GraphicsControl control, Vect3 point, params string[] events)
        {
            var pixel = control.Renderer.ProjectToViewport((Vect3F)point);
            var surface = control.ImplementingControl.AsControl();
            foreach (var name in events)
            {
                var button = name == "OnMouseMove" ? MouseButtons.None : MouseButtons.Left;
                var args = new MouseEventArgs(button, 1, (int)System.Math.Round(pixel.x), (int)System.Math.Round(pixel.y), 0);
                typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(surface, new object[] { args });
            }
        }

        [Fact]
        public void ClickingFourCornersAndTheFirstAgainAddsAClosedFace()
        {
            using (var form = new Form { ClientSize = new Size(400, 300) })
            using (var control = new GraphicsControl { Dock = DockStyle.Fill })
            {
                form.Controls.Add(control);
                form.Show();
                var library = new Library();
                library.RegisterVisualModelerManagers();
                var scene = new VisualScene(library, control.Renderer);
                var context = new WireframeViewContext();
                scene.Add(context.WireframeWorld);
                var wireframe = new WireframeModel(context);
                var manager = new CustomGeometryManager(wireframe, wireframe.RootGroup, scene, control, context, null);

                var camera = (PerspectiveCamera)control.Renderer.Camera;
                camera.LookAtPoint = new Vect3F(500, 500, 0);
                camera.EyeLocation = new Vect3F(500, -2500, 4000);
                control.Renderer.Render();

                manager.SetPolygonTool();
                var corners = new[] { new Vect3(0, 0, 0), new Vect3(1000, 0, 0), new Vect3(1000, 1000, 0), new Vect3(0, 1000, 0) };
                foreach (var corner in corners.Concat(new[] { corners[0] }))
                    Mouse(control, corner, "OnMouseMove", "OnMouseDown", "OnMouseUp");

                var face = Assert.Single(wireframe.AllFaces);
                Assert.Equal(4, face.VertexCoordinates.Count);
                // A click lands on a whole pixel, some millimetres across at this distance.
                foreach (var corner in corners)
                    Assert.Contains(face.VertexCoordinates, v => Vect3.Distance(v, corner) < 10);
                // Closed: every side is an edge of the model, and the face looks along the work plane's normal.
                Assert.Equal(4, wireframe.AllEdges.Count(e => face.HasEdge(e)));
                Assert.True(face.Normal * Vect3.UnitZ > 0);
            }
        }
    }
}
