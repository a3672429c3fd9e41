// Replacement for SVGLib's element classes (SvgElement, SvgGroup, SvgPolygon, SvgPath, SvgText, SvgLine,
// SvgCircle), compiled into 044_PrintControl with the rest of stubs/SVGLib: a tree of the elements read from
// an SVG file, with their attributes (presentation attributes, or the same property in "style"); polylines
// are read as polygons, ellipses as circles.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using Welnevan.Math.LinearAlgebra;

namespace SVGLib
{
    public class SvgElement
    {
        private readonly Dictionary<string, string> _attributes = new Dictionary<string, string>();
        private SvgElement _parent, _child, _next;

        public string ElementName { get; private set; }

        /// <summary>The text content of the element.</summary>
        public string Value { get; set; } = "";

        public string Id => GetAttributeStringValue("id");

        internal static SvgElement Create(XmlElement xml)
        {
            SvgElement e;
            switch (xml.LocalName)
            {
                case "g": e = new SvgGroup(); break;
                case "polygon":
                case "polyline": e = new SvgPolygon(); break;
                case "path": e = new SvgPath(); break;
                case "text": e = new SvgText(); break;
                case "line": e = new SvgLine(); break;
                case "circle":
                case "ellipse": e = new SvgCircle(); break;
                default: e = new SvgElement(); break;
            }
            e.ElementName = xml.LocalName;
            foreach (XmlAttribute a in xml.Attributes)
                e._attributes[a.LocalName] = a.Value;
            e.Value = xml.InnerText;
            SvgElement last = null;
            foreach (XmlNode n in xml.ChildNodes)
            {
                if (!(n is XmlElement x))
                    continue;
                var c = Create(x);
                c._parent = e;
                if (last == null) e._child = c;
                else last._next = c;
                last = c;
            }
            return e;
        }

        public SvgElement getParent() => _parent;
        public SvgElement getChild() => _child;
        public SvgElement getNext() => _next;

        public string GetAttributeStringValue(SvgAttribute._SvgAttribute attr)
        {
            return GetAttributeStringValue(SvgAttribute.Name(attr));
        }

        /// <summary>Gives the attribute's text (null when absent); false when the element lacks it.</summary>
        public bool GetAttributeValue(SvgAttribute._SvgAttribute attr, out object value)
        {
            string s = GetAttributeStringValue(SvgAttribute.Name(attr));
            value = s.Length == 0 ? null : s;
            return value != null;
        }

        /// <summary>The attribute, else the property of that name in the style attribute, else "".</summary>
        protected string GetAttributeStringValue(string name)
        {
            if (_attributes.TryGetValue(name, out string v))
                return v.Trim();
            if (name != "style" && _attributes.TryGetValue("style", out string style))
            {
                foreach (var decl in style.Split(';'))
                {
                    int colon = decl.IndexOf(':');
                    if (colon > 0 && decl.Substring(0, colon).Trim() == name)
                        return decl.Substring(colon + 1).Trim();
                }
            }
            return "";
        }

        /// <summary>The paint of "fill" or "stroke": Color.Empty when unset, Transparent for "none".</summary>
        protected Color GetColor(string name)
        {
            string v = GetAttributeStringValue(name);
            if (v.Length == 0)
                return Color.Empty;
            if (v == "none")
                return Color.Transparent;
            if (v.StartsWith("rgb(") && v.EndsWith(")"))
            {
                var p = v.Substring(4, v.Length - 5).Split(',');
                return Color.FromArgb(Channel(p[0]), Channel(p[1]), Channel(p[2]));
            }
            try
            {
                return ColorTranslator.FromHtml(v);
            }
            catch (Exception)
            {
                return Color.Empty;
            }
        }

        private static int Channel(string s)
        {
            s = s.Trim();
            if (s.EndsWith("%"))
                return (int)Math.Round(double.Parse(s.TrimEnd('%'), CultureInfo.InvariantCulture) * 2.55);
            return int.Parse(s, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A shape with fill, stroke and stroke width.</summary>
    public class SvgShape : SvgElement
    {
        public Color Fill => GetColor("fill");
        public Color Stroke => GetColor("stroke");
        public string StrokeWidth => GetAttributeStringValue("stroke-width");
    }

    public class SvgGroup : SvgElement
    {
        /// <summary>The point a symbol group is scaled about; set by SvgDoc.SetSvgSymbolBoundingBoxCenter.</summary>
        public Vect2 BoundingBoxCenter { get; set; }
    }

    /// <summary>A polygon or polyline: its points as one comma-separated list of x and y values.</summary>
    public class SvgPolygon : SvgShape
    {
        public string Points => Regex.Replace(GetAttributeStringValue("points"), @"[\s,]+", ",");
    }

    public class SvgPath : SvgShape
    {
        public string PathData => GetAttributeStringValue("d");
    }

    public class SvgLine : SvgShape
    {
        public string X1 => GetAttributeStringValue("x1");
        public string Y1 => GetAttributeStringValue("y1");
        public string X2 => GetAttributeStringValue("x2");
        public string Y2 => GetAttributeStringValue("y2");
    }

    /// <summary>A circle, or an ellipse taken as the circle of its x radius.</summary>
    public class SvgCircle : SvgShape
    {
        public string CX => GetAttributeStringValue("cx");
        public string CY => GetAttributeStringValue("cy");
        public string R => ElementName == "ellipse" ? GetAttributeStringValue("rx") : GetAttributeStringValue("r");
    }

    /// <summary>A text; its position and size are given in its parent's coordinates, through its
    /// transform matrix when it has one (the drawing export places and scales its texts so).</summary>
    public class SvgText : SvgShape
    {
        public string X => Placed(0);
        public string Y => Placed(1);
        public string FontSize => Placed(2);
        public string FontFamily => GetAttributeStringValue("font-family");
        public string TextAnchor => GetAttributeStringValue("text-anchor");
        public string Rotate => GetAttributeStringValue("rotate");

        private string Placed(int value)
        {
            string[] own = { GetAttributeStringValue("x"), GetAttributeStringValue("y"), GetAttributeStringValue("font-size") };
            Match m = Regex.Match(GetAttributeStringValue("transform"), @"^matrix\(([^)]*)\)$");
            double x, y, size;
            if (!m.Success || !Parse(own[0], out x) || !Parse(own[1], out y) || !Parse(own[2], out size))
                return own[value];
            double[] t = new double[6];
            string[] parts = m.Groups[1].Value.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < 6; i++)
                if (parts.Length != 6 || !Parse(parts[i], out t[i]))
                    return own[value];
            double[] placed = { t[0] * x + t[2] * y + t[4], t[1] * x + t[3] * y + t[5], size * Math.Sqrt(t[0] * t[0] + t[1] * t[1]) };
            return placed[value].ToString("R", CultureInfo.InvariantCulture);
        }

        private static bool Parse(string s, out double value)
        {
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
