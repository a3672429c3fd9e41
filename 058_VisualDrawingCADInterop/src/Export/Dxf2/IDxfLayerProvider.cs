namespace VisualDrawing.CADInterop.Export.Dxf2
{
    using System;
    using WW.Cad.Model.Tables;
    using VisualDrawing.Elements;

    /// <summary>
    /// Enable to add, remove and get layers and to get some assistent or descriptive informations about this layers.
    /// </summary>
    public interface IDxfLayerProvider
    {
        /// <summary>
        /// Gets the provider for the colours of this layers.
        /// </summary>
        IDxfColorProvider ColorProvider { get; }
        /// <summary>
        /// Gets or sets the configuration of the convertion parameters and options.
        /// </summary>
        ExportConfiguration Configuration { get; set; }

        /// <summary>
        /// Retrieves true if some layer contained in this provider belongs to a visual drawing layer with this id (or false otherwise).
        /// </summary>
        /// <param name="id">The id of a visual drawing layer.</param>
        bool ContainsLayer(Guid id);

        /// <summary>
        /// Adds a DXF layer which belongs to a visual drawing layer with this id.
        /// </summary>
        /// <param name="vdLayer">The id of a visual drawing layer.</param>
        /// <param name="dxfLayer">A DXF layer to add.</param>
        /// <remarks>
        /// Normally a visual drawing layer has only one corresponding DXF layer.
        /// So adding more than one DXF layers for the same visual drawing layer could result in some trouble.
        /// </remarks>
        bool AddLayer(Guid vdLayer, DxfLayer dxfLayer);

        /// <summary>
        /// Removes a specific visual drawing layer defined by id and its dependent DXF layer.
        /// </summary>
        /// <param name="vdLayer">The id of a visual drawing layer.</param>
        /// <param name="dxfLayer">The DXF layer which corresponds to the visual drawing layer defined by id.</param>
        bool RemoveLayer(Guid vdLayer, DxfLayer dxfLayer);

        /// <summary>
        /// Retrieves the corresponding DXF layer of a specific visual drawing element.
        /// </summary>
        /// <param name="element">A visual drawing element to get the corresponding DXF layer for.</param>
        /// <returns>The corresponding DXF layer of id (or null if their is no corresponding layer or if id is null).</returns>
        DxfLayer GetLayer(VisualDrawingElement element);

        /// <summary>
        /// Retrieves the corresponding DXF layer of a specific visual drawing layer.
        /// </summary>
        /// <param name="layerID">A visual drawing layer to get the corresponding DXF layer for.</param>
        /// <returns>The corresponding DXF layer of id (or null if their is no corresponding layer or if id is null or empty).</returns>
        DxfLayer GetLayer(Guid layerID);
    }
}
