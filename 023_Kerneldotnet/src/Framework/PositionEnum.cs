namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// Alignment of an edge or infill against its insert line; stored as one byte in a framework.
    /// </summary>
    public enum PositionEnum : byte
    {
        UndefinedPosition,
        Before,
        Center,
        After
    }
}
