namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// How a surface treatment is applied.
    /// </summary>
    public enum TreatmentMode
    {
    }
}
