namespace VisualDrawing.CADInterop
{
    /// <summary>
    /// Known CAD file formats.
    /// </summary>
    public enum CADFileFormat
    {
        /// <summary>
        /// The "Data exchange file format" (*.dxf), developed by Autodesk.
        /// </summary>
        Dxf,
        /// <summary>
        /// The "drawing file format" (*.dwg), the native file format for Autodesk AutoCAD.
        /// </summary>
        Dwg,
        /// <summary>
        /// The "Portable Document Format" (*.pdf)
        /// </summary>
        Pdf
    }
}
