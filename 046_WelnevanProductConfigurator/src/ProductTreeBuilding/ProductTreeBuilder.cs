/*
 * Builds a functionality instance from a ProductTreeBuilderDefinition and a group, and can copy
 * itself through a duplication context.
 */
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.ProductTreeBuilding
{
    public class ProductTreeBuilder : FunctionalityInstance
    {
        public ProductTreeBuilder (ProductTreeBuilderDefinition definition, FunctionalityGroupInstance group) : base(definition, group) {}

        protected internal override FunctionalityInstance Duplicate(DuplicationContext context)
        {
            // The copy reuses the same definition but takes the group that context.Duplicate
            // returns; the cast throws if Definition is not a ProductTreeBuilderDefinition.
            return new ProductTreeBuilder((ProductTreeBuilderDefinition)Definition, context.Duplicate(Group));
        }
    }
}
