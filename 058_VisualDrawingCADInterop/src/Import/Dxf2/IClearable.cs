namespace VisualDrawing.CADInterop.Import.Dxf2
{
    using System;
    using WW.Cad.Model.Tables;

    /// <summary>
    /// Provides methods to clear the content of a provider.
    /// </summary>
    public interface IClearable
    {
        /// <summary>
        /// Removes all entries.
        /// </summary>
        void Clear();

        /// <summary>
        /// Removes all entries except the one defined by a DXF layer and a visual drawing layer id.
        /// </summary>
        /// <param name="layer">The DXF layer to keep.</param>
        /// <param name="id">The guid of the visual drawing layer to keep.</param>
        void ClearExcept(DxfLayer layer, Guid id);
    }
}
