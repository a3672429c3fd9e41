namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of a part.
    /// </summary>
    public enum PartType
    {
    }
}
