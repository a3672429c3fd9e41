/*
 * Renders offscreen through two framebuffers of the same size: one backed by renderbuffers that
 * Activate binds for drawing, and one backed by a texture into which CopyBitmapData blits the
 * drawn area before reading its pixels into _data. Activate must therefore come before drawing and
 * CopyBitmapData after it, both given a RenderingContext with the same viewport size. Disposal
 * deletes the GL objects only while an OpenTK context is current.
 */
using Welnevan.Utils;
using Welnevan.VisualModeler3.Presentation.Platform;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.OpenGL
{
    // Offscreen rendering helper
    internal class OpenGLOffscreenRenderTarget : OffscreenRenderTarget
    {
        private static readonly ILog Log = Welnevan.Utils.Log.ForClass<OpenGLOffscreenRenderTarget>(true);

        private readonly RenderbufferFBO _renderBuffer;
        private readonly TextureFBO _textureBuffer;

        public OpenGLOffscreenRenderTarget(RendererDevice rendererDevice)
            : base(rendererDevice)
        {
            var multisampCount = rendererDevice.GraphicsCapabilities.MultiSampleCount;
            // Without a given size, both buffers take _maxTex in each dimension.
            _renderBuffer = new RenderbufferFBO(_maxTex, _maxTex, multisampCount);
            _textureBuffer = new TextureFBO(_maxTex, _maxTex, multisampCount);
        }

        public OpenGLOffscreenRenderTarget(RendererDevice rendererDevice, int width, int height)
            : base(rendererDevice)
        {
            var multisampCount = rendererDevice.GraphicsCapabilities.MultiSampleCount;

            // Sizes outside 1.._maxTex fall back to _maxTex; with _maxTex at 2048, say, width 800
            // stays 800, while 0 or 3000 becomes 2048.
            var ready_w = width > 0 && width <= _maxTex ? width : _maxTex;
            var ready_h = height > 0 && height <= _maxTex ? height : _maxTex;

            _renderBuffer = new RenderbufferFBO(ready_w, ready_h, multisampCount);
            _textureBuffer = new TextureFBO(ready_w, ready_h, multisampCount);
        }
        
        public override void Activate(RenderingContext rc)
        {
            Device.__SetRenderTargets(true, null);
            // Binds the renderbuffer framebuffer, attaching its depth and color, so the drawing
            // that follows goes into it rather than the window.
            _renderBuffer.Apply(FramebufferTarget.Framebuffer);
            // The GL.Viewport call below then places this area in the buffers; with buffer height
            // 1024 and viewport height 600 its y offset is 424, covering rows 424 to 1023.
            Device.Viewport = new Viewport(0, 0, rc.ViewportWidth, rc.ViewportHeight);
            // GL counts y from the bottom, so this puts the top of the drawn area at the top row
            // of the buffers, where CopyFromRenderbuffer reads down from Height.
            GL.Viewport(0, _renderBuffer.Height - rc.ViewportHeight, rc.ViewportWidth, rc.ViewportHeight);
        }

        protected override void DisposeManaged()
        {
            Log.Info("OpenGLOffscreenRenderTarget.DisposeManaged()....");
            // Deleting GL objects needs a current context; without one the handles are kept and
            // only a warning is logged.
            if (GraphicsContext.CurrentContext == null)
            {
                Log.Warning("!!!!!! OpenTK.Graphics.GraphicsContext.CurrentContext == null !!!! ===> buffers were not disposed!");
            }
            else
            {
                _renderBuffer.Dispose();
                _textureBuffer.Dispose();
            }

            base.DisposeManaged();
            Log.Info("OK.");
        }

        protected override void CopyBitmapData(RenderingContext rc)
        {
            // The blit must come first so the texture holds the drawn pixels before GetData
            // downloads them.
            _textureBuffer.CopyFromRenderbuffer(_renderBuffer, rc.ViewportWidth, rc.ViewportHeight);
            _textureBuffer.GetData(_data);
        }
    }
}
