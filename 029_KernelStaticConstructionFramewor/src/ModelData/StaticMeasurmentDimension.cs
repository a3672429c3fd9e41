namespace Kernel.StaticConstruction.ModelData
{
    /// <summary>
    /// The data of a measurement's scene dimension: the measurement's id, by which picking the
    /// dimension finds the measurement.
    /// </summary>
    public class StaticMeasurmentDimension
    {
        public StaticMeasurmentDimension(int id)
        {
            ID = id;
        }

        public int ID { get; private set; }
    }
}
