namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// Order in which the nodes of a node type are numbered.
    /// </summary>
    public enum NodeNumberingMode
    {
        AntiClockwiseNumbering
    }
}
