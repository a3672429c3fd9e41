/*
 * Element collection that takes and returns only WireframeEdge items, hiding the base members with
 * typed versions that forward to the base.
 */
using System.Collections.Generic;

namespace Welnevan.Wireframe
{
	public class EdgeCollection : WireframeElementCollection
	{
		/// <summary>
		/// Uses an as cast, so a stored element that is not a WireframeEdge comes back as null
		/// instead of throwing.
		/// </summary>
		public new WireframeEdge this[int i] => Elements[i] as WireframeEdge;

		public EdgeCollection() : base(null)
		{
		}

		public new void Add(WireframeEdge edge)
		{
			base.Add(edge);
		}
		public new void AddRange(IEnumerable<WireframeEdge> edges)
		{
			base.AddRange(edges);
		}

		public new void Remove(WireframeEdge edge)
		{
			base.Remove(edge);
		}

		protected sealed override void DeepCopyFrom(WireframeComponent other, Welnevan.ProductModeling.DuplicationContext context)
		{
			base.DeepCopyFrom(other, context);

			// The discarded cast throws InvalidCastException when the source is not an
			// EdgeCollection.
			_ = (EdgeCollection)other;
		}
	}
}
