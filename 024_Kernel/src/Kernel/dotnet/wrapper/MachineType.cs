namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of a machine.
    /// </summary>
    public enum MachineType
    {
    }
}
