namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Position of an image in its frame.
    /// </summary>
    public enum ImagePosition
    {
        CENTER
    }
}
