namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Country whose wind and snow load standard applies.
    /// </summary>
    public enum Country
    {
    }
}
