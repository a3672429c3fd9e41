/*
 * Walks a component definition's sub-entries depth first and gathers handles for the aggregate
 * roots they reference. It then adds handles for the custom references that its product component
 * meta reports. Results build up in ChildAGRs across calls, since nothing here clears the set. A
 * stack holds the chain of sub-entries from the root down to the current one, so each handle
 * records the path by which it was reached.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.ProductModeling.DefinitionDOM.SafeOperations;

namespace Welnevan.ProductModeling.DefinitionDOM
{
	public class ChildAggregateRootCollector
	{
		public HashSet<ARGHandle> ChildAGRs { get; } = new HashSet<ARGHandle>();

		/// <summary>
		/// Each sub-entry is pushed when it is visited and popped afterwards, so the entry being
		/// visited is always on top.
		/// </summary>
		private readonly Stack<DefinitionSubEntry> _subEntryPath = new Stack<DefinitionSubEntry>();

		public void CollectChildAggregateRoots(ComplexComponentDefinition def)
		{
			CollectFromSubEntries(def);
			CollectEverythingElse(def);
		}

		private void CollectFromSubEntries(ComplexComponentDefinition def)
		{
			foreach (var subEntry in def.SubEntries)
			{
				_subEntryPath.Push(subEntry);

				if (subEntry.DeclaredValueClassMeta is ListClassMeta)
				{
					CollectFromSubEntries(subEntry.GetSourceAs<ListDefinition>());
				}
				else if (subEntry.DeclaredValueClassMeta.IsAggregateRootOrSubtype)
				{
					TryAddHandle(subEntry);
				}
				else
				{
					// Entries of any other type are walked into only when their source is a
					// complex definition; plain values end the walk here.
					var complexSoureC = subEntry.TryGetSourceAs<ComplexComponentDefinition>();
					if (complexSoureC != null)
						{ CollectFromSubEntries(complexSoureC); }
				}

				_subEntryPath.Pop();
			}
		}

		private void CollectEverythingElse(ComplexComponentDefinition def)
		{
			var prodCTmeta = def.Meta as ProductComponentClassMeta;
			if (prodCTmeta == null)
				{ return; }

			var id = ProxyTools.GetId(def);
			var registry = def.Library.MetaObjectRegistry;
			var customRefs = prodCTmeta.GetCustomReferences(id);

			// We create Handles for custom references and collect them.
			foreach (IReferenceBetweenAggregateRoots reference in customRefs)
			{
				var cRefHandle = new ARGHandle(registry.GetClassMeta(reference.NameOfReferredARBaseType),
					reference.ReferredId, reference);
				ChildAGRs.Add(cRefHandle);
			}
		}

		private void TryAddHandle(DefinitionSubEntry subEntry)
		{
			var referenceId = subEntry.Implementation.SourceObject as EntityId;
			// Only reference-valued entries whose id is present and not the null id produce a
			// handle; static values and unset references are skipped.
			if (subEntry.CurrentValueOption.Kind == ValueOptionKind.Reference && referenceId != null && !referenceId.IsNullId)
			{
				// A stack enumerates from top to bottom, so reversing it gives the chain outermost
				// first, ending with this entry.
				var path = new DefinitionSubEntryChain(_subEntryPath.Reverse());
				ChildAGRs.Add(new ARGHandle(subEntry.DeclaredValueClassMeta, referenceId, path));
			}
		}
	}
}
