/*
 * OpenGL back end for the render system, reached through the shared Instance. It builds the
 * OpenTK-backed control, then a renderer device from that control or from a raw window handle,
 * then a renderer sized to that device. Test prepares WGL for a control and reports success.
 */
using System;
using Welnevan.VisualModeler3.Presentation.UI;
using OpenTK;
using Welnevan.FrameworkCore.Graphics.UI;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
    public class OpenGLRenderSystem : RenderSystem
    {
        public static RenderSystem Instance { get; } = new OpenGLRenderSystem();

        public override string Name => "OPENGL";

        public override IImplementingControl CreateImplementingControl(GraphicsControl ownerControl)
        {
            return new OpenGLImplControl(this, ownerControl);
        }

        public override IRendererDevice CreateRendererDevice(IImplementingControl implementingControl, bool enableOffscreenRendering, ShadowSettings shadowSettings)
        {
            // This cast only works for controls made by CreateImplementingControl above; any other
            // implementation throws InvalidCastException.
            var control = (OpenGLImplControl)implementingControl.AsControl();
            return new OpenGLRendererDevice(this, control, enableOffscreenRendering, shadowSettings);
        }

        public override IRendererDevice CreateRendererDevice(IntPtr hWnd, bool enableOffscreenRendering, ShadowSettings shadowSettings)
        {
            return new OpenGLRendererDevice(this, hWnd, enableOffscreenRendering, shadowSettings);
        }

        public override IRenderer CreateRenderer(IRendererDevice device)
        {
            var openglDevice = (OpenGLRendererDevice)device;
            // The renderer takes the device's width and height at the moment it is created.
            return new OpenGLRenderer(this, openglDevice, openglDevice.Size.Width, openglDevice.Size.Height);
        }

        public override bool Test(System.Windows.Forms.Control control)
        {
            OpenTK.__Test.InitWgl(control);
            return true;
        }
    }
}
