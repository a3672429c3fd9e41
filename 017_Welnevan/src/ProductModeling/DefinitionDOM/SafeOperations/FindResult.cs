/*
 * Holds one referring definition, the definition it refers to, and the references found between
 * them.
 */
using Welnevan.DebugUtils;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.ProductModeling.DefinitionDOM.SafeOperations
{
public class FindResult
{
    public ProductComponentDefinition Referrer { get; }
    public ProductComponentDefinition Referred { get; }
    public readonly List<IReferenceBetweenAggregateRoots> References = new List<IReferenceBetweenAggregateRoots>();

    internal FindResult(ProductComponentDefinition referrer, ProductComponentDefinition referred)
    {
        Referrer = referrer;
        Referred = referred;
    }

    internal DefinitionSubEntry[] BuildSubEntryChain(IList<string> propertyNameChain)
    {
        ComplexComponentDefinition origin = this.Referrer;
        DefinitionSubEntry[] resultChain = new DefinitionSubEntry[propertyNameChain.Count];

        for (int i = 0; i < propertyNameChain.Count; i++)
        {
            // First() throws if no sub-entry has the name; every step except the last descends
            // into that entry's complex definition, e.g. [Engine, Power] finds Engine on the
            // referrer, then Power on the engine's definition.
            resultChain[i] = origin.SubEntries.First(se => se.FriendlyName.Equals(propertyNameChain[i]));
            if (i < propertyNameChain.Count - 1)
            {
                origin = resultChain[i].GetSourceAs<ComplexComponentDefinition>();
            }
        }

        return resultChain;
    }

    public override string ToString()
    {
        // E.g. a referrer with two references prints as its own text followed by ", ^2".
        return $"{Referrer}, ^{References.Count}";
    }
}
}
