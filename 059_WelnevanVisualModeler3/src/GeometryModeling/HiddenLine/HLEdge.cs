/*
 * Defines the edge categories and `HLEdge`, which links two vertices, the face that created it and
 * the face owning its opposite halfedge. An edge classifies itself from those faces'
 * `IsFrontFacing` flags, so `Categorize` is only meaningful after the faces have been evaluated
 * for the current camera.
 */
namespace Welnevan.VisualModeler3.GeometryModeling.HiddenLine {

	using Math;
	using Math.LinearAlgebra;
	using Math.Geometry;

	#region Enum: HLEdgeCategory

	public enum HLEdgeCategory {
		Invisible,
		InnerEdge,
		ConcaveBoundaryEdge,
		ConvexBoundaryEdge
	}

	#endregion

	#region Class: HLEdge

	public class HLEdge {

		#region properties

		internal bool IsSmooth { get; private set; }

		#region geometry

		internal HLVertex Start { get; set; }
		internal HLVertex End { get; set; }

		#endregion

		#region faces

		internal HLFace OwnerFace { get; private set; }
		internal HLFace OwnerFaceOfOppositeEdge { get; set; }

		#endregion

		#region categorization

		public HLEdgeCategory Category { get; private set; }

		#endregion

		internal LineSegment2 ProjectedSegment { get; set; }

		/// <summary>
		/// Tries the owner face first, then the opposite face; returns null when neither faces the
		/// viewer. With no opposite face, the owner is marked front-facing as a side effect.
		/// </summary>
		internal HLFace FrontFace
		{
			get {
				if (this.OwnerFace.IsFrontFacing) {
					return this.OwnerFace;
				}
				// a boundary edge has no opposite edge, so its owner face is treated as front facing
				if (this.OwnerFaceOfOppositeEdge == null) {
					this.OwnerFace.IsFrontFacing = true;
					return this.OwnerFace;
				}
				if (this.OwnerFaceOfOppositeEdge.IsFrontFacing) {
					return this.OwnerFaceOfOppositeEdge;
				}
				return null;
			}
		}
		private HLFace BackFace
		{
			get {
				if (this.OwnerFaceOfOppositeEdge != null && !this.OwnerFaceOfOppositeEdge.IsFrontFacing) {
					return this.OwnerFaceOfOppositeEdge;
				}
				if (!this.OwnerFace.IsFrontFacing) {
					return this.OwnerFace;
				}
				return null;
			}
		}

		public bool IsBoundary
		{
			get {
				// True when only one face exists, or when exactly one of the two faces is
				// front-facing, i.e. the edge lies on the silhouette.
				return this.OwnerFaceOfOppositeEdge == null || this.OwnerFace.IsFrontFacing != this.OwnerFaceOfOppositeEdge.IsFrontFacing;
			}
		}

		internal Vect3 DirectionVector
		{
			get {
				return this.End.Position - this.Start.Position;
			}
		}

		#endregion

		#region construction

		internal HLEdge(HLFace ownerFace, HLVertex start, HLVertex end, bool isSmooth) {
			this.Start = start;
			this.End = end;
			this.IsSmooth = isSmooth;

			this.OwnerFace = ownerFace;
			// The edge registers itself with its owner face and both vertices, which is how the
			// converter and the evaluator later find adjacent edges.
			ownerFace.Edges.Add(this);

			start.Edges.Add(this);
			end.Edges.Add(this);
		}

		#endregion

		#region Categorize edge

		/// <summary>
		/// Only called when both `FrontFace` and `BackFace` exist. The edge vector is reversed when
		/// the owner is back-facing, so the triple product's sign refers to a consistent
		/// orientation.
		/// </summary>
		private double DihedralAngle() {
			Vect3 edgeVect;
			if (this.OwnerFace.IsFrontFacing) {
				edgeVect = this.Start.Position - this.End.Position;
			}else {
				edgeVect = this.End.Position - this.Start.Position;
			}

			return Vect3.TripleProduct(edgeVect, this.FrontFace.InteriorDirection, this.BackFace.InteriorDirection);
		}

		internal void Categorize() {
			this.Category = this.CalculateHType(this.IsSmooth);
		}

		/// <summary>
		/// No front face gives `Invisible`. A front face without a back face (both faces
		/// front-facing) gives `InnerEdge`, or `Invisible` if smooth. Otherwise the triple product
		/// is compared with π: greater means concave, anything else means convex.
		/// </summary>
		private HLEdgeCategory CalculateHType(bool isSmoothEdge) {
			// invisible case
			if (this.FrontFace == null) {
				return HLEdgeCategory.Invisible;
			}

			if (this.BackFace == null) {
				// a smooth edge, like a sphere's seam edge is invisible when seen from the observer
				if (!isSmoothEdge) {
					return HLEdgeCategory.InnerEdge;
				}
				return HLEdgeCategory.Invisible;
			}
			double dihedralAngle = this.DihedralAngle();

			if (ApproximateComparer.Default.IsGreater(dihedralAngle, System.Math.PI)) {
				return HLEdgeCategory.ConcaveBoundaryEdge;
			}
			return HLEdgeCategory.ConvexBoundaryEdge;
		}

		#endregion

		#region debugging

		public override string ToString()
		{
			return string.Format("{0} --> {1}: {2}", this.Start.Position, this.End.Position, this.Category);
		}

		#endregion
	}
	#endregion
}
