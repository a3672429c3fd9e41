/*
 * Framebuffer whose color attachment is an RGBA 8-bit texture, used to take a copy of the drawing
 * and read it back to memory. CopyFromRenderbuffer binds the source for reading and this object
 * for drawing, then blits, and GetData downloads the texture afterwards. Its depth buffer uses the
 * base single-sample storage.
 */
using OpenTK.Graphics.OpenGL;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.OpenGL
{
    internal class TextureFBO : FramebufferObject        
    {
        /// <summary>
        /// Set to -1 after deletion so a second dispose skips it.
        /// </summary>
        private int _texture;

        public TextureFBO(int width, int height, int multisampleCount) : base(width, height, multisampleCount)
        {
            _texture = GL.GenTexture();
            // A handle of zero or less means GenTexture failed.
            if (_texture <= 0)
                throw new GraphicsException("TextureFBO ctr failed!");

            GL.BindTexture(TextureTarget.Texture2D, _texture);  // Bind the texture to be used by subsequent GL calls and texture parameter settings.  
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)All.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)All.Linear);
            var wrapmode = TextureWrapMode.ClampToEdge;
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int) wrapmode);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int) wrapmode);

            // Fill Memory with width*height*4 
            GL.TexImage2D(
                TextureTarget.Texture2D, 
                0, 
                PixelInternalFormat.Rgba,
                Width, 
                Height, 
                0,
                PixelFormat.Rgba,
                PixelType.UnsignedByte,
                System.IntPtr.Zero
            );

            // GetError still holds any flag raised by the setup calls above, so a failure in any
            // of them surfaces here.
            CheckGLError("GL.TexImage2D()");
        }

        protected override void DisposeUnmanaged()
        {
            if (_texture >= 0)
            {
                GL.DeleteTexture(_texture);
                CheckGLError("TextureFBO: GL.DeleteTexture(");
                _texture = -1;
            }

            base.DisposeUnmanaged();
            Welnevan.Utils.Log.Info("TextureFBO.DisposeUnmanaged() OK"); 

        }

        protected override void BindColorBuffer()
        {
            FBO.FramebufferTexture2D(
                FramebufferTarget.Framebuffer, 
                FramebufferAttachment.ColorAttachment0, 
                TextureTarget.Texture2D,
                _texture, 
                0);
            CheckGLError("BindColorBuffer -> FBO.FramebufferTexture2D()");
        }

        /// <summary>
        /// Both Apply calls run before the blit, since the blit reads from the bound read
        /// framebuffer and writes to the bound draw framebuffer.
        /// </summary>
        public void CopyFromRenderbuffer(RenderbufferFBO source, int w, int h)
        {
            source.Apply(FramebufferTarget.ReadFramebuffer);
            Apply(FramebufferTarget.DrawFramebuffer);
            // The source runs from y Height down to Height - h, which flips the copy vertically;
            // with Height 1024 and h 600, source rows 1024 down to 424 land in texture rows 0 to
            // 600.
            FBO.BlitFramebuffer(0, Height, w, Height - h, 0, 0, w, h, ClearBufferMask.ColorBufferBit, BlitFramebufferFilter.Nearest);
            CheckGLError("FBO.BlitFramebuffer()");
        }

        public void GetData<T>(T[] buffer) where T : struct
        {
            // GetTexImage reads the whole level-0 texture, Width times Height times four bytes,
            // not just the blitted area, so buffer must be at least that large.
            GL.BindTexture(TextureTarget.Texture2D, _texture);
            CheckGLError("GL.BindTexture()");
            GL.GetTexImage(TextureTarget.Texture2D, 0, PixelFormat.Rgba, PixelType.UnsignedByte, buffer);
            CheckGLError("GL.GetTexImage()");
        }
    }
}
