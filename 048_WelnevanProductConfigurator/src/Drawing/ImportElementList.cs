using System.Linq;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace Welnevan.ProductConfigurator.Drawing
{
    /// <summary>
    /// stores the elements of a symbol which is imported from a drawing file like dxf
    /// </summary>
    public class ImportElementList
    {
        /// <summary>
        /// return the associated visual symbol
        /// </summary>
        public VisualSymbol Element { get; private set; }

        /// <summary>
        /// Wraps a symbol read from a drawing file so it can be cloned and restyled.
        /// </summary>
        public ImportElementList(VisualSymbol element)
        {
            Element = element;
        }

        /// <summary>
        /// Clones the symbol so restyling a copy leaves the cached original intact.
        /// </summary>
        public ImportElementList Clone()
        {
            var element = this.Element.Clone() as VisualSymbol;
            var result = new ImportElementList(element);
            return result;
        }

        /// <summary>
        /// Gives every element of the symbol the same graphics resource, overriding the imported
        /// colours.
        /// </summary>
        internal void ApplyRsc(VisualGraphicsResource rsc)
        {
            var collection = Element.Collection as VisualDrawingElementList;
            foreach (var elem in collection)
            {
                elem.GraphicsResource = rsc;
            }
        }
    }
}
