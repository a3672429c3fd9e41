using Kernel.dotnet.Framework;

namespace Framework3D
{
    public enum EOrientation
    {
        Up,
        Down,
        Left,
        Right,
        Both,
        // The same sides under the names the editor's dimension, infill and slope tools use
        // (002): top is up, bottom and back are down, all is both; none is no side.
        Top = Up,
        Bottom = Down,
        All = Both,
        UP = Up,
        DOWN = Down,
        LEFT = Left,
        RIGHT = Right,
        BOTH = Both,
        TOP = Up,
        BOTTOM = Down,
        BACK = Down,
        NONE = -1
    }
}

namespace Framework3D.Geometry
{
    public enum DimensionType
    {
        Wireframe,
        Clearance,
        ForceClearance
    }


    /// <summary>
    /// Values run from 0 to 7 to index an edge end within a node. -1 means the end was not found.
    /// </summary>
    public enum EdgeEndNumberInNode
    {
        EdgeEnd1 = 0,
        EdgeEnd2 = 1,
        EdgeEnd3 = 2,
        EdgeEnd4 = 3,
        EdgeEnd5 = 4,
        EdgeEnd6 = 5,
        EdgeEnd7 = 6,
        EdgeEnd8 = 7,
        EdgeEndUndefined = -1
    }

    /// <summary>
    /// The explicit numbers are the values the enum carries, so changing them changes what every
    /// stored or exchanged value means.
    /// </summary>
    public enum EdgeCutTypeEnum
    {
        Undefined = 0,
        Offset = 11,
        RunningThrough = 12,
        MitreCutWithLeftEdge = 13, TeeButtJointWithLeftEdge = 23,
        MitreCutWithRightEdge = 14,
        TeeButtJointWithRightEdge = 24,
        TeeButJointWithLeftAndRightEdge = 25,
    }

}
