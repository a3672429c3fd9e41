namespace Welnevan.ProductModeling.DefinitionDOM
{
    /// <summary>
    /// How a sub entry holds its value: the source object (a primitive value, a definition or an
    /// entity id) and how a product is made from it.
    /// </summary>
    public abstract class ValueDefImplementation
    {
        protected ValueDefImplementation(DefinitionSubEntry owner, object sourceObject)
        {
            Owner = owner;
            SourceObject = sourceObject;
        }

        public DefinitionSubEntry Owner { get; private set; }

        public object SourceObject { get; protected set; }

        public abstract object CreateProduct(IProductContext parentContext = null, object parameters = null, CreationLevel level = CreationLevel.ConstructAndInit);

        /// <summary>
        /// Called when the entry stops using this implementation.
        /// </summary>
        public virtual void Detach()
        {
            Owner = null;
        }

        public override string ToString() => string.Format("{0}", SourceObject);
    }
}
