/*
 * A List<T> that also acts as a product component proxy. The constructor casts the untyped handle
 * to the typed list-definition handle, so a handle of another kind throws there, and duplication
 * is handed to the handle's meta.
 */
using System.Collections.Generic;

namespace Welnevan.ProductModeling.DefinitionDOM
{
    public class ProductComponentList<T> : List<T>, IProductComponentProxy<ListDefinition<T>>, IProductComponentProxy, IDuplicatable
    {
        ComponentHandle IProductComponentProxy.Handle => Handle;
        public ComponentHandle<ListDefinition<T>> Handle { get; }

        public ProductComponentList(ComponentHandle handle)
        {
            Handle = (ComponentHandle<ListDefinition<T>>)handle;
        }
        public object Duplicate(DuplicationContext ctx) => Handle.Meta.DuplicateProduct(this, ctx);
    }
}
