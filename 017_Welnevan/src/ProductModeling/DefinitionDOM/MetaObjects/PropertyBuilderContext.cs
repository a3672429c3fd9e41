/*
 * Collects the property definitions created for one component definition in the order they are
 * added, and returns them as a new array on each read of Result.
 */
using System.Collections.Generic;

namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
public class PropertyBuilderContext
{
    private readonly List<PropertyDefinition> _result = new List<PropertyDefinition>();

    public PropertyBuilderContext(ProductComponentDefinition definition)
    {
        Definition = definition;
    }

    public ProductComponentDefinition Definition { get; }


    internal void AddPropertyDefinition(PropertyDefinition propertyDefinition)
    {
        _result.Add(propertyDefinition);
    }

    internal PropertyDefinition[] Result => _result.ToArray();
}

} // namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
