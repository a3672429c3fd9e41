/*
 * Models a directed, labelled link between two nodes of one aggregate-root graph. Two edges are
 * equal when their start, end and label all match. The label holds a reference in string form,
 * which CreateReferenceBetweenAggregateRootsFromLabel turns back into a reference.
 */
using System;
using System.Linq;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM.SafeOperations;

namespace Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph {
	public sealed class ARGEdge : ARGElementBase, IEquatable<ARGEdge> {
		public const string Separator = ";";

		public ARGNode Start { get; }
		public ARGNode End { get; }
		public string Label { get; }

		/// <summary>
		/// Optional fallback parser. It is used only when the label is not a
		/// DefinitionSubEntryChain.
		/// </summary>
		public static Func<ProductComponentDefinition, string, IReferenceBetweenAggregateRoots> RestoreSpecialReferencesFromString;

		internal ARGEdge(ARGNode start, ARGNode end, string label) : base(start.Graph) {
			Start = start;
			End = end;
			Label = label;
		}

		public override bool Equals(object obj) => Equals(obj as ARGEdge);

		/// <summary>
		/// Label is left out of the hash. Edges that differ only by label share a hash but stay
		/// unequal through Equals.
		/// </summary>
		public override int GetHashCode() => HashCodeUtil.Hash(Start, End);

		public bool Equals(ARGEdge other) {
			return other != null &&
				   Start.Equals(other.Start) &&
				   End.Equals(other.End) &&
				   Label.Equals(other.Label);
		}

		public override string ToString() {
			string label = Label;
			if (!string.IsNullOrEmpty(label))
				return $"{Start} ---{label}---> {End}";
			return $"{Start} ---> {End}";
		}

		/// <summary>
		/// Parsing as a chain is tried first, then the hook. With neither succeeding, this throws.
		/// </summary>
		public static IReferenceBetweenAggregateRoots CreateReferenceBetweenAggregateRootsFromLabel(ProductComponentDefinition definition, string label) {
			if (DefinitionSubEntryChain.TryParse(definition, label, out DefinitionSubEntryChain reference))
				return reference;
			if (RestoreSpecialReferencesFromString != null)
				return RestoreSpecialReferencesFromString(definition, label);
			throw new Exception("Could not restore AggregateRoot reference from string: '"+label+"'");
		}
	}
}
