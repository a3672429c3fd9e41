namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Group of a part list.
    /// </summary>
    public enum PartListGroup
    {
    }
}
