/*
 * Moves state between a product and a parameters object in both directions, with an
 * IProductContext on each call. TParameters is contravariant.
 */
namespace Welnevan.ProductModeling
{
    public interface IUseCustomParameters<in TParameters>
    {
        void Product2Parameters(
            IProductContext             ctx,
            TParameters                 parameters
        );


        void Parameters2Product(
            IProductContext             ctx,
            TParameters                 parameters
        );
    }
}
