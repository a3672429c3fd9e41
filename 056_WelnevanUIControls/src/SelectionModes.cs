namespace Welnevan.UIControls
{
    /// <summary>
    /// When a list view reports a selection change: whenever an item is selected (AlwaysOn), on
    /// every change (OnDemand), or never (Off).
    /// </summary>
    public enum SelectionModes
    {
        AlwaysOn,
        OnDemand,
        Off,
        // The name the library manager uses: one item chosen at a time, reported when chosen.
        SingleSelection = AlwaysOn
    }
}
