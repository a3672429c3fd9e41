using VisualDrawing.Elements;

namespace VisualDrawing.CADInterop.Export.Interfaces
{
    /// <summary>
    /// Implementations will have knowledge of how specific <see cref="VisualDrawingElement"/>'s can
    /// be exported.
    /// </summary>
    public abstract class BaseExport
    {
        /// <summary>
        /// Write a <see cref="VisualArc"/> element to storage.
        /// </summary>
        /// <param name="element">The <see cref="VisualArc"/> element.</param>
        protected abstract void WriteVisualArc(VisualDrawingElement element);

        /// <summary>
        /// Write a <see cref="VisualEllipticalArc"/> element to storage.
        /// </summary>
        /// <param name="element">The <see cref="VisualEllipticalArc"/> element.</param>
        protected abstract void WriteVisualEllipticalArc(VisualDrawingElement element);

        /// <summary>
        /// Write a <see cref="VisualLine"/> element to storage.
        /// </summary>
        /// <param name="element">The <see cref="VisualLine"/> element.</param>
        protected abstract void WriteVisualLine(VisualDrawingElement element);

        /// <summary>
        /// Write a <see cref="VisualPolyCurve"/> element to storage.
        /// </summary>
        /// <param name="element">The <see cref="VisualPolyCurve"/> element.</param>
        protected abstract void WriteVisualPolyCurve(VisualDrawingElement element);

        /// <summary>
        /// Write a <see cref="VisualShape"/> element to storage.
        /// </summary>
        /// <param name="element">The <see cref="VisualShape"/> element.</param>
        protected abstract void WriteVisualShape(VisualDrawingElement element);

        /// <summary>
        /// Write a <see cref="VisualSymbol"/> element to storage.
        /// </summary>
        /// <param name="element">The <see cref="VisualSymbol"/> element.</param>
        protected abstract void WriteVisualSymbol(VisualDrawingElement element);

        /// <summary>
        /// Write a <see cref="VisualText"/> element to storage.
        /// </summary>
        /// <param name="element">The <see cref="VisualText"/> element.</param>
        protected abstract void WriteVisualText(VisualDrawingElement element);

        /// <summary>
        /// Write a <see cref="VisualDimension"/> element to storage.
        /// </summary>
        /// <param name="element">The <see cref="VisualDimension"/> element.</param>
        protected abstract void WriteVisualDimension(VisualDrawingElement element);
    }
}
