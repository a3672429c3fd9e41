namespace Welnevan.ProductModeling
{
    /// <summary>
    /// Marks what can be registered with a library (managers, metas, document definitions).
    /// </summary>
    public interface IRegistratable
    {
    }
}
