namespace Welnevan.ProductModeling.Data
{
    /// <summary>
    /// Resolves the icon of the instances of one type.
    /// </summary>
    public interface IIconSourceResolver<T> : IIconSourceResolverBase where T : class
    {
    }
}
