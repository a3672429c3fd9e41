namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of an address.
    /// </summary>
    public enum AddressType
    {
    }
}
