namespace FwkEditor3D.Tools
{
    /// <summary>
    /// This is separate from ModelerSegmentOrientation; the values do not map to each other.
    /// </summary>
    public enum Direction
    {
        Horizontal = 0,
        Vertical = 1,
        // The same directions under the names the dimension forms use.
        HORIZONTAL = Horizontal,
        Width = Horizontal,
        Height = Vertical
    }
}
