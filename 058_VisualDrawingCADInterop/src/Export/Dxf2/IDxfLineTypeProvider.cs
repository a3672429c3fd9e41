namespace VisualDrawing.CADInterop.Export.Dxf2
{
    using WW.Cad.Model.Tables;
    using VisualDrawing.Graphics;

    /// <summary>
    /// Provides methods to get a DXF line type which corresponds to the semantics represented by a visual pen.
    /// </summary>
    public interface IDxfLineTypeProvider
    {
        /// <summary>
        /// Assigns a line type to a DXF layer which corresponds to the semantics represented by a visual drawing pen.
        /// </summary>
        /// <param name="pen">A pen defining the line type.</param>
        /// <returns>A line type which corresponds to pen.</returns>
        DxfLineType GetLineType(VisualPen pen);
    }
}
