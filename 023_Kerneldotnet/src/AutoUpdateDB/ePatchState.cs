namespace Kernel.dotnet.AutoUpdateDB
{
    /// <summary>
    /// State of a database update patch.
    /// </summary>
    public enum ePatchState
    {
    }
}
