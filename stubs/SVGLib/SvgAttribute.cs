// Replacement for SVGLib's SvgAttribute (attribute names of the SVG document library), compiled into
// 044_PrintControl with the rest of stubs/SVGLib.
namespace SVGLib
{
    public class SvgAttribute
    {
        public enum _SvgAttribute
        {
            attrStyle_Style,
            attrSpecific_TextAnchor
        }

        /// <summary>The SVG name of the attribute (or style property) <paramref name="attr"/> stands for.</summary>
        public static string Name(_SvgAttribute attr)
        {
            switch (attr)
            {
                case _SvgAttribute.attrStyle_Style: return "style";
                default: return "text-anchor";
            }
        }
    }
}
