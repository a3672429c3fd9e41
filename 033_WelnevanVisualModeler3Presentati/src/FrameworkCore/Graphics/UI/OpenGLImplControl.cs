using System;
using System.Windows.Forms;
using OpenTK;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;

namespace Welnevan.FrameworkCore.Graphics.UI
{
    /// <summary>
    /// The OpenGL surface inside a GraphicsControl: it owns the renderer device made on its
    /// window and paints by rendering the owner's renderer. Input goes to the owner, which
    /// listens to this control's events.
    /// </summary>
    public class OpenGLImplControl : GLControl, IImplementingControl
    {
        private readonly GraphicsControl _ownerControl;

        public OpenGLImplControl(RenderSystem renderSystem, GraphicsControl ownerControl)
        {
            _ownerControl = ownerControl;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Opaque, true);
            // The device is made on this control's window, so the window must exist first.
            CreateControl();
            RendererDevice = renderSystem.CreateRendererDevice(this, ownerControl.EnableOffscreenRendering, ownerControl.ShadowSettings);
        }

        public IRendererDevice RendererDevice { get; }

        public Control AsControl()
        {
            return this;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var renderer = _ownerControl.Renderer;
            if (renderer != null && !renderer.IsDisposed)
                renderer.Render();
        }
    }
}
