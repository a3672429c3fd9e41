/*
 * Models a polygon as a wireframe object whose face is the first face found among its elements.
 */
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.ProductModeling;

namespace Welnevan.Wireframe {
	public class WireframePolygon : WireframeObject {
		protected internal WireframePolygon() { }

		public WireframePolygon(WorkPlane pWorkPlane) : base(pWorkPlane) { }

		protected override sealed void DeepCopyFrom(WireframeComponent other, DuplicationContext context) {
			base.DeepCopyFrom(other, context);
			var otherWfPoly = (WireframePolygon)other;
		}

		#region Faces

		/// <summary>
		/// Scans elements in insertion order and returns the first face, or null when there is
		/// none.
		/// </summary>
		public WireframeFace Face { get
		{
			foreach (WireframeElement el in mElements)
			  if (el is WireframeFace) return el as WireframeFace;
			return null;
		} }

		#endregion Faces
	}
}
