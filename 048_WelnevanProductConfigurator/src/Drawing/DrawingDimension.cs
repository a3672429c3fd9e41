/*
 * Dimension primitive between two points with an offset. It copies the text size and arrow size
 * out of the style when it is constructed, so those values stay fixed for this element, and the
 * ElementConverter turns the instance into one visual dimension.
 */
using System.Collections.Generic;
using VisualDrawing.Elements;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;

namespace Welnevan.ProductConfigurator.Drawing
{
    public class DrawingDimension : PrimitiveElement
    {
        public Vect2 Start { get; private set; }
        public Vect2 End { get; private set; }
        public float Offset { get; private set; }
        public float TextSize { get; private set; }
        public float ArrowSize { get; private set; }

        public DrawingDimension(DrawingLayer layer, ElementStyle style, Vect2 start, Vect2 end, float offset)
            : base(layer, style)
        {
            Start = start;
            End = end;
            Offset = offset;
            TextSize = Style.TextSize;
            ArrowSize = Style.DimensionArrowSize;
        }

        public override string ToString()
        {
            // Prints only the endpoints: a start of (0,0) and an end of (10,5) give [0,0]->[10,5].
            // The offset is not shown, and the numbers follow the current culture.
            return string.Format("[{0},{1}]->[{2},{3}]", Start.x, Start.y, End.x, End.y);
        }

        public override IEnumerable<VisualDrawingElement> ConvertVisualElement(ElementConverter converter)
        {
            yield return converter.CreateVisualDimension(this);
        }
    }
}
