namespace VisualDrawing.CADInterop.Import.Dxf2
{
    using System;
    using WW.Cad.Model.Tables;
    using WW.Cad.Model.Entities;

    /// <summary>
    /// Provides methods to add, remove and retrieve visual drawing layers to / from a specific DXF file.
    /// </summary>
    public interface IVisualDrawingLayerProvider : IClearable
    {
        /// <summary>
        /// Retrieves true if some visual drawing layer contained in this provider belongs to a DXF layer with this name (or false otherwise).
        /// </summary>
        /// <param name="layerName">The name of a DXF layer.</param>
        bool ContainsLayer(string layerName);

        /// <summary>
        /// Adds a specific visual drawing layer which belongs to a DXF layer with this name.
        /// </summary>
        /// <param name="dxfLayer">A DXF layer.</param>
        /// <param name="vdLayer">The guid of a visual drawing layer to add.</param>
        /// <remarks>
        /// Normally a DXF layer has only one corresponding visual drawing layer.
        /// So adding more than one visual drawing layers for the same DXF layer could result in some trouble.
        /// </remarks>
        bool AddLayer(DxfLayer dxfLayer, Guid vdLayer);

        /// <summary>
        /// Removes a specific visual drawing layer defined by id and a dependent DXF layer.
        /// </summary>
        /// <param name="dxfLayer">The DXF layer which corresponds to the visual drawing layer defined by id.</param>
        /// <param name="vdLayer">The guid of a visual drawing layer.</param>
        bool RemoveLayer(DxfLayer dxfLayer, Guid vdLayer);

        /// <summary>
        /// Retrieves the corresponding visual drawing layer of a specific DXF entity.
        /// </summary>
        /// <param name="entity">A DXF entity to get the corresponding visual drawing layer for.</param>
        /// <returns>The corresponding visual drawing layer of id (or guid.Empty if their is no corresponding layer or if id is null).</returns>
        Guid GetLayer(DxfEntity entity);

        /// <summary>
        /// Retrieves the corresponding visual drawing layer of a specific DXF layer.
        /// </summary>
        /// <param name="dxfLayer">A DXF layer to get the corresponding visual drawing layer for.</param>
        /// <returns>The corresponding visual drawing layer of id (or guid.Empty if their is no corresponding layer or if id is null or empty).</returns>
        Guid GetLayer(DxfLayer dxfLayer);
    }
}
