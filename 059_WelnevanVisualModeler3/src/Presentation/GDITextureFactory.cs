/*
 * Creates textures by drawing them into 32-bit ARGB GDI+ bitmaps. Every shape method except
 * GaussianBell goes through Draw. Draw makes a bitmap at least 1×1, clears it to transparent,
 * turns on anti-aliasing and passes the Graphics to a lambda; the bitmap is then wrapped in a
 * Texture. Colours come in as Vect4F with x, y, z as red, green, blue and w as alpha, each in
 * 0..1, and ToColor turns them into bytes. CreateAutoClearTextures is only stored here.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Presentation
{
    /// <summary>
    /// Draws the generated textures (text, solid and gradient shapes, Gaussian bells) with GDI+ into
    /// 32-bit ARGB bitmaps; what lies outside a shape is transparent.
    /// </summary>
    public class GDITextureFactory : ITextureFactory
    {
        public bool CreateAutoClearTextures { get; set; }

        private static Color ToColor(Vect4F c)
        {
            // Clamps to 0..1, then scales to 0..255 and rounds half to even. So 0.5 gives 128, 1.2
            // gives 255 and -0.1 gives 0.
            Func<float, int> b = v => (int) System.Math.Round(System.Math.Max(0f, System.Math.Min(1f, v)) * 255);
            return Color.FromArgb(b(c.w), b(c.x), b(c.y), b(c.z));
        }

        private static Texture Draw(int width, int height, Action<Graphics> draw)
        {
            // Bitmap rejects zero or negative sizes, so each side is raised to at least 1. A
            // request of width 0 gives a bitmap one pixel wide.
            var bitmap = new Bitmap(System.Math.Max(width, 1), System.Math.Max(height, 1), PixelFormat.Format32bppArgb);
            // Only the Graphics is disposed here. The bitmap stays alive inside the returned
            // Texture.
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Transparent);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                draw(g);
            }
            return new Texture(bitmap);
        }

        public Texture Text(string text, string fontFamilyName, float fontSize, Vect4F color)
        {
            using (var font = new Font(fontFamilyName, fontSize, GraphicsUnit.Pixel))
            {
                Size size;
                // A Graphics is needed to measure the text before the target size is known, so a
                // throwaway 1×1 bitmap provides one. Ceiling rounds up so glyphs are not cut off;
                // a 40.3×12.1 measure becomes 41×13.
                using (var measure = new Bitmap(1, 1))
                using (var g = Graphics.FromImage(measure))
                    size = Size.Ceiling(g.MeasureString(text, font));
                return Draw(size.Width, size.Height, g =>
                {
                    g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                    using (var brush = new SolidBrush(ToColor(color)))
                        g.DrawString(text, font, brush, 0, 0);
                });
            }
        }

        public Texture SolidSquare(int sizeInPixels, Vect4F color)
        {
            return SolidRectangular(sizeInPixels, sizeInPixels, color);
        }

        public Texture SolidRectangular(int widthInPixels, int heightInPixels, Vect4F color)
        {
            // Clear sets every pixel to the colour, alpha included, so a translucent colour stays
            // translucent instead of blending with the transparent background.
            return Draw(widthInPixels, heightInPixels, g => g.Clear(ToColor(color)));
        }

        public Texture SolidCircle(int radiusInPixels, Vect4F color)
        {
            return Draw(2 * radiusInPixels, 2 * radiusInPixels, g =>
            {
                using (var brush = new SolidBrush(ToColor(color)))
                    g.FillEllipse(brush, 0, 0, 2 * radiusInPixels, 2 * radiusInPixels);
            });
        }

        public Texture GradientSquare(int sizeInPixels, bool horizontal, Vect4F colorA, Vect4F colorB)
        {
            return GradientRectangular(sizeInPixels, sizeInPixels, horizontal, colorA, colorB);
        }

        /// <summary>
        /// Runs from colorA at the left (or top) edge to colorB at the right (or bottom) edge.
        /// </summary>
        public Texture GradientRectangular(int widthInPixels, int heightInPixels, bool horizontal, Vect4F colorA, Vect4F colorB)
        {
            return Draw(widthInPixels, heightInPixels, g =>
            {
                var rect = new Rectangle(0, 0, widthInPixels, heightInPixels);
                using (var brush = new LinearGradientBrush(rect, ToColor(colorA), ToColor(colorB),
                    horizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical))
                    g.FillRectangle(brush, rect);
            });
        }

        /// <summary>
        /// Runs from colorA at the centre to colorB at the rim.
        /// </summary>
        public Texture GradientCircle(int radiusInPixels, Vect4F colorA, Vect4F colorB)
        {
            return Draw(2 * radiusInPixels, 2 * radiusInPixels, g =>
            {
                using (var path = new GraphicsPath())
                {
                    path.AddEllipse(0, 0, 2 * radiusInPixels, 2 * radiusInPixels);
                    // A single surround colour is used for the whole rim, so the shading is the
                    // same in every direction from the centre.
                    using (var brush = new PathGradientBrush(path) { CenterColor = ToColor(colorA), SurroundColors = new[] { ToColor(colorB) } })
                        g.FillPath(brush, path);
                }
            });
        }

        /// <summary>
        /// The colour with an alpha of exp(-d^2 / (2 variance)) times its own alpha, d being the
        /// distance in pixels from the centre moved by offset.
        /// </summary>
        public Texture GaussianBell(int widthInPixels, int heightInPixels, double variance, Vect2F offset, Vect4F color)
        {
            var bitmap = new Bitmap(System.Math.Max(widthInPixels, 1), System.Math.Max(heightInPixels, 1), PixelFormat.Format32bppArgb);
            var baseColor = ToColor(color);
            // The centre lies in the middle of the pixel grid, then moves by offset. Width 5 gives
            // 2, the middle pixel; width 4 gives 1.5, between pixels 1 and 2.
            double cx = (widthInPixels - 1) / 2.0 + offset.x, cy = (heightInPixels - 1) / 2.0 + offset.y;
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                {
                    double d2 = (x - cx) * (x - cx) + (y - cy) * (y - cy);
                    // With variance 8 and d² 16, the factor is exp(-1) ≈ 0.368, so a base alpha of
                    // 255 becomes 94. At the centre the alpha equals the base alpha.
                    int alpha = (int) System.Math.Round(baseColor.A * System.Math.Exp(-d2 / (2 * variance)));
                    // Keeps the base RGB and replaces only the alpha, one pixel at a time.
                    bitmap.SetPixel(x, y, Color.FromArgb(alpha, baseColor));
                }
            return new Texture(bitmap);
        }
    }
}
