namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of a wind load zone.
    /// </summary>
    public enum WindLoadZoneType
    {
    }
}
