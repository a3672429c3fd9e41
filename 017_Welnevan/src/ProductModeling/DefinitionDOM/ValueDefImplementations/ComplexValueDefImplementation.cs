namespace Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations
{
    /// <summary>
    /// A definition owned by the entry: the product is created from the definition.
    /// </summary>
    public class ComplexValueDefImplementation<TDefinition> : ValueDefImplementation where TDefinition : ComplexComponentDefinition
    {
        public ComplexValueDefImplementation(DefinitionSubEntry owner, TDefinition definition)
            : base(owner, definition)
        {
        }

        public TDefinition Definition => (TDefinition)SourceObject;

        public override object CreateProduct(IProductContext parentContext = null, object parameters = null, CreationLevel level = CreationLevel.ConstructAndInit)
        {
            return Definition.CreateProduct(parentContext, parameters, level);
        }
    }
}
