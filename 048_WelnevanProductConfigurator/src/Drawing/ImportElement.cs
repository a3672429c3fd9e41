using System.Collections.Generic;
using VisualDrawing;
using VisualDrawing.Elements;

namespace Welnevan.ProductConfigurator.Drawing
{
    /// <summary>
    /// represents the element in a drawing (for DXF imports)
    /// </summary>
    public class ImportElement : PrimitiveElement
    {
        /// <summary>
        /// if true the styles of the script style will be used, otherwise the colors of the
        /// dxf import will be used
        /// </summary>
        public bool UseStyle { get; private set; }

        /// <summary>
        /// filename of the dxf to import
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// useStyle defaults to false, so the imported file's own colours are kept unless a script
        /// asks otherwise.
        /// </summary>
        public ImportElement(DrawingLayer layer, ElementStyle style, string fileName, bool useStyle = false)
            : base(layer, style)
        {
            FileName = fileName;
            UseStyle = useStyle;
        }

        /// <summary>
        /// Deferred: the file is opened by the converter only when the result is enumerated.
        /// </summary>
        public override IEnumerable<VisualDrawingElement> ConvertVisualElement(ElementConverter converter)
        {
            yield return converter.CreateImportElement(this);
        }
    }
}
