namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// The structural role of a framework node; stored as one byte.
    /// </summary>
    public enum NodeClassEnum : byte
    {
        Unknown
    }
}
