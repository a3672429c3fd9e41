namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// The LCA material indicators of an EPD.
    /// </summary>
    public class LCAMaterialIndicator : ContextBase
    {
        public unsafe LCAMaterialIndicator(H_EPD_Collection* t)
            : base(t)
        {
        }
    }
}
