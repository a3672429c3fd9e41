namespace VisualDrawing.CADInterop
{
    using System;

    /// <summary>
    /// Filtering type to enable readding only specific kinds of entities which are contained by the DXF file.
    /// If no filter is given, all readable entities will be read.
    /// </summary>
    [Flags]
#pragma warning disable 1591
    public enum DxfEntityFilter
    {
        /// <summary>
        /// Flags, one bit per entity kind, so kinds can be combined; None means no filter, so all
        /// readable entities are read.
        /// </summary>
        None = 0,
        Hatch = 0x1,
        Circle = 0x2,
        Ellipse = 0x4,
        Polyline2D = 0x8,
        LwPolyline = 0x10,
        Point = 0x20,
        Line = 0x40,
        Arc = 0x80,
        Text = 0x100
    }
#pragma warning restore 1591
}
