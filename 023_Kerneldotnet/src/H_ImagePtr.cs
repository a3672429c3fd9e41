namespace Kernel.dotnet
{
    /// <summary>
    /// Owns a native image created for an article; Release frees it.
    /// </summary>
    public class H_ImagePtr : ImageHandle
    {
        public unsafe H_ImagePtr(HP_Image* t) : base((H_Image*)t)
        {
        }
    }
}
