/*
 * Base for offscreen OpenGL framebuffers: the constructor creates a framebuffer handle and a
 * 24-bit depth renderbuffer sized Width by Height, and subclasses supply the color attachment
 * through BindColorBuffer. Apply binds the framebuffer to a target, attaches depth and then color,
 * and checks completeness, so it must run after construction and before drawing into or blitting
 * from this object. Each GL call is followed by CheckGLError, which turns a pending GL error into
 * a GraphicsException. DisposeUnmanaged deletes the depth buffer, binds the default framebuffer,
 * then deletes this framebuffer before the base disposal runs.
 */
using OpenTK.Graphics.OpenGL;
using Microsoft.Xna.Framework.Graphics;
using Welnevan.ProductModeling.Utils;
using Welnevan.Utils;
using FBO = Microsoft.Xna.Framework.Graphics.FBO;

namespace Welnevan.VisualModeler3.Presentation.OpenGL
{
    internal abstract class FramebufferObject : DisposableBase
    {
        private static readonly ILog Log = Welnevan.Utils.Log.ForClass<FramebufferObject>(true);

        /// <summary>
        /// GL handles; disposal deletes them only while they are above zero.
        /// </summary>
        internal int _framebuffer;
        internal int _depthBuffer;

        protected FramebufferObject(int width, int height, int multisampleCount = 0)
        {
            Width  = width;
            Height = height;

            _framebuffer = FBO.GenFramebuffer();
            CheckGLError("FBO.GenFramebuffer()");
            if (_framebuffer == 0)
                throw new GraphicsException("FBO.GenFramebuffer() failed!");

            // CreateRenderbuffer calls the virtual SetRenderBufferStorage, which in a subclass
            // runs that subclass's override and reads Width and Height, so both must be assigned
            // above before this call.
            _depthBuffer = (int) CreateRenderbuffer(RenderbufferStorage.DepthComponent24, multisampleCount);
        }

        internal static void CheckGLError(string faultMsg)
        {
            // GL.GetError reports an error flag raised by any GL call since the last check, not
            // only by the call named in faultMsg.
            var err = GL.GetError();
            if (err != ErrorCode.NoError)
                throw new GraphicsException(faultMsg + " error: " + err);
        }

        protected uint CreateRenderbuffer(RenderbufferStorage renderBufferStorage, int multisampleCount)
        {
            Log.Debug("CreateRenderbuffer()...");

            uint render_buffer = FBO.GenRenderBuffer();
            CheckGLError("FBO.GenRenderBuffer()");
            if (render_buffer == 0u)
                throw new GraphicsException("CreateRenderbuffer failed!");

            FBO.BindRenderbuffer(RenderbufferTarget.Renderbuffer, render_buffer);
            CheckGLError("FBO.BindRenderbuffer()");

            // RenderbufferStorage acts on whichever renderbuffer is currently bound, so the bind
            // above must come first or storage would go to a different buffer.
            SetRenderBufferStorage(renderBufferStorage, multisampleCount);

            return render_buffer;
        }

        protected virtual void SetRenderBufferStorage(RenderbufferStorage renderBufferStorage, int multisampleCount)
        {
            // The base ignores multisampleCount and allocates single-sample storage of the full
            // Width by Height.
            FBO.RenderbufferStorage(RenderbufferTarget.Renderbuffer, renderBufferStorage, Width, Height);
            CheckGLError("FBO.RenderbufferStorage()");
        }

        public void Apply(FramebufferTarget target = FramebufferTarget.Framebuffer)
        {
            FBO.BindFramebuffer(target, _framebuffer);
            CheckGLError("glBindFramebuffer()");

            FBO.FramebufferRenderbuffer(target, FramebufferAttachment.DepthAttachment, RenderbufferTarget.Renderbuffer, (uint) _depthBuffer);
            CheckGLError("glFramebufferRenderbuffer()");

            BindColorBuffer();

            // Completeness can only be judged once depth and color are both attached, so this
            // check comes last; an incomplete framebuffer throws instead of letting draws fail
            // quietly.
            FramebufferErrorCode status = FBO.CheckFramebufferStatus(target);
            if (status != FramebufferErrorCode.FramebufferComplete)
                throw new OffscreenRenderingFailedExeption("Offscreen rendering failed! FramebufferErrorCode: " + status);
        }

        protected abstract void BindColorBuffer();

        public int Width { get; }
        public int Height { get; }

        protected override void DisposeUnmanaged()
        {
            Log.Info("FramebufferObject.DisposeUnmanaged()...");

            if (_depthBuffer > 0)
            {
                FBO.DeleteRenderbuffer((uint) _depthBuffer);
                CheckGLError("FBO.DeleteRenderbuffer()");
            }

            // Binds the default framebuffer so no later draw goes to the framebuffer deleted
            // below.
            FBO.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
            CheckGLError("FBO.BindFramebuffer()");

            if (_framebuffer > 0)
            {
                FBO.DeleteFramebuffer(_framebuffer);
                CheckGLError("FBO.DeleteFramebuffer()");
            }

            base.DisposeUnmanaged();
            Log.Info("FramebufferObject.DisposeUnmanaged OK");
        }
    }
}
