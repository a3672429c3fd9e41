namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// Which end of an edge meets a node.
    /// </summary>
    public enum EdgeEndEnum
    {
        None,
        BeginEdge,
        EndEdge,
        StartEnd,
        EndEnd,
        UndefEnd
    }
}
