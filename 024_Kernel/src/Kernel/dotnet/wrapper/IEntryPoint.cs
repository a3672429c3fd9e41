namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// An object the report generator starts from (the job, a machine, a drawing); it releases
    /// the wrappers it has built when the report closes.
    /// </summary>
    public interface IEntryPoint
    {
        void ReleaseComponents();
    }
}
