namespace Presentation.StaticConstruction.View3d
{
    /// <summary>
    /// What the statics view shows: the construction (framework) with its loads, measurements
    /// and supports, or the calculated results, with or without the supports and values.
    /// </summary>
    public enum ViewControlMode
    {
        None,
        Framework,
        FrameworkWithoutSupports,
        Results,
        ResultsWithoutSupports,
        ResultsWithoutValues,
        ResultsWithoutValuesAndSupports,
        /// <summary>The result view alone (for report pictures).</summary>
        ResultsRaw
    }
}
