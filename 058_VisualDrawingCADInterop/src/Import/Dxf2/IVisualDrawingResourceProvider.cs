namespace VisualDrawing.CADInterop.Import.Dxf2
{
    using WW.Cad.Model;
    using WW.Cad.Model.Entities;
    using Welnevan.Math.LinearAlgebra;
    using Graphics;

    /// <summary>
    /// Enable to get visual drawing resources which correspond to the semantics represented by a given DXF entity.
    /// </summary>
    public interface IVisualDrawingResourceProvider
    {
        /// <summary>
        /// Gets the visual drawing factory which is used to create the visual drawing elements and resources etc.
        /// </summary>
        VisualDrawingFactory Factory { get; }
        /// <summary>
        /// Gets or sets the configuration of the conversion parameters and options.
        /// </summary>
        ImportConfiguration Configuration { get; set; }

        /// <summary>
        /// Returns a visual drawing pen which corresponds to the semantics represented by a DXF entity.
        /// </summary>
        /// <param name="entity">The DXF entity.</param>
        /// <returns>A visual drawing pen which corresponds to the semantics represented by entity.</returns>
        VisualPen GetPen(DxfEntity entity);

        /// <summary>
        /// Returns a visual drawing brush which corresponds to the semantics represented by a DXF entity.
        /// </summary>
        /// <param name="entity">The DXF entity.</param>
        /// <returns>A visual drawing brush which corresponds to the semantics represented by entity.</returns>
        VisualBrush GetBrush(DxfEntity entity);

        /// <summary>
        /// Returns a visual drawing font which corresponds to the semantics represented by a DXF entity.
        /// </summary>
        /// <param name="entity">The DXF entity.</param>
        /// <returns>A visual drawing font which corresponds to the semantics represented by entity.</returns>
        VisualFont GetFont(DxfEntity entity);

        /// <summary>
        /// Returns a visual drawing vector which corresponds to the semantics represented by a DXF colour.
        /// </summary>
        /// <param name="color">The DXF colour.</param>
        /// <param name="alpha">The specific alpha value between 0-255.</param>
        /// <returns>A visual drawing vector which corresponds to the semantics represented by color.</returns>
        Vect4 GetColor(Color color, byte alpha = 255);

        /// <summary>
        /// Returns a visual drawing vector which corresponds to the semantics represented by a DXF entity's colour.
        /// </summary>
        /// <param name="color">The DXF entity's colour.</param>
        /// <param name="alpha">The specific alpha value between 0-255.</param>
        /// <returns>A visual drawing vector which corresponds to the semantics represented by color.</returns>
        Vect4 GetColor(EntityColor color, byte alpha = 255);

        /// <summary>
        /// Returns a visual drawing resource which corresponds to the semantics represented by a DXF entity.
        /// </summary>
        /// <param name="entity">The DXF entity.</param>
        /// <returns>A visual drawing resource which corresponds to the semantics represented by entity.</returns>
        VisualGraphicsResource GetResource(DxfEntity entity);
    }
}
