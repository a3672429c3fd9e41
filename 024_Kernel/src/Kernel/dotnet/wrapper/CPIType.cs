namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of internal pressure coefficient of a wind load calculation.
    /// </summary>
    public enum CPIType
    {
    }
}
