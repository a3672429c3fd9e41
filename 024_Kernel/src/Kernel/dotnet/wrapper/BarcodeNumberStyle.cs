namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// How a machine prints bar code numbers.
    /// </summary>
    public enum BarcodeNumberStyle
    {
    }
}
