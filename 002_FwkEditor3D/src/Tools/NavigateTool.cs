/*
 * Turns mouse input over a 3D panel into camera moves: right-drag rotates, middle-drag pans, and
 * the wheel zooms. The move handler keeps the last cursor position so each drag step passes the
 * previous and current points. Leaving the panel clears a flag, so the next move only records a
 * position.
 */
using System;

using System.Windows.Forms;
using Presentation.Winforms.GraphicPanel;
using GlmSharp;
using Framework3D.VirtualDatabase;
using Kernel.dotnet.SceneGraph;

namespace FwkEditor3D.Tools
{
    class NavigateTool : Tool
    {
        private Camera cam;

        public NavigateTool() : base() { }
        public NavigateTool(Camera c) : base() { cam = c; }

        public Camera Camera { set { cam = value; } }

        /// <summary>
        /// Set by the first move inside the panel; until then there is no previous position to drag
        /// from, so no rotation or pan happens.
        /// </summary>
        bool mouseMovedInPanel3D = false;
        vec2 mousePosPanel3D;
        public override bool OnMouseMove(object sender, MouseEventArgs e)
        {
            if (mouseMovedInPanel3D)
            {
                var mousePos = new vec2(e.X, e.Y);
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        break;

                    case MouseButtons.Right:
                        cam.Rotate(mousePosPanel3D, mousePos);
                        // Moving the anchor forward makes each call apply only the motion since
                        // the last event.
                        mousePosPanel3D = mousePos;
                        return true;

                    case MouseButtons.Middle:
                        cam.Pan(mousePosPanel3D, mousePos);
                        mousePosPanel3D = mousePos;
                        return true;
                    default:
                        break;
                }
            }
            else
            {
                mouseMovedInPanel3D = true;
            }
            // Left-button and other moves reach here and only track the cursor.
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
            // A negative delta scales by 1.07 and a positive one by 1/1.07, so one notch each way
            // cancels out.
            if (e.Delta < 0) cam.Zoom(1.07f);
            else cam.Zoom(1f / 1.07f);
            return true;
        }
    }
}
