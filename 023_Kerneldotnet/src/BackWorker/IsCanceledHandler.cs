namespace Kernel.dotnet.BackWorker
{
    /// <summary>
    /// Called from the kernel to ask whether the background job was cancelled.
    /// </summary>
    public delegate bool IsCanceledHandler();
}
