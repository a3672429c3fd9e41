namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of a saved picture.
    /// </summary>
    public enum SavedPictureType
    {
        DEFAULT
    }
}
