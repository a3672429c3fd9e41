namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of a static support.
    /// </summary>
    public enum StaticSupportType
    {
    }
}
