/*
 * Abstract drawing element that adds an optional style to the base element; one constructor takes
 * a layer and style, the other a transformation and layer.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductConfigurator.Drawing;
using IronRuby.Builtins;

namespace Welnevan.ProductConfigurator.Drawing
{
    public abstract class PrimitiveElement: DrawingElement
    {
        /// <summary>
        /// Set only in the first constructor, so it stays null if no style is given or the
        /// transformation constructor is used.
        /// </summary>
        public ElementStyle Style { get; private set; }

        public PrimitiveElement(
            DrawingLayer layer = null,
            ElementStyle style = null)
            :
            base(layer)
        {
            this.Style = style;
        }

        /// <summary>
        /// Passes the transformation to the base constructor and leaves Style null.
        /// </summary>
        public PrimitiveElement(
            Matrix3x3 transformation,
            DrawingLayer layer = null)
            :
            base(transformation, layer)
        {
        }
    }
}
