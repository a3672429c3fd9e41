namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of material of an EPD entry.
    /// </summary>
    public enum MaterialType
    {
    }
}
