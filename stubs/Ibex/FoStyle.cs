// Part of the replacement for the XSL-FO to PDF library: FO property values (lengths, colours, borders,
// fonts) and the inherited text style of a formatting object.
using System;
using System.Globalization;
using System.Xml;
using PdfSharp.Drawing;

namespace xslfo
{
    /// <summary>The inherited properties of a formatting object.</summary>
    internal sealed class FoStyle
    {
        public string FontFamily = "Arial";
        public double FontSize = 12;
        public bool Bold;
        public bool Italic;
        public bool Underline;
        public XColor Color = XColors.Black;
        public string TextAlign = "start";
        public double LineHeightFactor = 1.2;
        public double LineHeight = -1;

        private XFont _font;

        public XFont Font
        {
            get
            {
                if (_font == null)
                {
                    var style = Bold ? (Italic ? XFontStyleEx.BoldItalic : XFontStyleEx.Bold)
                                     : (Italic ? XFontStyleEx.Italic : XFontStyleEx.Regular);
                    _font = new XFont(FontFamily, FontSize, style);
                }
                return _font;
            }
        }

        public double LineHeightValue => LineHeight > 0 ? LineHeight : FontSize * LineHeightFactor;

        /// <summary>The style of <paramref name="el"/>: this style with the inherited properties it sets.</summary>
        public FoStyle Derive(XmlElement el)
        {
            var s = (FoStyle)MemberwiseClone();
            s._font = null;
            string v;
            if ((v = Attr(el, "font-size")) != null)
                s.FontSize = Units.Length(v, FontSize, FontSize);
            // Only the first family of the list is kept; XSL-FO would try the later families when
            // it is unavailable.
            if ((v = Attr(el, "font-family")) != null)
                s.FontFamily = v.Split(',')[0].Trim().Trim('\'', '"');
            // Weight becomes bold or not: "bolder" and weights of 600 or more always give bold,
            // although XSL-FO makes "bolder" and "lighter" relative to the parent.
            if ((v = Attr(el, "font-weight")) != null)
                s.Bold = v == "bold" || v == "bolder" || (int.TryParse(v, out int w) && w >= 600);
            if ((v = Attr(el, "font-style")) != null)
                s.Italic = v == "italic" || v == "oblique";
            if ((v = Attr(el, "text-decoration")) != null)
                s.Underline = v.Contains("underline");
            if ((v = Attr(el, "color")) != null)
                s.Color = Units.Color(v, Color);
            if ((v = Attr(el, "text-align")) != null)
                s.TextAlign = v;
            // The value "normal" changes nothing, so an inherited explicit line-height stays,
            // where XSL-FO resets to normal spacing.
            if ((v = Attr(el, "line-height")) != null)
            {
                if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double f))
                {
                    s.LineHeightFactor = f;
                    s.LineHeight = -1;
                }
                else if (v != "normal")
                    s.LineHeight = Units.Length(v, s.FontSize, s.FontSize);
            }
            return s;
        }

        public static string Attr(XmlElement el, string name)
        {
            var a = el.GetAttributeNode(name);
            return a == null ? null : a.Value.Trim();
        }
    }

    /// <summary>Border and padding of one side of an area.</summary>
    internal struct FoSide
    {
        public double Width;
        public XColor Color;
        public double Padding;
    }

    /// <summary>The non-inherited box properties of a block, table cell or container.</summary>
    internal sealed class FoBoxProps
    {
        // top, right, bottom, left
        public readonly FoSide[] Sides = new FoSide[4];
        public double MarginTop, MarginBottom, MarginLeft, MarginRight;
        public XColor? Background;
        public bool BreakBefore, BreakAfter;

        public bool HasDecoration => Background.HasValue || Sides[0].Width > 0 || Sides[1].Width > 0
                                     || Sides[2].Width > 0 || Sides[3].Width > 0;

        public double InsetTop => Sides[0].Width + Sides[0].Padding;
        public double InsetRight => Sides[1].Width + Sides[1].Padding;
        public double InsetBottom => Sides[2].Width + Sides[2].Padding;
        public double InsetLeft => Sides[3].Width + Sides[3].Padding;

        private static readonly string[] SideNames = { "top", "right", "bottom", "left" };
        private static readonly string[] RelNames = { "before", "end", "after", "start" };

        public static FoBoxProps Read(XmlElement el, FoStyle st, double refWidth)
        {
            var p = new FoBoxProps();
            double fs = st.FontSize;
            string v;
            if ((v = FoStyle.Attr(el, "background-color")) != null && v != "transparent")
                p.Background = Units.Color(v, XColors.White);
            // Only "page" breaks; XSL-FO's "odd-page", "even-page" and "column" give no break
            // here.
            p.BreakBefore = FoStyle.Attr(el, "break-before") == "page";
            p.BreakAfter = FoStyle.Attr(el, "break-after") == "page";

            double[] pad = Units.Four(FoStyle.Attr(el, "padding"), fs, refWidth);
            double bw = 0;
            string bs = "solid";
            XColor bc = XColors.Black;
            ReadBorder(FoStyle.Attr(el, "border"), fs, ref bw, ref bs, ref bc);
            if ((v = FoStyle.Attr(el, "border-width")) != null) bw = Units.Length(v.Split(' ')[0], fs, refWidth);
            if ((v = FoStyle.Attr(el, "border-style")) != null) bs = v.Split(' ')[0];
            if ((v = FoStyle.Attr(el, "border-color")) != null) bc = Units.Color(v.Split(' ')[0], bc);
            for (int i = 0; i < 4; i++)
            {
                double w = bw; string s = bs; XColor c = bc;
                foreach (var name in new[] { SideNames[i], RelNames[i] })
                {
                    ReadBorder(FoStyle.Attr(el, "border-" + name), fs, ref w, ref s, ref c);
                    if ((v = FoStyle.Attr(el, "border-" + name + "-width")) != null) w = Units.Length(v, fs, refWidth);
                    if ((v = FoStyle.Attr(el, "border-" + name + "-style")) != null) s = v;
                    if ((v = FoStyle.Attr(el, "border-" + name + "-color")) != null) c = Units.Color(v, c);
                    if ((v = FoStyle.Attr(el, "padding-" + name)) != null) pad[i] = Units.Length(v, fs, refWidth);
                }
                p.Sides[i] = new FoSide { Width = s == "none" || s == "hidden" ? 0 : w, Color = c, Padding = pad[i] };
            }

            double[] m = Units.Four(FoStyle.Attr(el, "margin"), fs, refWidth);
            // Each space is one fixed length from the plain value, .optimum or .minimum; XSL-FO's
            // minimum-to-maximum range and conditionality are not applied.
            p.MarginTop = Units.Length(FoStyle.Attr(el, "margin-top") ?? Space(el, "space-before"), fs, refWidth, m[0]);
            p.MarginRight = Units.Length(FoStyle.Attr(el, "margin-right") ?? FoStyle.Attr(el, "end-indent"), fs, refWidth, m[1]);
            p.MarginBottom = Units.Length(FoStyle.Attr(el, "margin-bottom") ?? Space(el, "space-after"), fs, refWidth, m[2]);
            p.MarginLeft = Units.Length(FoStyle.Attr(el, "margin-left") ?? FoStyle.Attr(el, "start-indent"), fs, refWidth, m[3]);
            return p;
        }

        private static string Space(XmlElement el, string name)
        {
            return FoStyle.Attr(el, name) ?? FoStyle.Attr(el, name + ".optimum") ?? FoStyle.Attr(el, name + ".minimum");
        }

        private static void ReadBorder(string v, double fs, ref double width, ref string style, ref XColor color)
        {
            if (v == null)
                return;
            foreach (var part in v.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (char.IsDigit(part[0]) || part[0] == '.')
                    width = Units.Length(part, fs, 0);
                else if (part == "thin") width = 0.5;
                else if (part == "medium") width = 1;
                else if (part == "thick") width = 2;
                else if (part == "none" || part == "hidden" || part == "solid" || part == "dashed" || part == "dotted"
                         || part == "double" || part == "groove" || part == "ridge" || part == "inset" || part == "outset")
                {
                    style = part;
                    if (width == 0 && part != "none" && part != "hidden") width = 1;
                }
                else
                    color = Units.Color(part, color);
            }
        }

        /// <summary>Draws the background and the borders around the border box at (x, y).</summary>
        public void Decorate(XGraphics g, double x, double y, double w, double h)
        {
            if (Background.HasValue)
                g.DrawRectangle(new XSolidBrush(Background.Value), x, y, w, h);
            double[] xs = { x, x + w, x + w, x, x };
            double[] ys = { y, y, y + h, y + h, y };
            for (int i = 0; i < 4; i++)
            {
                if (Sides[i].Width <= 0)
                    continue;
                // Every visible style, dashed, dotted, double and groove included, is drawn as a
                // plain solid line.
                var pen = new XPen(Sides[i].Color, Sides[i].Width);
                g.DrawLine(pen, xs[i], ys[i], xs[i + 1], ys[i + 1]);
            }
        }
    }

    /// <summary>FO lengths and colours.</summary>
    internal static class Units
    {
        /// <summary>A length in points; <paramref name="em"/> is the font size, <paramref name="percentOf"/> the
        /// reference length for percentages. Unknown or empty values give <paramref name="fallback"/>.</summary>
        public static double Length(string v, double em, double percentOf, double fallback = 0)
        {
            if (string.IsNullOrEmpty(v) || v == "auto")
                return fallback;
            v = v.Trim();
            int i = 0;
            while (i < v.Length && (char.IsDigit(v[i]) || v[i] == '.' || v[i] == '-' || v[i] == '+'))
                i++;
            if (!double.TryParse(v.Substring(0, i), NumberStyles.Float, CultureInfo.InvariantCulture, out double n))
                return fallback;
            switch (v.Substring(i).Trim())
            {
                case "mm": return n * 72 / 25.4;
                case "cm": return n * 72 / 2.54;
                case "in": return n * 72;
                case "pc": return n * 12;
                case "px": return n * 0.75;
                case "em": return n * em;
                case "%": return n * percentOf / 100;
                default: return n;
            }
        }

        /// <summary>A shorthand of one to four lengths as top, right, bottom, left.</summary>
        public static double[] Four(string v, double em, double percentOf)
        {
            var r = new double[4];
            if (v == null)
                return r;
            var p = v.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0)
                return r;
            r[0] = Length(p[0], em, percentOf);
            r[1] = p.Length > 1 ? Length(p[1], em, percentOf) : r[0];
            r[2] = p.Length > 2 ? Length(p[2], em, percentOf) : r[0];
            r[3] = p.Length > 3 ? Length(p[3], em, percentOf) : r[1];
            return r;
        }

        public static XColor Color(string v, XColor fallback)
        {
            v = v.Trim();
            try
            {
                if (v.StartsWith("#"))
                {
                    string h = v.Substring(1);
                    if (h.Length == 3)
                        h = new string(new[] { h[0], h[0], h[1], h[1], h[2], h[2] });
                    int rgb = int.Parse(h, NumberStyles.HexNumber);
                    return XColor.FromArgb((rgb >> 16) & 255, (rgb >> 8) & 255, rgb & 255);
                }
                // rgb() with percentages fails to parse and gives the fallback, as do XSL-FO's
                // rgb-icc() and system-color(), which nothing here reads.
                if (v.StartsWith("rgb(") && v.EndsWith(")"))
                {
                    var c = v.Substring(4, v.Length - 5).Split(',');
                    return XColor.FromArgb(int.Parse(c[0].Trim()), int.Parse(c[1].Trim()), int.Parse(c[2].Trim()));
                }
                var named = System.Drawing.Color.FromName(v);
                if (named.IsKnownColor)
                    return XColor.FromArgb(named.R, named.G, named.B);
            }
            catch (FormatException)
            {
            }
            return fallback;
        }
    }
}
