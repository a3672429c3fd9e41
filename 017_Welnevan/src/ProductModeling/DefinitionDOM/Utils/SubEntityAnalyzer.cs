/*
 * Walks all sub-definitions below a root and counts the sub-entity components by class and id. It
 * then reports one RedundantSubEntityError, with its count, for each pair seen more than once.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.Errors;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;

namespace Welnevan.ProductModeling.DefinitionDOM.Utils
{
    /// <summary>
    /// Reports every sub-entity id that stands more than once in an aggregate root, per class.
    /// </summary>
    public class SubEntityAnalyzer
    {
        private readonly IRepositoryErrorAggregator _errorAggregator;

        public SubEntityAnalyzer(IRepositoryErrorAggregator errorAggregator)
        {
            _errorAggregator = errorAggregator;
        }

        public void Run(ProductComponentDefinition rootDefinition)
        {
            var counts = new Dictionary<(ClassMeta, EntityId), int>();
            // The visited set is shared by the whole walk, so each definition object is yielded
            // once even when several paths or a cycle lead to it; only distinct objects that share
            // class and id count as duplicates.
            foreach (var definition in EnumerateSubDefinitions(rootDefinition, new HashSet<ComplexComponentDefinition>()))
            {
                var component = definition as ProductComponentDefinition;
                if (component == null || !component.Meta.IsSubEntity || component.Id == null || component.Id.IsNullId)
                    continue;
                // The cast throws InvalidCastException if a sub-entity's Meta is not a ClassMeta.
                var key = ((ClassMeta)component.Meta, component.Id);
                counts[key] = counts.TryGetValue(key, out var n) ? n + 1 : 1;
            }
            foreach (var entry in counts.Where(c => c.Value > 1))
                _errorAggregator.Report(new RedundantSubEntityError(entry.Key.Item1, entry.Key.Item2, rootDefinition.Meta, rootDefinition.Id, entry.Value));
        }

        private static IEnumerable<ComplexComponentDefinition> EnumerateSubDefinitions(ComplexComponentDefinition definition, HashSet<ComplexComponentDefinition> visited)
        {
            foreach (var entry in definition.SubEntries)
            {
                var sub = entry.Implementation?.SourceObject as ComplexComponentDefinition;
                // An entry with no implementation, or whose source is not a complex definition, is
                // skipped along with its subtree.
                if (sub == null || !visited.Add(sub))
                    continue;
                yield return sub;
                foreach (var nested in EnumerateSubDefinitions(sub, visited))
                    yield return nested;
            }
        }
    }
}
