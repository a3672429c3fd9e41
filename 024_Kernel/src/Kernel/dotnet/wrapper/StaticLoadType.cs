namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of a static load.
    /// </summary>
    public enum StaticLoadType
    {
    }
}
