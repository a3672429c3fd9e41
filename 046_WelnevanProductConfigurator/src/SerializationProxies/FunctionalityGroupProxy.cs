/*
 * Serializable snapshot of a functionality group: its definition's functionality flags stored as
 * an array, and a ProductProxy for each child product, which in turn proxies that child's own
 * groups.
 */
using System.Linq;
using System.Collections.Generic;
using Welnevan.Serialization.Attributes;

namespace Welnevan.ProductConfigurator.SerializationProxies
{
    /// <summary>
    /// This class prepares the funcionality group for serialization
    /// </summary>
    public class FunctionalityGroupProxy
    {
        [Child("ChildProducts")]
        List<ProductProxy> _childProducts;

        [Child("Mask")]
        FunctionalityFlags[] _mask;

        public FunctionalityFlags Mask
        {
            // ORs the stored flags into one value; an empty array gives FunctionalityFlags.None,
            // and [A, B] gives A | B.
            get { return _mask.Aggregate(FunctionalityFlags.None, (flags, e) => flags | e); }
        }

        public IEnumerable<ProductProxy> Children
        {
            get { return _childProducts; }
        }

        protected FunctionalityGroupProxy()
        {
        }

        public FunctionalityGroupProxy(FunctionalityGroupInstance group)
        {
            _mask = group.DefinitionGroup.GetFunctionalityTypesArray();
            _childProducts = group.ChildProducts.Select(e => new ProductProxy(e)).ToList();
        }

     
    }
}
