namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of limit for a channel displacement.
    /// </summary>
    public enum LimitChannelDisplacementType
    {
    }
}
