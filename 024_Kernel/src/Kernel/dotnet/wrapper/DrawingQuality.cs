namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Quality of a drawing image.
    /// </summary>
    public enum DrawingQuality
    {
        DEFAULT
    }
}
