/*
 * Defines the product tree building functionality; for each functionality group instance it
 * creates a ProductTreeBuilder bound to this definition and that group.
 */
using Welnevan.ProductConfigurator.SerializationProxies;

namespace Welnevan.ProductConfigurator.ProductTreeBuilding
{
    public class ProductTreeBuilderDefinition : FunctionalityDefinition
    {
        public ProductTreeBuilderDefinition()
            : base(FunctionalityFlags.ProductTreeBuilding)
        {
            
        }

        protected internal override FunctionalityInstance CreateFunctionalityInstance(FunctionalityGroupInstance group)
        {
            return new ProductTreeBuilder(this, group);
        }
    }
}
