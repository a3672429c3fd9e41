namespace Kernel.dotnet
{
    public unsafe partial class PartHandle
    {
        /// <summary>
        /// The part belongs to its part list; the wrapper frees nothing.
        /// </summary>
        public virtual void Release()
        {
        }
    }
}
