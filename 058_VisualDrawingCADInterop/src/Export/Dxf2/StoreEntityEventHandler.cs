namespace VisualDrawing.CADInterop.Export.Dxf2
{
    using WW.Cad.Model.Entities;

    /// <summary>
    /// Handler type of an event which is thrown, when a DXF entity was generated.
    /// </summary>
    /// <param name="entity">The DXF entity which was generated.</param>
    public delegate bool StoreEntityEventHandler(DxfEntity entity);
}
