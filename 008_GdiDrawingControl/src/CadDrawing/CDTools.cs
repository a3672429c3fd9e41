namespace GdiDrawingControl.CadDrawing
{
    /// <summary>
    /// CD Tools
    /// </summary>
    public enum CDTools
    {
        Selection,
        /// <summary>
        /// The selection tool under the name the main tool uses.
        /// </summary>
        Select = Selection,

        Arc,
        Line,
        StretchLine,
        DivideLine,
        ArbitraryAngleLine,
        ParallelLine,
        PerpendicularLine,
        BendSegment,
        Polyline,
        BendPolylineEdge,
        BendPolygonEdge,
        DividePolylineEdge,
        DividePolygonEdge,
        MovePolylineVertex,
        MovePolygonVertex,
        Polygon,
        PolygonHole,
        Picture,

        Translate,
        Rotate,
        Mirror,

        ExtendOrSplitLines,
        /// <summary>
        /// Tool that removes one hole from a shape, undoable through RemoveHoleCommand.
        /// </summary>
        RemoveHole
    }
}
