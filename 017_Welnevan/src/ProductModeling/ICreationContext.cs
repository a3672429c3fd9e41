namespace Welnevan.ProductModeling
{
    /// <summary>
    /// Marks an object that products are created in (an evaluation, an update, a creation
    /// context); it is handed through the creation calls as it is.
    /// </summary>
    public interface ICreationContext
    {
    }
}
