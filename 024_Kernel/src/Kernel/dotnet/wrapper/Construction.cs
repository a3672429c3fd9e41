namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// A construction of the job; the wrappers it builds are released with ReleaseComponents.
    /// </summary>
    public class Construction : NativeConstruction
    {
        public unsafe Construction(H_Construction* t)
            : base(t)
        {
        }

        public virtual void ReleaseComponents()
        {
        }
    }
}
