namespace VisualDrawing.CADInterop.Export.Dxf2
{
    using System;
    using Welnevan.Math.LinearAlgebra;
    using VisualDrawing.Elements;
    using VisualDrawing.Graphics;
    using WW.Cad.Model;

    /// <summary>
    /// Gives DXF entities the true colour and transparency of the visual drawing element's basic
    /// pen, or of its basic brush for fills. An element without a pen is drawn black.
    /// </summary>
    public class DxfColorProvider : IDxfColorProvider
    {
        public Color GetColor(VisualDrawingElement element)
        {
            Vect4 c = PenColor(element.GraphicsResource);
            return Color.CreateFromRgb(ToByte(c.x), ToByte(c.y), ToByte(c.z));
        }

        public EntityColor GetEntityColor(VisualDrawingElement element)
        {
            return ToEntityColor(PenColor(element.GraphicsResource));
        }

        public EntityColor GetFillColor(VisualGraphicsResource rsc)
        {
            return ToEntityColor(rsc != null && rsc.VBasicBrush != null ? rsc.VBasicBrush.Color : PenColor(rsc));
        }

        /// <summary>
        /// The alpha of the pen colour, 255 for opaque.
        /// </summary>
        public byte GetTransparency(VisualGraphicsResource rsc)
        {
            return ToByte(PenColor(rsc).w);
        }

        private static Vect4 PenColor(VisualGraphicsResource rsc)
        {
            return rsc != null && rsc.VBasicPen != null ? rsc.VBasicPen.Color : Vect4.Black;
        }

        private static EntityColor ToEntityColor(Vect4 c)
        {
            return EntityColor.CreateFromRgb(ToByte(c.x), ToByte(c.y), ToByte(c.z));
        }

        private static byte ToByte(double channel)
        {
            return (byte)Math.Round(Math.Max(0.0, Math.Min(1.0, channel)) * 255.0);
        }
    }
}
