/*
 * Static helpers that turn VisualDrawing colours, pens, brushes, fonts and geometry into
 * System.Drawing (GDI+) objects. They also turn pens, brushes and colours into native GDI handles
 * and packed integer colours. Colours are accepted in either a 0..1 or a 0..255 range and are
 * clamped to bytes. Brush conversion is split in two: image brushes must use the overload with an
 * out Image and all other brushes the plain overload, and each throws when given the wrong kind.
 * Every call creates new pens, brushes, fonts or handles and keeps no reference to them.
 */
using System;
using System.Globalization;
using System.IO;

using Welnevan.AppFwExt;

using GdiPlus = System.Drawing;
using Drawing2D = System.Drawing.Drawing2D;

using VisualDrawing;
using VisualDrawing.Graphics;

using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;

namespace GdiDrawingControl
    {
    public sealed class Visual2GdiConverter
        {
        /// <summary>
        /// Win32 pen style values handed to Gdi.CreatePen.
        /// </summary>
        const int PS_SOLID = 0;
        const int PS_DASH = 1;
        const int PS_DOT = 2;
        const int PS_DASHDOT = 3;
        const int PS_DASHDOTDOT = 4;

        /// <summary>
        /// If every component is at most 1, the vector is treated as normalized and scaled by 255.
        /// Otherwise it is taken as already 0..255. Each channel is then truncated and clamped.
        /// Example: (1, 0.5, 0, 1) gives RGB (255,127,0) with alpha 255, and (300, 10, 0, 128)
        /// gives (255,10,0) with alpha 128. A 0..255 colour whose channels are all 1 or less, such
        /// as (1,1,0,1), is scaled as well.
        /// </summary>
        public static GdiPlus.Color Convert(Vect4 pVec)
            {
            if (pVec.x <= 1 && pVec.y <= 1 && pVec.z <= 1 && pVec.w <= 1)
                {
                pVec *= 255;
                }

            GdiPlus.Color color = GdiPlus.Color.FromArgb(System.Math.Max(0, System.Math.Min(255, (int)pVec.x)),
                                               System.Math.Max(0, System.Math.Min(255, (int)pVec.y)),
                                               System.Math.Max(0, System.Math.Min(255, (int)pVec.z)));
            return GdiPlus.Color.FromArgb(System.Math.Max(0, System.Math.Min(255, (int)pVec.w)), color);
            }

        /// <summary>
        /// Uses the same scaling as Convert but packs the result as 0x00BBGGRR, with red in the low
        /// byte and blue in the third byte; alpha is dropped. Example: (1,0,0,1) gives 255 and
        /// (0,0,1,1) gives 16711680.
        /// </summary>
        public static int Convert2PlainGdiColor(Vect4 pVec)
            {
            if (pVec.x <= 1 && pVec.y <= 1 && pVec.z <= 1 && pVec.w <= 1)
                {
                pVec *= 255;
                }

            return 65536 * System.Math.Max(0, System.Math.Min(255, (int)pVec.z))
                + 256 * System.Math.Max(0, System.Math.Min(255, (int)pVec.y))
                + System.Math.Max(0, System.Math.Min(255, (int)pVec.x));
            }

        /// <summary>
        /// Maps the line style to a PS_* value, and any style not listed, such as DashCustom, falls
        /// back to solid. It then creates a native GDI pen with the pen's width and packed colour.
        /// </summary>
        public static IntPtr CreateGdiPen(VisualPen pPen)
            {
            Validator.Check(pPen, "pPen");

            int penStyle;
            switch (pPen.Style)
                {
                case VisualPen.LineStyles.Solid:
                    penStyle = PS_SOLID;
                    break;
                case VisualPen.LineStyles.Dash:
                    penStyle = PS_DASH;
                    break;
                case VisualPen.LineStyles.Dot:
                    penStyle = PS_DOT;
                    break;
                case VisualPen.LineStyles.DashDot:
                    penStyle = PS_DASHDOT;
                    break;
                case VisualPen.LineStyles.DashDotDot:
                    penStyle = PS_DASHDOTDOT;
                    break;
                default:
                    penStyle = PS_SOLID;
                    break;
                }

            return Gdi.CreatePen(penStyle, pPen.Width, Convert2PlainGdiColor(pPen.Color));
            }

        /// <summary>
        /// Ignores the brush style and always creates a solid native brush in the brush colour.
        /// </summary>
        public static IntPtr CreateGdiBrush(VisualBrush pBrush)
            {
            Validator.Check(pBrush, "pBrush");

            return Gdi.CreateSolidBrush(Convert2PlainGdiColor(pBrush.Color));
            }

        /// <summary>
        /// Unlike CreateGdiPen, this supports DashCustom by using pPen.DashPattern when it is
        /// non-null. Styles not listed keep the GDI+ default of solid.
        /// </summary>
        public static GdiPlus.Pen Convert(VisualPen pPen)
            {
            Validator.Check(pPen, "pPen");

            GdiPlus.Pen pen = new GdiPlus.Pen(Convert(pPen.Color), pPen.Width);

            switch (pPen.Style)
                {
                case VisualPen.LineStyles.Solid:
                    pen.DashStyle = Drawing2D.DashStyle.Solid;
                    break;
                case VisualPen.LineStyles.Dash:
                    pen.DashStyle = Drawing2D.DashStyle.Dash;
                    break;
                case VisualPen.LineStyles.DashDot:
                    pen.DashStyle = Drawing2D.DashStyle.DashDot;
                    break;
                case VisualPen.LineStyles.DashDotDot:
                    pen.DashStyle = Drawing2D.DashStyle.DashDotDot;
                    break;
                case VisualPen.LineStyles.Dot:
                    pen.DashStyle = Drawing2D.DashStyle.Dot;
                    break;
                case VisualPen.LineStyles.DashCustom:
                    pen.DashStyle = Drawing2D.DashStyle.Custom;
                    if (pPen.DashPattern != null)
                        {
                        pen.DashPattern = pPen.DashPattern;
                        }
                    break;
                }

            return pen;
            }

        /// <summary>
        /// Hatched fill styles become a HatchBrush in the brush colour with the pattern chosen in
        /// each case. Transparent gives a fully transparent solid brush, and any other non-image
        /// style gives a solid brush.
        /// </summary>
        public static GdiPlus.Brush Convert(VisualBrush pBrush)
            {
            Validator.Check(pBrush, "pBrush");

            switch (pBrush.Style)
                {
                case VisualBrush.FillStyles.DiagCross:
                    return new Drawing2D.HatchBrush(Drawing2D.HatchStyle.Vertical, Convert(pBrush.Color));
                case VisualBrush.FillStyles.Cross:
                    return new Drawing2D.HatchBrush(Drawing2D.HatchStyle.Horizontal, Convert(pBrush.Color));
                case VisualBrush.FillStyles.DiagLeft:
                    return new Drawing2D.HatchBrush(Drawing2D.HatchStyle.ForwardDiagonal, Convert(pBrush.Color));
                case VisualBrush.FillStyles.DiagRight:
                    return new Drawing2D.HatchBrush(Drawing2D.HatchStyle.BackwardDiagonal, Convert(pBrush.Color));
                case VisualBrush.FillStyles.Wave:
                    return new Drawing2D.HatchBrush(Drawing2D.HatchStyle.Wave, Convert(pBrush.Color));
                case VisualBrush.FillStyles.Grid:
                    return new Drawing2D.HatchBrush(Drawing2D.HatchStyle.Shingle, Convert(pBrush.Color));
                case VisualBrush.FillStyles.Image:
                    throw new Exception("Use method Convert(VisualBrush, out Image) instead!");
                case VisualBrush.FillStyles.Transparent:
                    return new GdiPlus.SolidBrush(GdiPlus.Color.Transparent);
                default:
                    return new GdiPlus.SolidBrush(Convert(pBrush.Color));
                }
            }

        /// <summary>
        /// A GdiImageBrush has its Image used directly, with no scaling. For other brushes the
        /// brush's Image is used if it is set; otherwise the texture file is loaded, and if the
        /// file is missing, TextureFilename is looked up as a resource name instead. A TextureScale
        /// not approximately 1 becomes a uniform scale transform, so 0.5 halves the tile size. The
        /// image used is also returned through pImage.
        /// </summary>
        public static GdiPlus.Brush Convert(VisualBrush pBrush, out GdiPlus.Image pImage)
            {
            Validator.Check(pBrush, "pBrush");
            if (pBrush.Style != VisualBrush.FillStyles.Image)
                {
                throw new Exception("Use method Convert(VisualBrush) instead!");
                }

            GdiPlus.Image image;
            GdiImageBrush b = pBrush as GdiImageBrush;
            if (b == null)
                {
                if (pBrush.Image != null)
                    {
                    image = pBrush.Image;
                    }
                else
                    {
                    try
                        {
                        using (FileStream stream = new FileStream(pBrush.TextureFilename, FileMode.Open, FileAccess.Read))
                            {
                            //System.Drawing.Images cannot be recycled after stream is closed
                            image = new GdiPlus.Bitmap(GdiPlus.Image.FromStream(stream));
                            }
                        }
                    catch (FileNotFoundException)
                        {				// Try if texture file is project resource image
                        // If no resource has this name, image is null here and the TextureBrush
                        // constructor below fails.
                        image = (GdiPlus.Bitmap)Resources.ResourceManager.GetObject(pBrush.TextureFilename, CultureInfo.InvariantCulture);
                        }
                    }

                GdiPlus.TextureBrush brush = new GdiPlus.TextureBrush(image);
                if (!ApproximateComparer.Default.Equals(pBrush.TextureScale, 1))
                    {
                    brush.Transform = new Drawing2D.Matrix((float)pBrush.TextureScale, 0, 0, (float)pBrush.TextureScale, 0, 0);
                    }

                pImage = image;
                return brush;
                }
            else
                {
                image = b.Image;
                GdiPlus.TextureBrush brush = new GdiPlus.TextureBrush(image);
                pImage = image;
                return brush;
                }
            }

        /// <summary>
        /// Uses the VisualFont size as is, in the GDI+ default unit of points.
        /// </summary>
        public static GdiPlus.Font Convert(VisualFont pFont)
            {
            Validator.Check(pFont, "pFont");

            return new GdiPlus.Font(pFont.FamilyName, (float)pFont.Size);
            }

        /// <summary>
        /// Multiplies the size before creating the font. Example: size 10 with multiplier 1.5 gives
        /// a 15-point font.
        /// </summary>
        public static GdiPlus.Font GetVisualTextFont(VisualFont pFont, double pSizeMultiplier)
            {
            Validator.Check(pFont, "pFont");

            return new GdiPlus.Font(pFont.FamilyName, (float)(pFont.Size * pSizeMultiplier));
            }

        /// <summary>
        /// Each edge value is truncated to int, so a left edge of 2.9 becomes 2.
        /// </summary>
        public static GdiPlus.Rectangle Convert(Rectangle pRect)
            {
            return new GdiPlus.Rectangle((int)pRect.Left, (int)pRect.Top, (int)pRect.Width, (int)pRect.Height);
            }

        /// <summary>
        /// Copies the affine part in GDI+ row-vector layout: m11, m12, m21 and m22 form the linear
        /// part and m31, m32 the translation. The third column is not used.
        /// </summary>
        public static Drawing2D.Matrix Convert(Matrix3x3 m)
            {
            return new Drawing2D.Matrix((float)m.m11, (float)m.m12, (float)m.m21, (float)m.m22, (float)m.m31, (float)m.m32);
            }

        /// <summary>
        /// Truncates toward zero, so (-1.7, 2.9) becomes (-1, 2). Convert2PointF keeps the
        /// fractions.
        /// </summary>
        public static GdiPlus.Point Convert(Vect2 pVec)
            {
            return new GdiPlus.Point((int)pVec.x, (int)pVec.y);
            }

        public static GdiPlus.PointF Convert2PointF(Vect2 pVec)
            {
            return new GdiPlus.PointF((float)pVec.x, (float)pVec.y);
            }
        }
    }
