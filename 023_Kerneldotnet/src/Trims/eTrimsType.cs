namespace Kernel.dotnet.Trims
{
    /// <summary>
    /// Trims categories, in the order of the trims viewer's lists.
    /// </summary>
    public enum eTrimsType
    {
        _WINDOW_CILL,
        _COVER,
        _FLASHING,
        _MIDDLE_TRIMS,
        _WALL
    }
}
