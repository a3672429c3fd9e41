namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// The kind of framework element a type, an edit or a selection is about. Edge and Vertex are
    /// the names some callers give EDGE and NODE.
    /// </summary>
    public enum ElementTypeEnum
    {
        NODE,
        EDGE,
        FACE,
        INFILL,
        Edge = EDGE,
        Vertex = NODE
    }
}
