namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Side from which a drawing is seen.
    /// </summary>
    public enum DrawingOrientation
    {
        DEFAULT,
        INSIDE,
        OUTSIDE
    }
}
