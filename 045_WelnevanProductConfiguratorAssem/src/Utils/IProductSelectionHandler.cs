/*
 * Exposes the currently selected products and lets callers signal that those products have been
 * updated.
 */
using System.Collections.Generic;

namespace Welnevan.ProductConfigurator.Assembling.Utils
{
    public interface IProductSelectionHandler
    {
        IEnumerable<ProductInstance> SelectedProducts { get; }

        void NotifyProductsUpdated();
    }
}
