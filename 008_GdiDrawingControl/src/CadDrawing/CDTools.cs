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
        RemoveHole,

        /// <summary>
        /// The dimension and measuring tools of the RenviRen 2D phase.
        /// </summary>
        CustomDim,
        CustomDimAngle,
        Measure,

        // The names the RenviRen drawing tool bars use.
        None = Selection,
        CDToolNone = Selection,
        CDToolLine = Line,
        CDToolPolygon = Polygon,
        CDToolCut = ExtendOrSplitLines,
        CDToolMove = Translate,
        CDToolRotate = Rotate,
        CDToolMirror = Mirror,
        PerpendicularTool = PerpendicularLine
    }
}
