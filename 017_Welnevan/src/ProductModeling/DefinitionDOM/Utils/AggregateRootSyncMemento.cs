using System.Collections.Generic;
using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling.DefinitionDOM.Utils
{
    /// <summary>
    /// Takes the sub-products that the root creation context holds out of it while the
    /// definition of an aggregate root is written back from its product, and puts them back
    /// afterwards, so products materialized by that round trip do not end up owned twice.
    /// </summary>
    internal class AggregateRootSyncMemento
    {
        private readonly ProductCreationContext _root;
        private List<KeyValuePair<EntityId, object>> _subproducts;

        public AggregateRootSyncMemento(ProductCreationContext context)
        {
            _root = context.Root;
        }

        public void Collect()
        {
            _subproducts = _root.TakeSubproducts();
        }

        public void Restore()
        {
            _root.RestoreSubproducts(_subproducts);
        }
    }
}
