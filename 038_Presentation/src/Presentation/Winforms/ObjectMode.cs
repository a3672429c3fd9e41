namespace Presentation.Winforms
{
    /// <summary>
    /// Kind of the objects an ErrorPanel lists errors of, as the int of its Objects entries; the
    /// framework gives 0 for edges, 1 for vertices and 2 for faces.
    /// </summary>
    public enum ObjectMode
    {
        ALL = -1
    }
}
