namespace Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations
{
    /// <summary>
    /// A value given in place: the product is the value itself.
    /// </summary>
    public class StaticValueDefImplementation<T> : ValueDefImplementation
    {
        public StaticValueDefImplementation(DefinitionSubEntry owner, T value)
            : base(owner, value)
        {
        }

        public T Value => (T)SourceObject;

        public override object CreateProduct(IProductContext parentContext = null, object parameters = null, CreationLevel level = CreationLevel.ConstructAndInit)
        {
            return SourceObject;
        }
    }
}
