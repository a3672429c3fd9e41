namespace VisualDrawing.CADInterop
{
    /// <summary>
    /// Enum type to distinguish between the original event direction and the synchronised event direction.
    /// </summary>
    public enum CADEventDirection
    {
        /// <summary>
        /// Synchronised events are triggered, but no (Dxf2VisualDrawing or VisualDrawing2Dxf) synchronisation is started.
        /// </summary>
        None = 0,
        /// <summary>
        /// Normal direction (no synchron). The event triggers an event in the other domain (Dxf2VisualDrawing).
        /// </summary>
        VisualDrawing2Dxf = 1,
        /// <summary>
        /// Reverse direction (Defined by Root). The event triggers an event in the other domain (VisualDrawing2Dxf).
        /// </summary>
        Dxf2VisualDrawing = 2,
    }
}
