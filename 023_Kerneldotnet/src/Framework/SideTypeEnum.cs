namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// Side of a framework on which an infill or composition lies.
    /// </summary>
    public enum SideTypeEnum
    {
    }
}
