using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations
{
    /// <summary>
    /// A reference to an entity by id: the product is the entity selected for the id; the null id
    /// gives no product.
    /// </summary>
    public class ReferenceValueDefImplementation : ValueDefImplementation
    {
        public ReferenceValueDefImplementation(DefinitionSubEntry owner, EntityId id)
            : base(owner, id)
        {
        }

        public EntityId Id => (EntityId)SourceObject;

        public override object CreateProduct(IProductContext parentContext = null, object parameters = null, CreationLevel level = CreationLevel.ConstructAndInit)
        {
            if (Id == null || Id.IsNullId)
                return null;
            var ctx = parentContext ?? Owner.Owner.Library;
            return Owner.SelectEntity(ctx, Id, parameters, level);
        }
    }
}
