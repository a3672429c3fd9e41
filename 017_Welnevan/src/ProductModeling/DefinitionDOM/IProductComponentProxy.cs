/*
 * A proxy exposes a ComponentHandle. The generic form hides it with a ComponentHandle of
 * TDefinition.
 */
using Welnevan.ProductModeling;

namespace Welnevan.ProductModeling.DefinitionDOM
{
    public interface IProductComponentProxy : IDuplicatable
    {
        ComponentHandle Handle { get; }

    }

    public interface IProductComponentProxy<TDefinition> : IProductComponentProxy, IDuplicatable
        where TDefinition : ComplexComponentDefinition
    {
        new ComponentHandle<TDefinition> Handle { get; }

    }
}
