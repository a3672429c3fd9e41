/*
 * Product agent that maps a wireframe element to its ProductElement to expose that element's
 * parameters and product. It maps products back to owners through their Tag, and it turns
 * parameter-change notices into product invalidation.
 */
using Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils;
using Welnevan.ProductConfigurator;
using Welnevan.Wireframe;
using Welnevan.RubyScripting.ParameterManagement;

namespace RenviRen.Common
{
    public class WireframeProductAgent : BasicProductAgent
    {
        public static readonly WireframeProductAgent Instance = new WireframeProductAgent();

        public override ParameterInstanceCollection ProductOwner2RootParameters(object productOwner)
        {
            return GetProductElement(productOwner).Parameters;
        }

        /// <summary>
        /// Prefers the element's valid ProductElementResource and falls back to a "ProductElement"
        /// data entry; returns null when neither exists.
        /// </summary>
        private static ProductElement GetProductElement(object productOwner)
        {
            var we = (WireframeElement)productOwner;
            var pr = (ProductElementResource)we.ResourceCollection.ValidResource;
            ProductElement pe = null;
            if (pr != null)
                pe = pr.ProductElement;
            else if (we.Data.ContainsKey("ProductElement"))
                pe = we.Data["ProductElement"] as ProductElement;
            return pe;
        }

        public override ProductInstance ProductOwner2RootProduct(object productOwner)
        {
            return GetProductElement(productOwner).Product;
        }

        public override object RootProduct2ProductOwner(ProductInstance rootProduct)
        {
            // Depends on ProductElement.Update having set the product's Tag.
            return ((ProductElement)rootProduct.Tag).PersistentProductOwner;
        }

        public override void NotifyProductParameterChanged(ProductReference productReference)
        {
            // Marks the update-manager view for refresh so the product is rebuilt.
            GetProductElement(productReference.Owner).InvalidateProduct();
        }
    }
}
