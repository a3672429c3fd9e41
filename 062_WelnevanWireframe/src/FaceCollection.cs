/*
 * Element collection that takes and returns only WireframeFace items, hiding the base members with
 * typed versions that forward to the base.
 */
using System.Collections.Generic;

namespace Welnevan.Wireframe
{
	public class FaceCollection : WireframeElementCollection
	{
		/// <summary>
		/// Uses an as cast, so a stored element that is not a WireframeFace comes back as null
		/// instead of throwing.
		/// </summary>
		public new WireframeFace this[int i] => Elements[i] as WireframeFace;

		public FaceCollection() : base(null)
		{
		}

		public new void Add(WireframeFace face)
		{
			base.Add(face);
		}
		public new void AddRange(IEnumerable<WireframeFace> faces)
		{
			base.AddRange(faces);
		}

		public new void Remove(WireframeFace face)
		{
			base.Remove(face);
		}

		protected sealed override void DeepCopyFrom(WireframeComponent other, Welnevan.ProductModeling.DuplicationContext context)
		{
			base.DeepCopyFrom(other, context);

			// The discarded cast throws InvalidCastException when the source is not a
			// FaceCollection.
			_ = (FaceCollection)other;
		}
	}
}
