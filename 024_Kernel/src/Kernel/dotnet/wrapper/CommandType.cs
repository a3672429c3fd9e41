namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of a construction command.
    /// </summary>
    public enum CommandType
    {
    }
}
