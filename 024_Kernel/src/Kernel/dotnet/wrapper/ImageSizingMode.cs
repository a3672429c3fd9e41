namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// How an image is sized in its frame.
    /// </summary>
    public enum ImageSizingMode
    {
        NORMAL,
        ZOOMED
    }
}
