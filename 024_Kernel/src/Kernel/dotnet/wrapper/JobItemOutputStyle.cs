namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// How a machine outputs job items.
    /// </summary>
    public enum JobItemOutputStyle
    {
    }
}
