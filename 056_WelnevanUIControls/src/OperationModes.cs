namespace Welnevan.UIControls
{
    /// <summary>
    /// Whether a list view reports a double click on an item (DoubleClick) or not.
    /// </summary>
    public enum OperationModes
    {
        SingleClick,
        DoubleClick,
        Normal,
        StandAlone,
        // The name the RenviRen content container uses for the library beside the 3-D view.
        Library = Normal
    }
}
