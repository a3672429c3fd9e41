// Replacement for DevComponents DotNetBar, written from its callers (not the maker's code): styles,
// colour tables and the style manager. Styling is accepted and kept as set; it changes nothing the
// callers read back.
using System.ComponentModel;
using System.Drawing;

namespace DevComponents.DotNetBar
{
    /// <summary>A set of visual settings; kept as set.</summary>
    public class ElementStyle
    {
        public string Name { get; set; } = "";
        public string Class { get; set; } = "";
        public eCornerType CornerType { get; set; }
        public int CornerDiameter { get; set; }
        public Color BackColor { get; set; } = Color.Empty;
        public Color BackColor2 { get; set; } = Color.Empty;
        public int BackColorGradientAngle { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public Color TextColor { get; set; } = Color.Empty;
        public eColorSchemePart TextColorSchemePart { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
        public Color BorderColor { get; set; } = Color.Empty;
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public Color BorderBottomColor { get; set; } = Color.Empty;
        public eStyleBorderType BorderTop { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public int BorderTopWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
    }

    /// <summary>A colour given directly or by a part of the colour scheme.</summary>
    public class ItemStyleColor
    {
        public Color Color { get; set; } = Color.Empty;
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>The style of a panel; kept as set.</summary>
    public class ItemStyle
    {
        public ItemStyleColor BackColor1 { get; } = new ItemStyleColor();
        public ItemStyleColor BackColor2 { get; } = new ItemStyleColor();
        public ItemStyleColor BorderColor { get; } = new ItemStyleColor();
        public ItemStyleColor ForeColor { get; } = new ItemStyleColor();
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
        public StringAlignment Alignment { get; set; }
    }

    /// <summary>A rounded-rectangle button shape.</summary>
    public class RoundRectangleShapeDescriptor
    {
        /// <summary>
        /// The corner size is stored but never read, so it shapes nothing here, unlike DotNetBar,
        /// where it rounds the button's corners.
        /// </summary>
        private readonly int _cornerSize;

        public RoundRectangleShapeDescriptor(int cornerSize)
        {
            _cornerSize = cornerSize;
        }
    }

    /// <summary>The application's style manager; its settings are kept as set.</summary>
    public class StyleManager : Component
    {
        public Metro.ColorTables.MetroColorGeneratorParameters MetroColorParameters { get; set; }
    }

    public enum eBorderSide { Bottom }
    public enum eBorderType { SingleLine }
    public enum eButtonColor { BlueOrb, BlueWithBackground, Flat, Magenta, Office2007WithBackground, OrangeWithBackground, Primary }
    public enum eButtonStyle { Default, ImageAndText }
    public enum eButtonTextAlignment { Left, Right }
    public enum eCheckBoxStyle { CheckBox, RadioButton }
    public enum eColorSchemePart { None, BarBackground, BarBackground2, BarBackgroundText, BarDockedBorder, BarText, ItemSeparator, ItemText, PanelBackground, PanelBackground2, PanelBorder, PanelText }
    public enum eCornerType { Square, Rounded }
    public enum eDockSide { Document }
    public enum eDotNetBarStyle { StyleManagerControlled, Office2007, Office2010, OfficeMobile2014, StyleManagerAware, Windows7 }
    public enum eEventSource { Code, Keyboard, Mouse }
    public enum eHorizontalItemsAlignment { Center }
    public enum eImagePosition { Left, Right, Top }
    public enum eOrientation { Horizontal, Vertical }
    public enum eShortcut { None, F2 }
    public enum eSliderLabelPosition { Top }
    public enum eStyleBorderType { Solid }
    public enum eStyleTextAlignment { Near, Center }
    public enum eSuperTabStyle { WinMetro }
    public enum eVerticalItemsAlignment { Middle }
}

namespace DevComponents.DotNetBar.Rendering
{
    public class SuperTabColorTable
    {
        public SuperTabLinearGradientColorTable Background { get; set; }
    }

    public class SuperTabLinearGradientColorTable
    {
        public Color[] Colors { get; set; }
    }
}

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    /// <summary>The two colours a metro colour scheme is made from.</summary>
    public struct MetroColorGeneratorParameters
    {
        /// <summary>
        /// Both colours sit in private fields with no getter and nothing reads them, so no colour
        /// scheme comes of them here, unlike DotNetBar, which derives its metro colours from them.
        /// </summary>
        private readonly Color _canvasColor;
        private readonly Color _baseColor;

        public MetroColorGeneratorParameters(Color canvasColor, Color baseColor)
        {
            _canvasColor = canvasColor;
            _baseColor = baseColor;
        }
    }
}

namespace DevComponents.DotNetBar.Validator
{
    public enum eHighlightColor { Red }

    /// <summary>A validator whose settings are kept as set.</summary>
    public class CustomValidator : Component
    {
        /// <summary>
        /// Only stores its message and colour: it validates nothing and highlights no control,
        /// whereas DotNetBar's validator checks its control and marks a failure with the highlight
        /// colour.
        /// </summary>
        public string ErrorMessage { get; set; }
        public eHighlightColor HighlightColor { get; set; }
    }
}
