using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations;

namespace Welnevan.ProductModeling.DefinitionDOM
{
    /// <summary>
    /// The definition of a property whose value is a product component: besides the default and
    /// static values it may refer to an entity by id.
    /// </summary>
    public class ComplexPropertyDefinition<TProduct> : PropertyDefinition<TProduct>
    {
        public ComplexPropertyDefinition(ProductComponentDefinition owner, PropertyMeta meta) : base(owner, meta) { }

        /// <summary>
        /// The source is an id, an id string, a definition or a product with an id; null or none
        /// of these is the null id (a dangling reference).
        /// </summary>
        internal override ValueDefImplementation CreateValueDefImplementation_For_ReferenceValueOption(object source)
        {
            var id = EntityId.TryConvertFrom(source)
                     ?? (source as ProductComponentDefinition)?.Id
                     ?? source?.TryGetId()
                     ?? EntityId.NullId;
            return new ReferenceValueDefImplementation(this, id);
        }
    }
}
