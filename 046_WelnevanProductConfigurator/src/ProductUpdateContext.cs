/*
 * Takes a snapshot of one product's children keyed by InstanceName; if two children share a name,
 * the last one wins, and later changes to Children are not seen.
 */
using System.Collections.Generic;

namespace Welnevan.ProductConfigurator
{
    internal class ProductUpdateContext
    {
        public IDictionary<string, ProductInstance> ChildMap { get; private set; }

        public ProductInstance Product { get; private set; }

        public ProductUpdateContext(ProductInstance product)
        {
            Product = product;
            ChildMap = new Dictionary<string, ProductInstance>();
            foreach (ProductInstance child in Product.Children)
                ChildMap[child.InstanceName] = child;
        }
    }
}
