namespace Kernel.StaticConstruction.ModelData
{
    /// <summary>
    /// What a measurement measures: one edge, one beam, or a line of connected beams.
    /// </summary>
    public enum StaticMeasurmentType
    {
        Edge,
        Beam,
        ConnectedBeams
    }
}
