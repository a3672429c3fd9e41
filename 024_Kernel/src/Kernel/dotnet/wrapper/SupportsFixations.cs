namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// The supports and fixations of a shape model; a new one holds none.
    /// </summary>
    public class SupportsFixations : SupportsFixationsHandle
    {
        public SupportsFixations()
        {
        }

        public unsafe SupportsFixations(H_SupportsFixations* t)
            : base(t)
        {
        }
    }
}
