/*
 * Carries the changed aggregate root as Source, plus the roots found to depend on it, each as an
 * entity type and id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph
{
	public class AggregateRootsInvalidatedMessage
	{
		public AggregateRootsInvalidatedMessage(IEnumerable<Entry> entries, Entry source)
		{
			// Reuses the array when one is passed, otherwise copies the sequence into a new array.
			Entries = entries as Entry[] ?? entries.ToArray();
			Source = source;
		}

		public Entry[] Entries { get; }
		public Entry Source { get; }
		/// <summary>
		/// Union compares entries by reference, because Entry keeps default object equality, so
		/// Source is dropped only if the same instance is already in Entries.
		/// </summary>
		public IEnumerable<Entry> AllEntries => Entries.Union(new[] {Source});

		public bool AffectsEntity(Type argType, EntityId id)
		{
			return Source.Equals(argType, id) || Entries.Any(e => e.Equals(argType, id));
		}

		public override string ToString()
		{
			return $"{nameof(Source)}={Source}, Count={Entries.Length}";
		}

		public class Entry
		{
			public Type EntityType { get; }
			public EntityId Id { get; }

			internal Entry(ARGNode node) : this(node.Repository.Repository.Type, node.EntityId) {}

			internal Entry(Type entityType, EntityId id)
			{
				EntityType = entityType;
				Id = id;
			}

			internal bool Equals(Type entityType, EntityId id)
			{
				// Types must be identical, so an entry for a derived type does not match its base
				// type.
				return EntityType == entityType && Id.Equals(id);
			}

			public override string ToString()
			{
				return $"{EntityType.Name}: {Id}";
			}
		}
	}
}
