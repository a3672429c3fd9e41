using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;
using Welnevan.VisualModeler3.SceneGraph;

namespace Velranex.Tests.WelnevanVisualModeler3
{
    /// <summary>
    /// A shown form holding a GraphicsControl (on the OpenGL back end it loads by name) and a scene
    /// drawn by the control's renderer. Mouse input is raised on the control's OpenGL surface, at
    /// the pixel where a world point shows.
    /// </summary>
    internal sealed class ShownScene : IDisposable
    {
        public Form Form { get; }
        public GraphicsControl Control { get; }
        public VisualScene Scene { get; }

        public ShownScene(ILibrary library)
        {
            Form = new Form { ClientSize = new Size(400, 300) };
            Control = new GraphicsControl { Dock = DockStyle.Fill };
            Form.Controls.Add(Control);
            Form.Show();
            library.RegisterVisualModelerManagers();
            Scene = new VisualScene(library, Control.Renderer);
        }

        /// <summary>
        /// Points the renderer's camera and renders once, which sets the viewport picking uses.
        /// </summary>
        public void LookAt(Vect3F target, Vect3F eye)
        {
            var camera = (PerspectiveCamera)Control.Renderer.Camera;
            camera.LookAtPoint = target;
            camera.EyeLocation = eye;
            Control.Renderer.Render();
        }

        /// <summary>
        /// Raises the control's mouse events (OnMouseMove, OnMouseDown, ...) in turn, the button
        /// ones with the left button.
        /// </summary>
        public void Mouse(Vect3F point, params string[] events)
        {
            var pixel = Control.Renderer.ProjectToViewport(point);
            var surface = Control.ImplementingControl.AsControl();
            foreach (var name in events)
            {
                var button = name == "OnMouseMove" ? MouseButtons.None : MouseButtons.Left;
                var args = new MouseEventArgs(button, 1, (int)System.Math.Round(pixel.x), (int)System.Math.Round(pixel.y), 0);
                typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(surface, new object[] { args });
            }
        }

        public void Click(Vect3F point)
        {
            Mouse(point, "OnMouseDown", "OnMouseUp");
        }

        public void Dispose()
        {
            Control.Dispose();
            Form.Dispose();
        }
    }
}
