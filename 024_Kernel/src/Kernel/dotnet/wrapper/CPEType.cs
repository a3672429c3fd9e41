namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of external pressure coefficient of a wind load calculation.
    /// </summary>
    public enum CPEType
    {
    }
}
