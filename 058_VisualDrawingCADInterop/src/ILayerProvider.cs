namespace VisualDrawing.CADInterop
{
    /// <summary>
    /// Marks a provider that maps layers between a DXF model and a visual drawing.
    /// </summary>
    public interface ILayerProvider
    {
    }
}
