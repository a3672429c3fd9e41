namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// A bitmap shown in a report.
    /// </summary>
    public class ImageBitmap
    {
        public void Release()
        {
        }
    }
}
