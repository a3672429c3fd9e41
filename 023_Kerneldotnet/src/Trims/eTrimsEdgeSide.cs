namespace Kernel.dotnet.Trims
{
    /// <summary>
    /// The side of an edge a trims group lies on, as the kernel gives it; its name completes the
    /// TRIMS configuration key of a variable trims code.
    /// </summary>
    public enum eTrimsEdgeSide
    {
        _OUTSIDE,
        _INSIDE
    }
}
