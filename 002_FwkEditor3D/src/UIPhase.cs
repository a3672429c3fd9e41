/*
 * Editor interaction phases with fixed numbers.
 */
namespace FwkEditor3D
{
    public enum UIPhase
    {
        /// <summary>
        /// None is zero, the default value.
        /// </summary>
        None = 0,

        VerandaBlock = 1,
        PergolaBlock = 2,

        Tool = 3,
        FaceDivision = 4,

        ScriptTest = 5,

        Edge = 6,
        ColinearEdge = 7,
        Node = 8,
        Infill = 9,

        CurtainWall = 10,
        /// <summary>
        /// Tool is 3, separate from the edge, node and infill phases at 6 to 9.
        /// </summary>
        Executed = 11,
        SlopeTool = 12,
        VerticalCut = 13,
        VerticalCutSegment = 14,

        /// <summary>
        /// The horizontal cut values follow the vertical cut pair at 13 and 14.
        /// </summary>
        HorizontalCut = 15,
        HorizontalCutSegment = 16,
    }
}
