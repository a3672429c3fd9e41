using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.ProductConfigurator.Drawing
{
    /// <summary>
    /// Polyline made of one or more outlines, each an inner array of single-precision points. The
    /// array is stored by reference, so later edits by the caller are seen at conversion time.
    /// </summary>
    public class DrawingPolyline : PrimitiveElement
    {
        /// <summary>
        /// vertices of the polyline, it's inner lists represents an outline
        /// </summary>
        public Vect2F[][] Vertices { get; private set; }

        /// <summary>
        /// if true the polyline will be closed
        /// </summary>
        public bool IsClosed { get; private set; }

        public DrawingPolyline(DrawingLayer layer, ElementStyle style, Vect2F[][] vertices, bool isClosed = false)
            : base(layer, style)
        {
            Vertices = vertices;
            IsClosed = isClosed;
        }

        public override IEnumerable<VisualDrawingElement> ConvertVisualElement(ElementConverter converter)
        {
            // Deferred like the other primitives; the whole multi-outline polyline becomes a
            // single poly curve.
            yield return converter.CreateVisualPolyCurve(this);
        }
    }
}
