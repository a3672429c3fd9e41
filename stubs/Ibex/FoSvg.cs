// Part of the replacement for the XSL-FO to PDF library: an SVG external graphic drawn with PDFsharp's
// XGraphics into a form (an XImage that the page draws like a picture): groups with their transforms and
// paint, lines, polylines, polygons, rectangles, circles, ellipses, paths (M, L, H, V, C, A, Z) and texts,
// which is what the program's drawing export writes. Pictures, patterns and gradients are not drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace xslfo
{
    internal static class FoSvg
    {
        private static readonly Regex Token = new Regex(@"[A-Za-z]|[-+]?(?:\d*\.\d+|\d+\.?)(?:[eE][-+]?\d+)?");

        public static bool IsSvg(string file)
        {
            return file.EndsWith(".svg", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The SVG file as a form of its size (width and height, else its view box, in px).</summary>
        public static XForm Load(string file, PdfDocument document)
        {
            var xml = new XmlDocument { XmlResolver = null };
            using (var reader = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                xml.Load(reader);
            XmlElement svg = xml.DocumentElement;
            double[] box = Numbers(svg.GetAttribute("viewBox"));
            double w = Units.Length(svg.GetAttribute("width").Replace("%", ""), 12, 0, -1);
            double h = Units.Length(svg.GetAttribute("height").Replace("%", ""), 12, 0, -1);
            if (box.Length < 4 || box[2] <= 0 || box[3] <= 0)
                box = new[] { 0, 0, w > 0 ? w / 0.75 : 300, h > 0 ? h / 0.75 : 150 };
            if (w <= 0 || svg.GetAttribute("width").EndsWith("%")) w = box[2] * 0.75;
            if (h <= 0 || svg.GetAttribute("height").EndsWith("%")) h = box[3] * 0.75;
            var form = new XForm(document, new XSize(w, h));
            using (XGraphics g = XGraphics.FromForm(form))
            {
                g.ScaleTransform(w / box[2], h / box[3]);
                g.TranslateTransform(-box[0], -box[1]);
                Draw(g, svg, new Dictionary<string, string> { { "fill", "black" }, { "stroke", "none" } });
            }
            return form;
        }

        private static void Draw(XGraphics g, XmlElement e, Dictionary<string, string> inherited)
        {
            var paint = new Dictionary<string, string>(inherited);
            foreach (XmlAttribute a in e.Attributes)
                paint[a.LocalName] = a.Value.Trim();
            foreach (string decl in e.GetAttribute("style").Split(';'))
            {
                int colon = decl.IndexOf(':');
                if (colon > 0)
                    paint[decl.Substring(0, colon).Trim()] = decl.Substring(colon + 1).Trim();
            }
            XGraphicsState state = g.Save();
            // Only matrix, translate and scale entries are applied here; rotate, skewX and skewY
            // entries match the pattern but are skipped, whereas SVG applies them.
            foreach (Match t in Regex.Matches(e.GetAttribute("transform"), @"(\w+)\s*\(([^)]*)\)"))
            {
                double[] v = Numbers(t.Groups[2].Value);
                if (t.Groups[1].Value == "matrix" && v.Length == 6)
                    g.MultiplyTransform(new XMatrix(v[0], v[1], v[2], v[3], v[4], v[5]));
                else if (t.Groups[1].Value == "translate" && v.Length > 0)
                    g.TranslateTransform(v[0], v.Length > 1 ? v[1] : 0);
                else if (t.Groups[1].Value == "scale" && v.Length > 0)
                    g.ScaleTransform(v[0], v.Length > 1 ? v[1] : v[0]);
            }
            var path = new XGraphicsPath { FillMode = Get(paint, "fill-rule") == "evenodd" ? XFillMode.Alternate : XFillMode.Winding };
            bool shape = true;
            switch (e.LocalName)
            {
                case "svg":
                case "g":
                    foreach (XmlElement child in e.ChildNodes.OfType())
                        Draw(g, child, paint);
                    shape = false;
                    break;
                case "line":
                    path.AddLine(Number(e, "x1"), Number(e, "y1"), Number(e, "x2"), Number(e, "y2"));
                    break;
                case "polyline":
                case "polygon":
                    double[] p = Numbers(e.GetAttribute("points"));
                    XPoint[] points = Enumerable.Range(0, p.Length / 2).Select(i => new XPoint(p[2 * i], p[2 * i + 1])).ToArray();
                    if (points.Length > 1)
                        path.AddLines(points);
                    if (e.LocalName == "polygon")
                        path.CloseFigure();
                    break;
                case "rect":
                    path.AddRectangle(Number(e, "x"), Number(e, "y"), Number(e, "width"), Number(e, "height"));
                    break;
                case "circle":
                case "ellipse":
                    double rx = Number(e, e.LocalName == "circle" ? "r" : "rx"), ry = Number(e, e.LocalName == "circle" ? "r" : "ry");
                    path.AddEllipse(Number(e, "cx") - rx, Number(e, "cy") - ry, 2 * rx, 2 * ry);
                    break;
                case "path":
                    AddPathData(path, e.GetAttribute("d"));
                    break;
                case "text":
                    DrawText(g, e, paint);
                    shape = false;
                    break;
                default:
                    shape = false;
                    break;
            }
            XPen pen = Pen(paint);
            XBrush brush = Brush(paint);
            if (shape && (pen != null || brush != null))
            {
                if (pen != null && brush != null) g.DrawPath(pen, brush, path);
                else if (pen != null) g.DrawPath(pen, path);
                else g.DrawPath(brush, path);
            }
            g.Restore(state);
        }

        /// <summary>The path data's figures, absolute and relative commands alike.</summary>
        private static void AddPathData(XGraphicsPath path, string data)
        {
            var tokens = Token.Matches(data).Cast<Match>().Select(m => m.Value).ToList();
            XPoint current = new XPoint(), start = new XPoint();
            char command = 'M';
            int i = 0;
            Func<double> next = () => double.Parse(tokens[i++], CultureInfo.InvariantCulture);
            while (i < tokens.Count)
            {
                if (char.IsLetter(tokens[i][0]))
                    command = tokens[i++][0];
                bool relative = char.IsLower(command);
                XPoint origin = relative ? current : new XPoint();
                Func<XPoint> point = () => { double x = next(); return new XPoint(origin.X + x, origin.Y + next()); };
                // Only M, L, H, V, C, A and Z are drawn; any other command (S, Q, T) reaches the
                // default case, which drops the rest of the path data, whereas SVG draws them.
                switch (char.ToUpperInvariant(command))
                {
                    case 'M':
                        path.StartFigure();
                        current = start = point();
                        command = relative ? 'l' : 'L';
                        break;
                    case 'L':
                        XPoint to = point();
                        path.AddLine(current, to);
                        current = to;
                        break;
                    case 'H':
                        XPoint h = new XPoint(origin.X + next(), current.Y);
                        path.AddLine(current, h);
                        current = h;
                        break;
                    case 'V':
                        XPoint v = new XPoint(current.X, origin.Y + next());
                        path.AddLine(current, v);
                        current = v;
                        break;
                    case 'C':
                        XPoint c1 = point(), c2 = point(), end = point();
                        path.AddBezier(current, c1, c2, end);
                        current = end;
                        break;
                    case 'A':
                        var size = new XSize(Math.Abs(next()), Math.Abs(next()));
                        double rotation = next();
                        bool large = next() != 0, sweep = next() != 0;
                        XPoint arcEnd = point();
                        path.AddArc(current, arcEnd, size, rotation, large, sweep ? XSweepDirection.Clockwise : XSweepDirection.Counterclockwise);
                        current = arcEnd;
                        break;
                    case 'Z':
                        path.CloseFigure();
                        current = start;
                        break;
                    default:
                        return;
                }
            }
        }

        /// <summary>The text with its baseline at x, y, placed by its text-anchor.</summary>
        private static void DrawText(XGraphics g, XmlElement e, Dictionary<string, string> paint)
        {
            string text = e.InnerText;
            XBrush brush = Brush(paint);
            double size = Units.Length(Get(paint, "font-size"), 12, 12, 12);
            if (brush == null || size <= 0 || text.Trim().Length == 0)
                return;
            string weight = Get(paint, "font-weight");
            bool bold = weight == "bold" || weight == "bolder";
            bool italic = Get(paint, "font-style") == "italic";
            var style = bold ? (italic ? XFontStyleEx.BoldItalic : XFontStyleEx.Bold) : (italic ? XFontStyleEx.Italic : XFontStyleEx.Regular);
            string family = Get(paint, "font-family").Split(',')[0].Trim().Trim('\'', '"');
            var font = new XFont(family.Length > 0 ? family : "Arial", size, style);
            string anchor = Get(paint, "text-anchor");
            XStringFormat format = anchor == "middle" ? XStringFormats.BaseLineCenter
                                 : anchor == "end" ? XStringFormats.BaseLineRight : XStringFormats.BaseLineLeft;
            g.DrawString(text, font, brush, Number(e, "x"), Number(e, "y"), format);
        }

        private static XPen Pen(Dictionary<string, string> paint)
        {
            XColor? color = Paint(paint, "stroke");
            if (color == null)
                return null;
            double width = Units.Length(Get(paint, "stroke-width"), 12, 1, 1);
            var pen = new XPen(color.Value, width);
            double[] dashes = Numbers(Get(paint, "stroke-dasharray"));
            if (dashes.Length > 0 && width > 0 && dashes.Any(d => d > 0))
                pen.DashPattern = dashes.Select(d => d / width).ToArray();
            if (Get(paint, "stroke-linecap") == "round") pen.LineCap = XLineCap.Round;
            if (Get(paint, "stroke-linejoin") == "round") pen.LineJoin = XLineJoin.Round;
            return pen;
        }

        private static XBrush Brush(Dictionary<string, string> paint)
        {
            XColor? color = Paint(paint, "fill");
            return color == null ? null : new XSolidBrush(color.Value);
        }

        /// <summary>The colour of "fill" or "stroke" with its opacity; null for "none", for paint servers and when fully transparent.</summary>
        private static XColor? Paint(Dictionary<string, string> paint, string name)
        {
            string v = Get(paint, name);
            if (v.Length == 0 || v == "none" || v.StartsWith("url("))
                return null;
            XColor color = Units.Color(v, XColors.Black);
            double opacity = Units.Length(Get(paint, name + "-opacity"), 1, 1, 1) * Units.Length(Get(paint, "opacity"), 1, 1, 1);
            if (opacity <= 0)
                return null;
            return opacity < 1 ? XColor.FromArgb((int)Math.Round(opacity * 255), color) : color;
        }

        private static string Get(Dictionary<string, string> paint, string name)
        {
            return paint.TryGetValue(name, out string v) ? v : "";
        }

        private static double Number(XmlElement e, string name)
        {
            return Numbers(e.GetAttribute(name)).FirstOrDefault();
        }

        private static double[] Numbers(string text)
        {
            return Token.Matches(text ?? "").Cast<Match>().Where(m => !char.IsLetter(m.Value[0]))
                .Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();
        }
    }
}
