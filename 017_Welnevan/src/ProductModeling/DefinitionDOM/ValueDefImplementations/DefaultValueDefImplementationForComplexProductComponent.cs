using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations
{
    /// <summary>
    /// A complex property left on its default value: the default is a definition (its product is
    /// created) or an entity id (the entity is selected); null gives no product.
    /// </summary>
    public class DefaultValueDefImplementationForComplexProductComponent : ValueDefImplementation
    {
        public DefaultValueDefImplementationForComplexProductComponent(PropertyDefinition owner, object defaultSource)
            : base(owner, defaultSource)
        {
            (defaultSource as ComplexComponentDefinition)?.AssignToProperty(owner);
        }

        public override object CreateProduct(IProductContext parentContext = null, object parameters = null, CreationLevel level = CreationLevel.ConstructAndInit)
        {
            var definition = SourceObject as ComplexComponentDefinition;
            if (definition != null)
                return definition.CreateProduct(parentContext, parameters, level);
            var id = SourceObject as EntityId;
            if (id == null || id.IsNullId)
                return null;
            return Owner.SelectEntity(parentContext ?? Owner.Owner.Library, id, parameters, level);
        }
    }
}
