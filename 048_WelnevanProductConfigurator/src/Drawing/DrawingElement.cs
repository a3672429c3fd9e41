/*
 * Base for every item in a product drawing, holding a transformation matrix (identity unless one
 * is given) and an optional layer. Subclasses turn themselves into visual elements through a
 * converter, and Render passes the converted list to the database in one call.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;

namespace Welnevan.ProductConfigurator.Drawing
{
    public abstract class DrawingElement
    {
        public Matrix3x3 Transformation { get; internal set; }
        public DrawingLayer Layer { get; private set; }

        public DrawingElement(DrawingLayer layer = null)
        {
            Transformation = Matrix3x3.Identity;
            Layer = layer;
        }

        public DrawingElement(Matrix3x3 transformation, DrawingLayer layer = null)
        {
            Transformation = transformation;
            Layer = layer;
        }

        public abstract IEnumerable<VisualDrawingElement> ConvertVisualElement(ElementConverter converter);

        public void Render(VisualDrawingDatabase database, ElementConverter converter)
        {
            var elements = ConvertVisualElement(converter);
            // ToList runs the subclass's possibly lazy conversion once, before the database
            // receives the list.
            database.AddElementsAndCreateLayer(elements.ToList());
        }
    }
}
