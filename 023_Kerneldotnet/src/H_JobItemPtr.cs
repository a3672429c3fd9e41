namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps a native job item without owning it.
    /// </summary>
    public class H_JobItemPtr : JobItemPtrBase
    {
        public unsafe H_JobItemPtr(H_JobItem* t) : base(t)
        {
        }
    }
}
