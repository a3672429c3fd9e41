namespace Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations
{
    /// <summary>
    /// A property left on its default value of a simple type: the product is the default value.
    /// </summary>
    public class BasicDefaultValueDefImplementation : ValueDefImplementation
    {
        public BasicDefaultValueDefImplementation(PropertyDefinition owner, object defaultValue)
            : base(owner, defaultValue)
        {
        }

        public override object CreateProduct(IProductContext parentContext = null, object parameters = null, CreationLevel level = CreationLevel.ConstructAndInit)
        {
            return SourceObject;
        }
    }
}
