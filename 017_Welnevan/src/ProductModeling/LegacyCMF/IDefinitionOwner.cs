/*
 * Anything that exposes a definition object.
 */
namespace Welnevan.ProductModeling.LegacyCMF
{
    public interface IDefinitionOwner
    {
        // Returns the definition
        object Definition { get; }
    }
}
