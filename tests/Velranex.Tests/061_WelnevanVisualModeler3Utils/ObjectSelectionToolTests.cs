using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Utils;
using Xunit;

namespace Velranex.Tests.WelnevanVisualModeler3Utils
{
    public class ObjectSelectionToolTests
    {
        /// <summary>
        /// A click on the OpenGL control inside the graphics control, at a pixel.
        /// </summary>
        private static void Click(GraphicsControl control, Vect2F pixel)
        {
            var surface = control.ImplementingControl.AsControl();
            var args = new MouseEventArgs(MouseButtons.Left, 1, (int)System.Math.Round(pixel.x), (int)System.Math.Round(pixel.y), 0);
            foreach (var name in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(surface, new object[] { args });
        }

        [Fact]
        public void ClickOnABlockSelectsItAndNotItsNeighbour()
        {
            using (var form = new Form { ClientSize = new Size(400, 300) })
            using (var control = new GraphicsControl { Dock = DockStyle.Fill })
            {
                form.Controls.Add(control);
                form.Show();
                // The control loaded the OpenGL back end by name and made its renderer.
                Assert.Equal("OPENGL", control.RenderSystem.Name);

                var library = new Library();
                library.RegisterVisualModelerManagers();
                var scene = new VisualScene(library, control.Renderer);
                var left = new Block(2, 2, 2, Materials.Red);
                var right = new Block(2, 2, 2, Materials.Blue);
                right.Transform.Translation = new Vect3(6, 0, 0);
                scene.Add(left, right);
                scene.CommitChanges();

                var camera = (PerspectiveCamera)control.Renderer.Camera;
                camera.LookAtPoint = new Vect3F(4, 1, 1);
                camera.EyeLocation = new Vect3F(4, -20, 10);
                control.Renderer.Render();

                var tool = new ObjectSelectionTool(scene, scene);
                tool.SetHandlers(new ObjectSelectionTool.SelectionHandler());
                control.UserTool = tool;

                var rightCenter = control.Renderer.ProjectToViewport(new Vect3F(7, 1, 1));
                Click(control, rightCenter);
                Assert.Equal(new VisualNode[] { right }, tool.SelectedNodes.ToArray());

                var leftCenter = control.Renderer.ProjectToViewport(new Vect3F(1, 1, 1));
                Click(control, leftCenter);
                Assert.Equal(new VisualNode[] { left }, tool.SelectedNodes.ToArray());

                // Between the blocks nothing is hit: the selection is cleared.
                Click(control, control.Renderer.ProjectToViewport(new Vect3F(4, 1, 1)));
                Assert.Empty(tool.SelectedNodes);
            }
        }
    }
}
