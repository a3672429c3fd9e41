namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// Orientation of the blades of a louvre infill.
    /// </summary>
    public enum BladeOrientationEnum
    {
        None,
        FRP,
        FBRS,
        FRP_J90,
        FBRS_J90
    }
}
