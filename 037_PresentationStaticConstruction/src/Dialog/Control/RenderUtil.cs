using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Kernel.dotnet.SceneGraph;

namespace Presentation.StaticConstruction.Dialog.Control
{
    /// <summary>
    /// Draws a scene with an OpenGL context into a bitmap (the pictures of the statics report).
    /// </summary>
    internal static class RenderUtil
    {
        private const int GL_RGBA = 0x1908;
        private const int GL_UNSIGNED_BYTE = 0x1401;

        [DllImport("opengl32.dll")]
        private static extern bool wglMakeCurrent(IntPtr hdc, IntPtr hglrc);

        [DllImport("opengl32.dll")]
        private static extern void glViewport(int x, int y, int width, int height);

        [DllImport("opengl32.dll")]
        private static extern void glReadPixels(int x, int y, int width, int height, int format, int type, IntPtr pixels);

        [DllImport("opengl32.dll")]
        private static extern void glFinish();

        /// <summary>
        /// The scene drawn at the size with the context (its device and rendering context); a blank
        /// bitmap where OpenGL is not there.
        /// </summary>
        public static Bitmap RenderToBitmapGL(Scene scene, IntPtr hdc, IntPtr hglrc, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            try
            {
                wglMakeCurrent(hdc, hglrc);
                glViewport(0, 0, width, height);
                scene.PrerenderGL();
                scene.RenderGL();
                glFinish();
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                try
                {
                    glReadPixels(0, 0, width, height, GL_RGBA, GL_UNSIGNED_BYTE, data.Scan0);
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }
                // OpenGL's rows start at the bottom and its bytes are RGBA; the bitmap's rows start at
                // the top and its bytes are BGRA.
                bitmap.RotateFlip(RotateFlipType.RotateNoneFlipY);
                SwapRedAndBlue(bitmap);
            }
            catch (DllNotFoundException)
            {
            }
            return bitmap;
        }

        private static void SwapRedAndBlue(Bitmap bitmap)
        {
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    bitmap.SetPixel(x, y, Color.FromArgb(c.A, c.B, c.G, c.R));
                }
            }
        }
    }
}
