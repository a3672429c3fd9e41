namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Method by which the U-value is calculated.
    /// </summary>
    public enum UValueMethod
    {
    }
}
