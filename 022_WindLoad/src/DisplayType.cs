namespace WindLoad
{
    /// <summary>
    /// What the wind-load control is shown for: the Inertie_* values lay it out for the
    /// inertia calculation of a construction, BUILDING, UNIT and ALL for the statics shapes.
    /// </summary>
    public enum DisplayType
    {
        UNKNOWN = -1,
        Inertie_Amadeus,
        Inertie_Window,
        Inertie_Fasade,
        Inertie_Roof,
        BUILDING,
        UNIT,
        ALL
    }
}
