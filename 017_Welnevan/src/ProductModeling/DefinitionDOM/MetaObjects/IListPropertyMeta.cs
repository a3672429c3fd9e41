/*
 * Meta information for a list property: the list class meta, the value option for its items, and a
 * factory that builds a reference value implementation from a list item and a source object.
 */
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations;

namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
    public interface IListPropertyMeta
    {
        ListClassMeta ValueClassMeta { get; }

        ValueOption ItemValueOption { get; }

        ValueDefImplementation CreateReferenceValueDefImplementation(
            ListDefinitionItem item,
            object source
        );
    }
}
