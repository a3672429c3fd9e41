namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of a surface finish.
    /// </summary>
    public enum SurfaceType
    {
    }
}
