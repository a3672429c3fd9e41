/*
 * Returns a ProductModelVersion through a single method.
 */
namespace Welnevan.ProductModeling
{
    public interface IProductModelVersionProvider
    {
        ProductModelVersion GetProductModelVersion();
    }
}
