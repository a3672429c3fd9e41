namespace Welnevan.UIControls
{
    /// <summary>
    /// An entry that the library and thumbnail lists show: its ID, the name shown under it and
    /// the file name of its icon.
    /// </summary>
    public interface ILibraryElement
    {
        string ID { get; }
        string DisplayName { get; }
        string Icon { get; }
    }
}
