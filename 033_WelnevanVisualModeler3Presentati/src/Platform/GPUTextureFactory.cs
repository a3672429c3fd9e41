/*
 * Makes textures on the graphics device by having a GDITextureFactory draw them and then
 * converting the result. Every public method passes its arguments straight to the GDI factory and
 * hands the drawn texture to ToDevice. ToDevice copies the bitmap, disposes the GDI texture, sends
 * the copy through an in-memory PNG to the device, and wraps the device texture together with the
 * copy in a GPUTexture.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using Welnevan.MathF.LinearAlgebra;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
    /// <summary>
    /// Generated textures (text, solid and gradient shapes, bells) on the graphics device: drawn
    /// with GDI, then loaded onto the device, keeping the drawn bitmap.
    /// </summary>
    internal class GPUTextureFactory : ITextureFactory, IDisposable
    {
        private readonly RendererDevice _rendererDevice;
        private readonly GDITextureFactory _gdiFactory = new GDITextureFactory();

        public GPUTextureFactory(RendererDevice rendererDevice)
        {
            _rendererDevice = rendererDevice;
        }

        public bool CreateAutoClearTextures { get; set; }

        public Texture Text(string text, string fontFamilyName, float fontSize, Vect4F color)
        {
            return ToDevice(_gdiFactory.Text(text, fontFamilyName, fontSize, color));
        }

        public Texture SolidSquare(int sizeInPixels, Vect4F color)
        {
            return ToDevice(_gdiFactory.SolidSquare(sizeInPixels, color));
        }

        public Texture SolidRectangular(int widthInPixels, int heightInPixels, Vect4F color)
        {
            return ToDevice(_gdiFactory.SolidRectangular(widthInPixels, heightInPixels, color));
        }

        public Texture SolidCircle(int radiusInPixels, Vect4F color)
        {
            return ToDevice(_gdiFactory.SolidCircle(radiusInPixels, color));
        }

        public Texture GradientSquare(int sizeInPixels, bool horizontal, Vect4F colorA, Vect4F colorB)
        {
            return ToDevice(_gdiFactory.GradientSquare(sizeInPixels, horizontal, colorA, colorB));
        }

        public Texture GradientRectangular(int widthInPixels, int heightInPixels, bool horizontal, Vect4F colorA, Vect4F colorB)
        {
            return ToDevice(_gdiFactory.GradientRectangular(widthInPixels, heightInPixels, horizontal, colorA, colorB));
        }

        public Texture GradientCircle(int radiusInPixels, Vect4F colorA, Vect4F colorB)
        {
            return ToDevice(_gdiFactory.GradientCircle(radiusInPixels, colorA, colorB));
        }

        public Texture GaussianBell(int widthInPixels, int heightInPixels, double variance, Vect2F offset, Vect4F color)
        {
            return ToDevice(_gdiFactory.GaussianBell(widthInPixels, heightInPixels, variance, offset, color));
        }

        /// <summary>
        /// The drawn texture's bitmap loaded onto the device; the GDI texture hands its bitmap
        /// over and is dropped.
        /// </summary>
        private Texture ToDevice(Texture drawn)
        {
            // Copied first, so the bitmap kept in the result does not depend on the drawn texture,
            // which is disposed on the next line.
            var bitmap = new System.Drawing.Bitmap(drawn.Bitmap);
            drawn.Dispose();
            Texture2D texture2D;
            using (var stream = new MemoryStream())
            {
                // PNG is lossless and keeps the alpha channel, so colours and transparency reach
                // the device unchanged.
                bitmap.Save(stream, ImageFormat.Png);
                // Save leaves the position at the end; rewinding lets FromStream read the image
                // from the start.
                stream.Position = 0;
                texture2D = Texture2D.FromStream(_rendererDevice.GraphicsDevice, stream);
            }
            return new GPUTexture(texture2D, bitmap);
        }

        public void Dispose()
        {
        }
    }
}
