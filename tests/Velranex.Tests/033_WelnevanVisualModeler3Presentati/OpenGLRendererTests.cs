using System.Drawing;
using System.Windows.Forms;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;
using Xunit;

namespace Velranex.Tests.VisualModeler3OpenGL
{
    public class OpenGLRendererTests
    {
        /// <summary>
        /// The renderer that the OpenGL back end makes for a shown GraphicsControl takes the
        /// control's new size when the window is resized, and its pick ray still runs through the
        /// world point shown at a pixel.
        /// </summary>
        [Fact]
        public void TheRendererFollowsTheControlsSizeAndPicksThroughTheShownPoint()
        {
            using (var form = new Form { ClientSize = new Size(400, 300) })
            using (var control = new GraphicsControl { Dock = DockStyle.Fill })
            {
                form.Controls.Add(control);
                form.Show();
                var camera = (PerspectiveCamera)control.Renderer.Camera;
                camera.LookAtPoint = new Vect3F(0, 0, 0);
                camera.EyeLocation = new Vect3F(3, -10, 4);

                form.ClientSize = new Size(600, 200);
                control.Renderer.Render();

                Assert.Equal(600, control.Renderer.Width);
                Assert.Equal(200, control.Renderer.Height);
                var point = new Vect3F(1, 2, 0.5f);
                var pixel = control.Renderer.ProjectToViewport(point);
                Assert.InRange(pixel.x, 0, 600);
                Assert.InRange(pixel.y, 0, 200);
                var ray = control.Renderer.PickRay(pixel);
                var toPoint = point - ray.Start;
                float along = Vect3F.Dot(toPoint, ray.Direction) / Vect3F.Dot(ray.Direction, ray.Direction);
                var miss = toPoint - ray.Direction * along;
                Assert.InRange(miss.Length, 0, 1e-2);
            }
        }

        /// <summary>
        /// With composite rendering on, a frame drawn before anything was committed clears the
        /// control and draws no sprites, rather than failing.
        /// </summary>
        [Fact]
        public void ACompositeFrameBeforeTheFirstCommitRenders()
        {
            using (var form = new Form { ClientSize = new Size(400, 300) })
            using (var control = new GraphicsControl { Dock = DockStyle.Fill })
            {
                form.Controls.Add(control);
                form.Show();
                control.Renderer.RenderingSettings.UseCompositeRendering = true;

                Assert.Null(Record.Exception(() => control.Renderer.Render()));
            }
        }

        /// <summary>
        /// The composite effect takes the renderer's background image in the offscreen mode too,
        /// where it draws the full-screen quad.
        /// </summary>
        [Fact]
        public void TheCompositeEffectTakesABackgroundInTheOffscreenMode()
        {
            using (var form = new Form { ClientSize = new Size(400, 300) })
            using (var control = new GraphicsControl { Dock = DockStyle.Fill })
            using (var background = new Bitmap(200, 100))
            {
                form.Controls.Add(control);
                form.Show();
                control.Renderer.BackgroundImage = background;
                var composite = control.Renderer.CompositeEffect;

                composite.SetRenderMode(false);
                Assert.Null(Record.Exception(() => composite.Background = null));
                composite.SetRenderMode(true);
                Assert.Null(Record.Exception(() => composite.Background = null));
            }
        }
    }
}
