namespace Kernel.dotnet.BackWorker
{
    /// <summary>
    /// Called from the kernel with the progress of a background job, in percent.
    /// </summary>
    public delegate void ReportProgressHandler(int percentProgress);
}
