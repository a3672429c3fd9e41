// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): the framebuffer-object calls of the modified build 033
// uses. No OpenGL is driven: names are handed out (never 0) and every framebuffer reports complete.
using System.Threading;
using OpenTK.Graphics.OpenGL;

namespace Microsoft.Xna.Framework.Graphics
{
    public static class FBO
    {
        private static int _lastName;

        public static bool Init() => true;

        public static int GenFramebuffer() => Interlocked.Increment(ref _lastName);
        public static uint GenRenderBuffer() => (uint)Interlocked.Increment(ref _lastName);

        public static void BindFramebuffer(FramebufferTarget target, int framebuffer) { }
        public static void BindRenderbuffer(RenderbufferTarget target, uint renderbuffer) { }
        public static void DeleteFramebuffer(int framebuffer) { }
        public static void DeleteRenderbuffer(uint renderbuffer) { }

        public static void RenderbufferStorage(RenderbufferTarget target, RenderbufferStorage storage, int width, int height) { }

        public static void RenderBufferStorageMultisample(RenderbufferTarget target, int samples,
            RenderbufferStorage storage, int width, int height) { }

        public static void FramebufferRenderbuffer(FramebufferTarget target, FramebufferAttachment attachment,
            RenderbufferTarget renderbufferTarget, uint renderbuffer) { }

        public static void FramebufferTexture2D(FramebufferTarget target, FramebufferAttachment attachment,
            TextureTarget textureTarget, int texture, int level) { }

        public static void BlitFramebuffer(int srcX0, int srcY0, int srcX1, int srcY1, int dstX0, int dstY0, int dstX1,
            int dstY1, ClearBufferMask mask, BlitFramebufferFilter filter) { }

        /// <summary>
        /// Reports complete for any target, even a framebuffer object with no image attached, which
        /// OpenGL's glCheckFramebufferStatus reports as incomplete (a missing attachment).
        /// </summary>
        public static FramebufferErrorCode CheckFramebufferStatus(FramebufferTarget target) =>
            FramebufferErrorCode.FramebufferComplete;
    }
}
