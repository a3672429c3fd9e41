/*
 * Holds the drawing styles for grid views and turns them into cached graphics resources.
 * ViewSubsettings is one style: line color and width, optional fill, dash flag, priority and font.
 * Modify changes a style in place, and GetResource builds the pen, brush and font for a drawing
 * once and then reuses them. NetComponentViewSettings and SegmentViewSettings extend the generic
 * ViewSettings base with extra ViewSubsettings that start as clones of the normal-state style, so
 * their Set methods can restyle one case without touching the others. XDimensionViewParameters
 * only carries dimension sizes with constructor defaults.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Graphics;

namespace Welnevan.GridManager.ViewManagement
{
    public class NetComponentViewSettings : ViewSettings<NetComponentViewSettings>
    {
        /// <summary>
        /// Style that NCHandleView uses in place of the normal-state style for components of class
        /// Fixed.
        /// </summary>
        public ViewSubsettings FixedSettings { get; set; }
        public NetComponentViewSettings(
            Vect4 lineColor, Vect4? fillColor = null,
            int priority = 0, bool dashedLine = false,
            int lineWidth = 1, double? alpha = null, string? fontName = null, double? fontSize = null,
            bool? italicFont = null, bool? boldFont = null
        ) : base(lineColor, fillColor, priority, dashedLine, lineWidth,
            alpha, fontName, fontSize, italicFont, boldFont)
        {
            // Cloned after the base constructor has filled NormalStateSettings, so the fixed style
            // starts equal to the normal style but is a separate object that SetFixed can change
            // on its own.
            FixedSettings = NormalStateSettings.Clone();
        }

        /// <summary>
        /// Only non-null arguments change FixedSettings. It returns this so the call can be chained
        /// after the constructor, e.g. new NetComponentViewSettings(color).SetFixed(dashedLine:
        /// true).
        /// </summary>
        public NetComponentViewSettings SetFixed(
            Vect4? lineColor = null, Vect4? fillColor = null,
            int? priority = null, bool? dashedLine = null,
            int? lineWidth = null, double? alpha = null, string? fontName = null, double? fontSize = null,
            bool? italicFont = null, bool? boldFont = null
        )
        {
            FixedSettings.Modify(lineColor, fillColor, priority, dashedLine,
                lineWidth, alpha, fontName, fontSize, italicFont, boldFont);

            return this;
        }

    }

    public class SegmentViewSettings : ViewSettings<SegmentViewSettings>
    {
        public ViewSubsettings ContourSettings { get; set; }
        public ViewSubsettings VerticalSettings { get; set; }
        public SegmentViewSettings(
            Vect4 lineColor, Vect4? fillColor = null,
            int priority = 0, bool dashedLine = false,
            int lineWidth = 1, double? alpha = null, string? fontName = null, double? fontSize = null,
            bool? italicFont = null, bool? boldFont = null
        ) : base(lineColor, fillColor, priority, dashedLine, lineWidth,
            alpha, fontName, fontSize, italicFont, boldFont)
        {
            // Two separate clones, so restyling contour segments through SetContour leaves
            // vertical segments and the normal style unchanged, and the reverse.
            ContourSettings = NormalStateSettings.Clone();
            VerticalSettings = NormalStateSettings.Clone();
        }
        /// <summary>
        /// SetVertical and SetContour follow the same pattern as SetFixed: null leaves a value as
        /// it is, and the instance is returned for chaining.
        /// </summary>
        public SegmentViewSettings SetVertical(
            Vect4? lineColor = null, Vect4? fillColor = null,
            int? priority = null, bool? dashedLine = null,
            int? lineWidth = null, double? alpha = null, string? fontName = null, double? fontSize = null,
            bool? italicFont = null, bool? boldFont = null
        )
        {
            VerticalSettings.Modify(lineColor, fillColor, priority, dashedLine,
                lineWidth, alpha, fontName, fontSize, italicFont, boldFont);

            return this;
        }

        public SegmentViewSettings SetContour(
            Vect4? lineColor = null, Vect4? fillColor = null,
            int? priority = null, bool? dashedLine = null,
            int? lineWidth = null, double? alpha = null, string? fontName = null, double? fontSize = null,
            bool? italicFont = null, bool? boldFont = null
        )
        {
            ContourSettings.Modify(lineColor, fillColor, priority, dashedLine,
                 lineWidth, alpha, fontName, fontSize, italicFont, boldFont);

            return this;
        }
    }

    /// <summary>
    /// One drawing style. Vect4 is used as a nullable value type here, so assigning a color copies
    /// it.
    /// </summary>
    public class ViewSubsettings
    {
        public Vect4 LineColor { get; set; }

        public Vect4? FillColor { get; set; }
        public int LineWidth { get; set; }
        public int Priority { get; set; } = 0;
        public bool DashedLine { get; set; } = false;

        public string FontName { get; set; }
        public double FontSize { get; set; }
        public bool ItalicFont { get; set; }
        public bool BoldFont { get; set; }

        public ViewSubsettings() { }
        public ViewSubsettings(
            Vect4 lineColor, Vect4? fillColor = null,
            int priority = 0, int lineWidth = 1, bool dashedLine = false,
            string? fontName = null, double? fontSize = null, bool italicFont = false, bool boldFont = false
        )
        {
            LineColor = lineColor;
            FillColor = fillColor;
            Priority = priority;
            LineWidth = lineWidth;
            DashedLine = dashedLine;
            FontName = fontName;
            // A missing font size becomes 0. Whether a font is used depends only on FontName being
            // non-null; see CreateFont.
            FontSize = fontSize ?? 0;
            ItalicFont = italicFont;
            BoldFont = boldFont;
        }

        /// <summary>
        /// Leaves DashedLine false, FontName null and FontSize 0, so resources built from this
        /// style have no font.
        /// </summary>
        public static ViewSubsettings Filled(Vect4 lineColor, Vect4 fillColor, int lineWidth = 1, int priority = 0)
            => new ViewSubsettings
            {
                LineColor = lineColor,
                FillColor = fillColor,
                LineWidth = lineWidth,
                Priority = priority
            };

        /// <summary>
        /// Copies every style value into a new object. The new object gets its own empty resource
        /// cache, so a clone never shares graphics resources with its source.
        /// </summary>
        public ViewSubsettings Clone()
        {
            return new ViewSubsettings
            {
                LineColor = LineColor,
                FillColor = FillColor is null ? null : FillColor,
                LineWidth = LineWidth,
                DashedLine = DashedLine,
                Priority = Priority,
                FontName = FontName,
                FontSize = FontSize,
                ItalicFont = ItalicFont,
                BoldFont = BoldFont,
            };
        }

        /// <summary>
        /// Null means keep the current value, so this method cannot clear FillColor or FontName.
        /// </summary>
        public ViewSubsettings Modify(
            Vect4? lineColor = null, Vect4? fillColor = null,
            int? priority = null, bool? dashedLine = null,
            int? lineWidth = null, double? alpha = null, string? fontName = null, double? fontSize = null,
            bool? italicFont = null, bool? boldFont = null
        )
        {
            LineColor = lineColor ?? LineColor;
            FillColor = fillColor ?? FillColor;
            Priority = priority ?? Priority;
            DashedLine = dashedLine ?? DashedLine;
            LineWidth = lineWidth ?? LineWidth;
            FontName = fontName ?? FontName;
            FontSize = fontSize ?? FontSize;
            ItalicFont = italicFont ?? ItalicFont;
            BoldFont = boldFont ?? BoldFont;

            // Alpha is applied after the colors are taken, so it overrides the w of a color passed
            // in the same call: Modify(lineColor: (1, 0, 0, 1), alpha: 0.5) leaves LineColor at
            // (1, 0, 0, 0.5). A style without fill stays without fill.
            if (alpha.HasValue)
            {
                LineColor = new Vect4(LineColor.XYZ, alpha.Value);
                if (FillColor.HasValue)
                    FillColor = new Vect4(FillColor.Value.XYZ, alpha.Value);
            }

            return this;
        }
        /// <summary>
        /// Uses color for the line, and color's RGB divided by contourStrength, with the same w,
        /// for the fill. For example, color (0.8, 0.6, 0.4, 1) with contourStrength 2 gives fill
        /// (0.4, 0.3, 0.2, 1); the default of 1 makes both equal.
        /// </summary>
        public static ViewSubsettings Filled(Vect4 color, double contourStrength = 1f,
            int lineWidth = 1, int priority = 0)
            => Filled(color, new Vect4(color.XYZ / contourStrength, color.w), lineWidth, priority);

        /// <summary>
        /// Builds the Vect4 from its parts and forwards to the overload above.
        /// </summary>
        public static ViewSubsettings Filled(double r, double g, double b, double a = 1f,
            double contourStrength = 1f, int lineWidth = 1, int priority = 0)
            => Filled(new Vect4(r, g, b, a), contourStrength, lineWidth, priority);

        private VisualPen CreatePen()
        {
            var lineStyle = DashedLine ? VisualPen.LineStyles.Dashed : VisualPen.LineStyles.Solid;
            return new VisualPen(LineColor, LineWidth, lineStyle);
        }

        private VisualBrush? CreateBrush()
        {
            if (FillColor is null)
                return null;
            return new VisualBrush(FillColor.Value, VisualBrush.FillStyles.Solid);
        }

        private VisualFont? CreateFont()
        {
            if (FontName is null)
                return null;
            return new VisualFont(FontName, FontSize, false, ItalicFont, BoldFont);
        }

        /// <summary>
        /// Every resource gets a pen. Brush and font are set only when the style has a fill color
        /// or a font name.
        /// </summary>
        private VisualGraphicsResource CreateResource(VisualDrawingDatabase drawing)
        {
            var result = drawing.Factory.GetGraphicsResource();
            var pen = CreatePen();
            result.SetPen(pen);
            var brush = CreateBrush();
            if (brush is not null)
                result.SetBrush(brush);
            var font = CreateFont();
            if (font is not null)
                result.SetFont(font);
            return result;
        }

        /// <summary>
        /// Holds one resource per drawing, created on first request by GetResource.
        /// </summary>
        private Dictionary<VisualDrawingDatabase, VisualGraphicsResource> _resources = new();

        /// <summary>
        /// A new resource is registered with the drawing before it is cached, so each drawing
        /// receives it once. Calls to Modify after the first request do not change a resource
        /// already cached for that drawing.
        /// </summary>
        public VisualGraphicsResource GetResource(VisualDrawingDatabase drawing)
        {
            if (!_resources.TryGetValue(drawing, out var result))
            {
                result = CreateResource(drawing);
                drawing.AddResource(result);
                _resources[drawing] = result;
            }
            return result;
        }
    }

    public class XDimensionViewParameters
    {
        public double TextOffset { get; set; }
        public double TextSize { get; set; }
        public double ArrowSize { get; set; }
        public double ArrowAngle { get; set; }
        public double Distance { get; set; }

        public XDimensionViewParameters(
            double textOffset = 0,
            double textSize = 0.006,
            double arrowSize = 0.05,
            double arrowAngle = 30.0f,
            double distance = 0.5f
            )
        {
            TextOffset = textOffset;
            TextSize = textSize;
            ArrowSize = arrowSize;
            ArrowAngle = arrowAngle;
            Distance = distance;
        }
    }
}
