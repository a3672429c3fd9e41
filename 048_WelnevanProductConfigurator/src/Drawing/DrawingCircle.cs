/*
 * Circle primitive holding a centre and a radius fixed at construction; conversion hands the
 * instance to the ElementConverter, which produces one visual circle from it.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using Welnevan.Math.Geometry;
using Welnevan.Math;

namespace Welnevan.ProductConfigurator.Drawing
{
    public class DrawingCircle : PrimitiveElement
    {
        public Vect2 Center { get; private set; }
        public float Radius { get; private set; }

        public DrawingCircle(DrawingLayer layer, ElementStyle style, Vect2 center, float radius)
            : base(layer, style)
        {
            Center = center;
            Radius = radius;
        }
        /// <summary>
        /// Yields a single converted element for each circle.
        /// </summary>
        public override IEnumerable<VisualDrawingElement> ConvertVisualElement(ElementConverter converter)
        {
            yield return converter.CreateVisualCircle(this);
        }
    }
}
