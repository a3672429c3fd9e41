/*
 * Holds an arc primitive as two end vertices and a drag value, all fixed at construction, and
 * hands itself to an ElementConverter to become one visual arc element.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;

namespace Welnevan.ProductConfigurator.Drawing
{
    public class DrawingArc : PrimitiveElement
    {
        public Vect2 Start { get; private set; }
        public Vect2 End { get; private set; }
        public float Drag { get; private set; }

        public DrawingArc(DrawingLayer layer, ElementStyle style, Vect2 startVertex, Vect2 endVertex, float drag)
            : base(layer, style)
        {
            Start = startVertex;
            End = endVertex;
            Drag = drag;
        }

        /// <summary>
        /// Yields exactly one element, which the converter builds by reading Start, End and Drag
        /// from this instance.
        /// </summary>
        public override IEnumerable<VisualDrawingElement> ConvertVisualElement(ElementConverter converter)
        {
            yield return converter.CreateVisualArc(this);
        }
    }
}
