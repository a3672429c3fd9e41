/*
 * Holds the visual attributes of a drawing element: fill and contour switches, line width, arrow
 * and text size, fill opacity and three colors. Equality and hashing treat a NaN fill or contour
 * color as unset, and two styles match only if each of these colors is unset in both or set in
 * both. Arrow size, opacity and text size are compared with an approximate comparer. Clone gives a
 * separate style object with the same values.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.ProductConfigurator.Drawing
{
    public class ElementStyle
    {
        public bool ShowFill { get; set; }

        public bool ShowContour { get; set; }

        public int LineWidth { get; set; }

        public float DimensionArrowSize { get; set; }

        public float FillOpacity { get; set; }

        public float TextSize { get; set; }

        public Vect3F Color { get; set; }

        public Vect3F FillColor { get; set; }

        public Vect3F ContourColor { get; set; }

        /// <summary>
        /// The contour color starts as NaN, which Equals and GetHashCode treat as unset. The fill
        /// color starts at zero and so counts as set.
        /// </summary>
        public ElementStyle()
        {
            ShowFill = false;
            ShowContour = true;
            TextSize = 1;
            LineWidth = 2;
            DimensionArrowSize = 50;
            FillOpacity = 0.0f;
            Color = new Vect3F(0.792157d, 0.039216d, 0.039216d);
            ContourColor = Vect3F.NaN;
            FillColor = Vect3F.Zero;
        }

        /// <summary>
        /// Combines the fields by XOR and leaves out the fill and contour colors when they are NaN,
        /// so an unset color does not affect the hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = ShowFill.GetHashCode();
            hash ^= ShowContour.GetHashCode();
            hash ^= LineWidth.GetHashCode();
            hash ^= DimensionArrowSize.GetHashCode();
            hash ^= FillOpacity.GetHashCode();
            hash ^= TextSize.GetHashCode();
            hash ^= Color.GetHashCode();
            if (!Vect3F.IsNaN(FillColor))
            {
                hash ^= FillColor.GetHashCode();
            }
            if (!Vect3F.IsNaN(ContourColor))
            {
                hash ^= ContourColor.GetHashCode();
            }
            return hash;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not an ElementStyle, including null, is unequal.
            ElementStyle style = obj as ElementStyle;
            if(style == null) return false;

            return Equals(style);
        }

        /// <summary>
        /// The first two checks reject a pair where only one side has a NaN fill or contour color.
        /// After that, LineWidth, the switches and the colors must match exactly, while arrow size,
        /// opacity and text size only need to be approximately equal. When this fill color is NaN,
        /// the fill colors are not compared.
        /// </summary>
        public bool Equals(ElementStyle other)
        {
            if ((Vect3F.IsNaN(FillColor) && !Vect3F.IsNaN(other.FillColor)) || (!Vect3F.IsNaN(FillColor) &&
                Vect3F.IsNaN(other.FillColor))) return false;
            if ((Vect3F.IsNaN(ContourColor) && !Vect3F.IsNaN(other.ContourColor)) || (!Vect3F.IsNaN(ContourColor) &&
                Vect3F.IsNaN(other.ContourColor))) return false;
            return LineWidth == other.LineWidth &&
                   ApproximateComparerF.Default.Equals(DimensionArrowSize, other.DimensionArrowSize) &&
                   ApproximateComparerF.Default.Equals(FillOpacity, other.FillOpacity) &&
                   ApproximateComparerF.Default.Equals(TextSize, other.TextSize) &&
                   Color == other.Color &&
                   (Vect3F.IsNaN(FillColor) || FillColor == other.FillColor) &&
                   ContourColor == other.ContourColor &&
                   ShowFill == other.ShowFill &&
                   ShowContour == other.ShowContour;
        }
        
        /// <summary>
        /// Returns a new object with all nine properties taken from this one; the object
        /// initializer overwrites the defaults set by the constructor.
        /// </summary>
        public ElementStyle Clone()
        {
            return new ElementStyle()
            {
                ShowFill = this.ShowFill,
                ShowContour= this.ShowContour,
                LineWidth = this.LineWidth,
                DimensionArrowSize = this.DimensionArrowSize, 
                FillOpacity = this.FillOpacity,
                TextSize = this.TextSize,
                Color = this.Color,
                FillColor = this.FillColor,
                ContourColor = this.ContourColor,
            };
        }
    }
}
