namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Method by which the solar factor is calculated.
    /// </summary>
    public enum SolarFactorMethod
    {
    }
}
