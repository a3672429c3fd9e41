namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of section minimum and maximum values.
    /// </summary>
    public enum SectionMinMaxValuesType
    {
    }
}
