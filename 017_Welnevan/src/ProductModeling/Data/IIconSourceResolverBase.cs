/*
 * Maps an owner object to an icon source, with both typed as object.
 */
namespace Welnevan.ProductModeling.Data
{
    public interface IIconSourceResolverBase
    {
        object GetIconSource(object iconOwner);
    }
}
