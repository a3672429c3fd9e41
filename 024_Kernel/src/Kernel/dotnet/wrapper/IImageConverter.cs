namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// An image that the report generator draws into a frame of the given size in twips.
    /// </summary>
    public interface IImageConverter
    {
        System.Drawing.Image CastTo(System.Drawing.SizeF twips);
    }
}
