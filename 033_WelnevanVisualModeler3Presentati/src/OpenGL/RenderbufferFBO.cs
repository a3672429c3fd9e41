/*
 * Framebuffer whose color and depth attachments are both renderbuffers, allocated with the given
 * multisample count; it serves as the drawing target.
 */
using OpenTK.Graphics.OpenGL;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.OpenGL
{
    internal class RenderbufferFBO : FramebufferObject
    {
        private readonly int _colorBuffer;

        public RenderbufferFBO(int width, int height, int multisampleCount) : base(width, height, multisampleCount)
        {
            // The base constructor has already made the depth buffer; both buffers go through the
            // override below, so both get multisampleCount samples.
            _colorBuffer = (int)CreateRenderbuffer(RenderbufferStorage.Rgba8, multisampleCount);
        }

        protected override void BindColorBuffer()
        {
            FBO.FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, RenderbufferTarget.Renderbuffer, (uint) _colorBuffer);
            CheckGLError("BindColorBuffer -> FBO.FramebufferRenderbuffer()");
        }

        protected override void DisposeUnmanaged()
        {
            // A handle of zero or less means the buffer was never created and is skipped.
            if (_colorBuffer > 0)
            {
                FBO.DeleteRenderbuffer((uint) _colorBuffer);
                CheckGLError("RenderbufferFBO: FBO.DeleteRenderbuffer()");
            }

            // The color buffer is deleted first; the base then deletes the depth buffer and the
            // framebuffer.
            base.DisposeUnmanaged();
            Welnevan.Utils.Log.Info("RenderbufferFBO.DisposeUnmanaged() OK");
        }

        protected override void SetRenderBufferStorage(RenderbufferStorage renderBufferStorage, int multisampleCount)
        {
            // Replaces the single-sample base storage so depth and color share one sample count,
            // which OpenGL needs for a complete framebuffer.
            FBO.RenderBufferStorageMultisample(
                RenderbufferTarget.Renderbuffer,
                multisampleCount,
                renderBufferStorage,
                Width, Height);
            CheckGLError("FBO.RenderBufferStorageMultisample()");
        }
    }
}
