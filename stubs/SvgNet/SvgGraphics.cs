// Replacement for SvgNet's SvgGdi.SvgGraphics: records GDI+-style drawing calls as SVG elements
// (line, polyline, path, ellipse, polygon, text, image) under the current transform, with the background,
// view box, size and stroke-width unit that the drawing export sets, and writes the SVG document.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Linq;
using SvgNet.SvgTypes;

namespace SvgNet.SvgGdi
{
    public class SvgGraphics : IGraphics
    {
        private static readonly XNamespace Svg = "http://www.w3.org/2000/svg";
        private static readonly XNamespace XLink = "http://www.w3.org/1999/xlink";

        private readonly XElement _content = new XElement(Svg + "g");
        private Matrix _transform = new Matrix();
        private Color _background = Color.White;
        private float[] _viewBox;
        private int _patterns;

        public bool RenderBackgroundRect { get; set; }

        /// <summary>When set, bitmaps are left out of the SVG.</summary>
        public bool IgnorePictures { get; set; }

        /// <summary>The SVG stroke width of a pen of width 1 (and of a 0-width hairline pen).</summary>
        public float StrokeWidthUnit { get; set; } = 1;

        public SvgLength? SvgWidth { get; set; }
        public SvgLength? SvgHeight { get; set; }

        public Matrix Transform
        {
            get { return _transform.Clone(); }
            set { _transform = value == null ? new Matrix() : value.Clone(); }
        }

        public void SetBackgroundColor(Color color)
        {
            _background = color;
        }

        public void SetViewBox(double x, double y, double width, double height)
        {
            _viewBox = new[] { (float)x, (float)y, (float)width, (float)height };
        }

        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
        {
            Add(Stroked(new XElement(Svg + "line", new XAttribute("x1", N(x1)), new XAttribute("y1", N(y1)),
                                     new XAttribute("x2", N(x2)), new XAttribute("y2", N(y2))), pen));
        }

        public void DrawLines(Pen pen, PointF[] points)
        {
            Add(Stroked(new XElement(Svg + "polyline", new XAttribute("points", Points(points))), pen));
        }

        public void DrawArc(Pen pen, RectangleF rect, float startAngle, float sweepAngle)
        {
            Add(Stroked(new XElement(Svg + "path", new XAttribute("d", ArcData(rect, startAngle, sweepAngle))), pen));
        }

        public void DrawArc(Pen pen, int x, int y, int width, int height, int startAngle, int sweepAngle)
        {
            DrawArc(pen, new RectangleF(x, y, width, height), startAngle, sweepAngle);
        }

        public void DrawPath(Pen pen, GraphicsPath path)
        {
            Add(Stroked(new XElement(Svg + "path", new XAttribute("d", PathData(path))), pen));
        }

        public void FillPath(Brush brush, GraphicsPath path)
        {
            var e = new XElement(Svg + "path", new XAttribute("d", PathData(path)),
                                 new XAttribute("fill-rule", path.FillMode == FillMode.Winding ? "nonzero" : "evenodd"));
            Add(Filled(e, brush));
        }

        public void FillEllipse(Brush brush, RectangleF rect)
        {
            var e = new XElement(Svg + "ellipse",
                new XAttribute("cx", N(rect.X + rect.Width / 2)), new XAttribute("cy", N(rect.Y + rect.Height / 2)),
                new XAttribute("rx", N(rect.Width / 2)), new XAttribute("ry", N(rect.Height / 2)));
            Add(Filled(e, brush));
        }

        public void FillPolygon(Brush brush, PointF[] points)
        {
            var e = new XElement(Svg + "polygon", new XAttribute("points", Points(points)), new XAttribute("fill-rule", "evenodd"));
            Add(Filled(e, brush));
        }

        /// <summary>Text whose layout box starts at <paramref name="point"/>, as GDI+ places it.</summary>
        public void DrawString(string s, Font font, Brush brush, PointF point)
        {
            float em = FontPixels(font);
            var family = font.FontFamily;
            float ascent = em * family.GetCellAscent(font.Style) / family.GetEmHeight(font.Style);
            var e = new XElement(Svg + "text", new XAttribute("x", N(point.X)), new XAttribute("y", N(point.Y + ascent)),
                new XAttribute("font-family", family.Name), new XAttribute("font-size", N(em)),
                new XAttribute(XNamespace.Xml + "space", "preserve"), s);
            if (font.Bold) e.Add(new XAttribute("font-weight", "bold"));
            if (font.Italic) e.Add(new XAttribute("font-style", "italic"));
            if (font.Underline) e.Add(new XAttribute("text-decoration", "underline"));
            Add(Filled(e, brush));
        }

        public SizeF MeasureString(string text, Font font)
        {
            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
                return g.MeasureString(text, font);
        }

        /// <summary>The image with its upper-left, upper-right and lower-left corners at the three points.</summary>
        public void DrawImage(Image image, Point[] destPoints)
        {
            if (IgnorePictures)
                return;
            var m = new Matrix(new RectangleF(0, 0, image.Width, image.Height),
                               new[] { (PointF)destPoints[0], destPoints[1], destPoints[2] });
            AddImage(image, DataUri(image), m);
        }

        /// <summary>The texture brush's image saved as a PNG file at <paramref name="imagePath"/> (relative
        /// paths from the application folder) and referenced there, placed by the brush transform.</summary>
        public void DrawBitmap(TextureBrush brush, string imagePath)
        {
            if (IgnorePictures)
                return;
            string file = Path.IsPathRooted(imagePath) ? imagePath : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, imagePath);
            string dir = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            brush.Image.Save(file, ImageFormat.Png);
            AddImage(brush.Image, imagePath.Replace('\\', '/'), brush.Transform);
        }

        public string WriteSVGString()
        {
            var root = new XElement(Svg + "svg", new XAttribute(XNamespace.Xmlns + "xlink", XLink), new XAttribute("version", "1.1"));
            if (SvgWidth.HasValue) root.Add(new XAttribute("width", SvgWidth.Value.ToString()));
            if (SvgHeight.HasValue) root.Add(new XAttribute("height", SvgHeight.Value.ToString()));
            if (_viewBox != null)
                root.Add(new XAttribute("viewBox", string.Join(" ", N(_viewBox[0]), N(_viewBox[1]), N(_viewBox[2]), N(_viewBox[3]))));
            if (RenderBackgroundRect)
            {
                var rect = _viewBox == null
                    ? new XElement(Svg + "rect", new XAttribute("width", "100%"), new XAttribute("height", "100%"))
                    : new XElement(Svg + "rect", new XAttribute("x", N(_viewBox[0])), new XAttribute("y", N(_viewBox[1])),
                                   new XAttribute("width", N(_viewBox[2])), new XAttribute("height", N(_viewBox[3])));
                root.Add(Paint(rect, "fill", _background));
            }
            root.Add(_content.Elements());
            var doc = new XDocument(new XDeclaration("1.0", "utf-8", null), root);
            using (var w = new Utf8Writer())
            {
                doc.Save(w);
                return w.ToString();
            }
        }

        private sealed class Utf8Writer : StringWriter
        {
            public Utf8Writer() : base(CultureInfo.InvariantCulture) { }
            public override Encoding Encoding => Encoding.UTF8;
        }

        private void Add(XElement e)
        {
            if (!_transform.IsIdentity)
                e.Add(new XAttribute("transform", MatrixText(_transform)));
            _content.Add(e);
        }

        private void AddImage(Image image, string href, Matrix placement)
        {
            var m = placement.Clone();
            m.Multiply(_transform, MatrixOrder.Append);
            var e = new XElement(Svg + "image", new XAttribute("x", "0"), new XAttribute("y", "0"),
                new XAttribute("width", N(image.Width)), new XAttribute("height", N(image.Height)),
                new XAttribute(XLink + "href", href), new XAttribute("preserveAspectRatio", "none"));
            if (!m.IsIdentity)
                e.Add(new XAttribute("transform", MatrixText(m)));
            _content.Add(e);
        }

        private XElement Stroked(XElement e, Pen pen)
        {
            if (e == null)
                return null;
            e.Add(new XAttribute("fill", "none"));
            Paint(e, "stroke", pen.Color);
            float width = pen.Width > 0 ? pen.Width * StrokeWidthUnit : StrokeWidthUnit;
            e.Add(new XAttribute("stroke-width", N(width)));
            if (pen.DashStyle != DashStyle.Solid)
            {
                var dashes = new StringBuilder();
                foreach (float d in pen.DashPattern)
                    dashes.Append(dashes.Length == 0 ? "" : " ").Append(N(d * (pen.Width > 0 ? pen.Width : 1) * StrokeWidthUnit));
                e.Add(new XAttribute("stroke-dasharray", dashes.ToString()));
            }
            if (pen.StartCap == LineCap.Round) e.Add(new XAttribute("stroke-linecap", "round"));
            else if (pen.StartCap == LineCap.Square) e.Add(new XAttribute("stroke-linecap", "square"));
            if (pen.LineJoin == LineJoin.Round) e.Add(new XAttribute("stroke-linejoin", "round"));
            else if (pen.LineJoin == LineJoin.Bevel) e.Add(new XAttribute("stroke-linejoin", "bevel"));
            return e;
        }

        private XElement Filled(XElement e, Brush brush)
        {
            switch (brush)
            {
                case SolidBrush solid:
                    return Paint(e, "fill", solid.Color);
                case HatchBrush hatch:
                    return Paint(e, "fill", hatch.ForegroundColor);
                // A gradient brush fills with one color here: the first of its linear colors, or
                // the path gradient's center color in the next case. SvgNet writes an SVG gradient
                // for these brushes.
                case LinearGradientBrush linear:
                    return Paint(e, "fill", linear.LinearColors[0]);
                case PathGradientBrush radial:
                    return Paint(e, "fill", radial.CenterColor);
                case TextureBrush texture when !IgnorePictures:
                    string id = "pattern" + (++_patterns);
                    var pattern = new XElement(Svg + "pattern", new XAttribute("id", id),
                        new XAttribute("patternUnits", "userSpaceOnUse"),
                        new XAttribute("width", N(texture.Image.Width)), new XAttribute("height", N(texture.Image.Height)),
                        new XElement(Svg + "image", new XAttribute("width", N(texture.Image.Width)),
                            new XAttribute("height", N(texture.Image.Height)), new XAttribute(XLink + "href", DataUri(texture.Image))));
                    if (!texture.Transform.IsIdentity)
                        pattern.Add(new XAttribute("patternTransform", MatrixText(texture.Transform)));
                    _content.Add(new XElement(Svg + "defs", pattern));
                    e.Add(new XAttribute("fill", "url(#" + id + ")"));
                    return e;
                default:
                    e.Add(new XAttribute("fill", "none"));
                    return e;
            }
        }

        private static XElement Paint(XElement e, string what, Color c)
        {
            e.Add(new XAttribute(what, string.Format("#{0:x2}{1:x2}{2:x2}", c.R, c.G, c.B)));
            if (c.A < 255)
                e.Add(new XAttribute(what + "-opacity", N(c.A / 255f)));
            return e;
        }

        private static float FontPixels(Font font)
        {
            switch (font.Unit)
            {
                case GraphicsUnit.Pixel:
                case GraphicsUnit.World:
                case GraphicsUnit.Display:
                    return font.Size;
                default:
                    return font.SizeInPoints * 96f / 72f;
            }
        }

        /// <summary>SVG arc path of the ellipse in <paramref name="r"/> from <paramref name="start"/> over
        /// <paramref name="sweep"/> degrees, clockwise on the y-down canvas for a positive sweep.</summary>
        private static string ArcData(RectangleF r, float start, float sweep)
        {
            double rx = r.Width / 2.0, ry = r.Height / 2.0, cx = r.X + rx, cy = r.Y + ry;
            if (Math.Abs(sweep) >= 360)
            {
                return "M" + N(cx + rx) + "," + N(cy) + " A" + N(rx) + "," + N(ry) + " 0 1 1 " + N(cx - rx) + "," + N(cy)
                       + " A" + N(rx) + "," + N(ry) + " 0 1 1 " + N(cx + rx) + "," + N(cy);
            }
            PointF p0 = EllipsePoint(cx, cy, rx, ry, start), p1 = EllipsePoint(cx, cy, rx, ry, start + sweep);
            return "M" + N(p0.X) + "," + N(p0.Y) + " A" + N(rx) + "," + N(ry) + " 0 "
                   + (Math.Abs(sweep) > 180 ? "1 " : "0 ") + (sweep > 0 ? "1 " : "0 ") + N(p1.X) + "," + N(p1.Y);
        }

        /// <summary>The point of the ellipse seen at <paramref name="degrees"/> from its centre.</summary>
        private static PointF EllipsePoint(double cx, double cy, double rx, double ry, double degrees)
        {
            double a = degrees * Math.PI / 180, cos = Math.Cos(a), sin = Math.Sin(a);
            double d = Math.Sqrt(ry * ry * cos * cos + rx * rx * sin * sin);
            double r = d == 0 ? 0 : rx * ry / d;
            return new PointF((float)(cx + r * cos), (float)(cy + r * sin));
        }

        private static string PathData(GraphicsPath path)
        {
            var sb = new StringBuilder();
            if (path.PointCount == 0)
                return "";
            PointF[] pts = path.PathPoints;
            byte[] types = path.PathTypes;
            for (int i = 0, start = 0; i < pts.Length; i++)
            {
                int kind = types[i] & 0x07;
                if (kind == 0)
                {
                    start = i;
                    sb.Append(" M").Append(N(pts[i].X)).Append(',').Append(N(pts[i].Y));
                }
                else if (kind == 3 && i + 2 < pts.Length)
                {
                    sb.Append(" C");
                    for (int k = 0; k < 3; k++)
                        sb.Append(k == 0 ? "" : " ").Append(N(pts[i + k].X)).Append(',').Append(N(pts[i + k].Y));
                    i += 2;
                }
                // Written once: a point libgdiplus repeats where two lines join, and the start that a
                // closed figure's last line comes back to ("Z" draws that line).
                else if (pts[i] != pts[i - 1] && ((types[i] & 0x80) == 0 || pts[i] != pts[start]))
                    sb.Append(" L").Append(N(pts[i].X)).Append(',').Append(N(pts[i].Y));
                if ((types[i] & 0x80) != 0)
                    sb.Append(" Z");
            }
            return sb.ToString().Trim();
        }

        private static string Points(PointF[] points)
        {
            var sb = new StringBuilder();
            foreach (var p in points)
                sb.Append(sb.Length == 0 ? "" : " ").Append(N(p.X)).Append(',').Append(N(p.Y));
            return sb.ToString();
        }

        private static string MatrixText(Matrix m)
        {
            float[] e = m.Elements;
            return "matrix(" + string.Join(" ", N(e[0]), N(e[1]), N(e[2]), N(e[3]), N(e[4]), N(e[5])) + ")";
        }

        private static string DataUri(Image image)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return "data:image/png;base64," + Convert.ToBase64String(ms.ToArray());
            }
        }

        private static string N(double v)
        {
            return Math.Round(v, 4).ToString("0.####", CultureInfo.InvariantCulture);
        }
    }
}
