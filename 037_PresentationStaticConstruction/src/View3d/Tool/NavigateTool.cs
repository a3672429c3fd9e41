/*
 * Moves the camera from mouse input in the 3d panel. Dragging with the right button rotates it,
 * dragging with the middle button pans it, and the wheel zooms it, while left drags and other
 * buttons only update the stored position.
 */
using System;
using GlmSharp;
using Kernel.dotnet.SceneGraph;
using Presentation.Winforms.GraphicPanel;
using System.Windows.Forms;

namespace Presentation.StaticConstruction.View3d.Tool
{
    using Tool = Presentation.Winforms.GraphicPanel.Tool;

    public class NavigateTool : Tool
    {
        private Camera _camera;
        /// <summary>
        /// False until the first move after the mouse enters, so that move only records a position
        /// and no rotate or pan starts from a stale one.
        /// </summary>
        bool mouseMovedInPanel3D = false;
        vec2 mousePosPanel3D;

        public NavigateTool(Camera camera)
        {
            _camera = camera;
        }

        public override bool OnMouseMove(object sender, MouseEventArgs e)
        {
            if (mouseMovedInPanel3D)
            {
                vec2 dif = new vec2(e.X, e.Y);

                switch (e.Button)
                {
                    case MouseButtons.Left:
                        break;
                    case MouseButtons.Right:
                        // The previous and current positions are passed, and the current one
                        // becomes the start of the next step.
                        _camera.Rotate(mousePosPanel3D, dif);
                        mousePosPanel3D = dif;
                        return true;
                    case MouseButtons.Middle:
                        _camera.Pan(mousePosPanel3D, dif);
                        mousePosPanel3D = dif;
                        return true;
                    default:
                        break;
                }
            }
            else
            {
                mouseMovedInPanel3D = true;
            }

            mousePosPanel3D = new vec2(e.X, e.Y);

            return false;
        }

        public override bool OnMouseLeave(object sender, EventArgs e)
        {
            mouseMovedInPanel3D = false;
            return false;
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta < 0)
            {
                // A negative delta zooms by 1.07, and any other delta, zero included, by its
                // inverse, about 0.935. Returning true marks the wheel event as handled.
                _camera.Zoom(1.07f);
            }
            else
            {
                _camera.Zoom(1f / 1.07f);
            }
            return true;
        }
    }
}
