namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D
{
    /// <summary>
    /// The symbol a support is drawn with.
    /// </summary>
    public enum StaticSupportDisplayType
    {
        SSDT_FIXED,
        SSDT_PINNED,
        SSDT_MOVABLE
    }
}
