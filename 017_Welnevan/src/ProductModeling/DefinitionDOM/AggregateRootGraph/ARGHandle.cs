using System;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.ProductModeling.DefinitionDOM.SafeOperations;

namespace Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph
{
	/// <summary> This identifies a target aggregate root in an <see cref="IReferenceBetweenAggregateRoots"/>. It is used to find the ends of aggregate root 
	/// references.
	/// </summary>
	public sealed class ARGHandle : IEquatable<ARGHandle>
	{
		public ClassMeta Meta { get; }
		public EntityId Id { get; }
		public IReferenceBetweenAggregateRoots Reference { get; }

		public ARGHandle(ClassMeta meta, EntityId id, IReferenceBetweenAggregateRoots reference)
		{
			Meta = meta;
			Id = id;
			Reference = reference;
		}

		public bool Equals(ARGHandle other)
		{
			// Two handles are equal only when meta, id and the reference itself all match, so the
			// same target reached through different references yields distinct handles.
			return Meta.Equals(other.Meta) && Id.Equals(other.Id) && Reference.Equals(other.Reference);
		}

		public override bool Equals(object obj)
		{
			var argId = obj as ARGHandle;
			return argId != null && Equals(argId);
		}

		public override int GetHashCode()
		{
			return HashCodeUtil.Hash(Meta, Id, Reference);
		}

		public override string ToString()
		{
			return $"{Id}  <{Meta.DefinitionClrType.Name}> [{Reference.ToConciseString()}]";
		}
	}
}
