namespace Velranex
{
    /// <summary>A report configuration of the permanent data.</summary>
    public interface IReport_ConfigurationItem
    {
        int Id { get; }
    }
}
