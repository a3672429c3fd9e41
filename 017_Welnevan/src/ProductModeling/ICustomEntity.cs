/*
 * An entity that supplies its own icon source and localizable display name.
 */
using Welnevan.ProductModeling.DefinitionDOM;

namespace Welnevan.ProductModeling
{
    public interface ICustomEntity : ICanBeEntity
    {
        object GetIconSource();
        ILocalizableString GetDisplayName();
    }
}
