namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Shape of a fixed glazing.
    /// </summary>
    public enum GlassShape
    {
    }
}
