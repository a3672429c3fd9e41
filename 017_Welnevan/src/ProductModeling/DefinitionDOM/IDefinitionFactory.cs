/*
 * Creates a complex component definition of the requested type, optionally under an owner
 * DefinitionSubEntry that defaults to null.
 */
namespace Welnevan.ProductModeling.DefinitionDOM
{
    public interface IDefinitionFactory
    {
        TDefinition Create<TDefinition>(
            DefinitionSubEntry                  ownerEntry      = null
        )
        where TDefinition : ComplexComponentDefinition
        ;
    }
}
