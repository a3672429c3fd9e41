using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;

namespace RenviRen.Common.Documentation.PdfExport
{
    /// <summary>
    /// An element the user drew on a documentation page, kept with the page so it is saved with
    /// the document and drawn again when the page is loaded.
    /// </summary>
    public abstract class PdfUserElement : SerializationCallbackAdapter
    {
        public double Size { get; set; }
    }

    public class PdfText : PdfUserElement
    {
        public string Text { get; set; }
        public Vect2 Position { get; set; }
        public Matrix3x3 Transform { get; set; }
        public bool IsClonedElement { get; set; }
    }

    public class PdfDimension : PdfUserElement
    {
        public Vect2 Start { get; set; }
        public Vect2 End { get; set; }
        public Vect2 StartOffset { get; set; }
        public Vect2 EndOffset { get; set; }
    }
}
