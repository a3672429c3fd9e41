/*
 * Computes which parts of an `HLResult`'s edges are visible from a camera. `CategorizeAndProject`
 * runs in a fixed order: faces get their front-facing flag, edges are categorized from those flags
 * into three lists, vertices are categorized, and then edges and front faces are projected to 2D.
 * Each candidate edge is then split by counting the front faces hiding its start point and walking
 * its sorted 2D crossings, each of which adds or removes one level of occlusion. All lists and
 * matrices are instance state rebuilt on every `Evaluate` call.
 */
namespace Welnevan.VisualModeler3.GeometryModeling.HiddenLine {

	using System;
	using System.Linq;
	using System.Collections.Generic;

	using Math;
	using Math.LinearAlgebra;
	using Math.Geometry;
	using MathF;
	using MathF.Geometry;
	using MathF.LinearAlgebra;

	using Presentation;

	public sealed class HLEvaluator {

		private readonly HLResult _geometry;

		private IEnumerable<HLEdge> PotentionallyVisibleEdges
		{
			get {
				return this._potentiallyVisibleBoundaryEdges.Concat(this._potentiallyVisibleInnerEdges);
			}
		}
		private IEnumerable<HLEdge> BoundaryEdges
		{
			get {
				return this._potentiallyVisibleBoundaryEdges.Concat(this._invisibleBoundaryEdges);
			}
		}

		private readonly List<HLFace> _frontFaces = new List<HLFace>();
		/// <summary>
		/// Holds the `ConcaveBoundaryEdge` edges; they are never output, but they occlude others
		/// and trigger the full test.
		/// </summary>
		private readonly List<HLEdge> _invisibleBoundaryEdges = new List<HLEdge>();
		private readonly List<HLEdge> _potentiallyVisibleBoundaryEdges = new List<HLEdge>();
		private readonly List<HLEdge> _potentiallyVisibleInnerEdges = new List<HLEdge>();
		private ICamera _currentCamera;
		private Matrix4x4 _worldViewProjMatrix;
		private Matrix4x4 _worldViewProjMatrixInverse;

		public HLEvaluator(HLResult geometry) {
			this._geometry = geometry;
		}

		public IEnumerable<HLEdgeSegment> Evaluate(ICamera camera) {
			this.CategorizeAndProject(camera);
			
			// Shortcut: for a single unmerged mesh with no concave boundary edges, every candidate
			// edge is returned whole, without any occlusion test.
			if (!this._geometry.GeometryWasMergedFromMultipleOthers && !this._invisibleBoundaryEdges.Any()) {
				return this.PotentionallyVisibleEdges.Select(e => new HLEdgeSegment(e, e.ProjectedSegment.Start, e.ProjectedSegment.End)).ToList();
	  	}

			return this.PotentionallyVisibleEdges.SelectMany(this.GetVisibleSegments).ToList();
		}

		internal void CategorizeAndProject(ICamera camera) {
			this._currentCamera = camera;
			this.CategorizeFaces();
			this.CategorizeEdges();
			this.CategorizeVertices();
			this.ProjectAllEdgesTo2D();
		}

		#region categorization

		private void CategorizeFaces() {
			this._frontFaces.Clear();
			foreach (HLFace face in this._geometry._faces) {
				face.DetermineIfFrontFacing(this._currentCamera);
				if (face.IsFrontFacing) {
					this._frontFaces.Add(face);
				}
			}
		}
		private void CategorizeEdges() {
			this._invisibleBoundaryEdges.Clear();
			this._potentiallyVisibleInnerEdges.Clear();
			this._potentiallyVisibleBoundaryEdges.Clear();
			foreach (HLEdge edge in this._geometry._edges) {
				edge.Categorize();
				switch (edge.Category) {
					case HLEdgeCategory.ConcaveBoundaryEdge:
						this._invisibleBoundaryEdges.Add(edge);
						break;
					case HLEdgeCategory.ConvexBoundaryEdge:
						this._potentiallyVisibleBoundaryEdges.Add(edge);
						break;
					case HLEdgeCategory.InnerEdge:
						this._potentiallyVisibleInnerEdges.Add(edge);
						break;
				}
			}
		}
		private void CategorizeVertices()
		{
			foreach (HLVertex vertex in this._geometry._vertices) {
				vertex.Categorize();
			}
		}

		#endregion

		#region projection
		private void ProjectAllEdgesTo2D()
		{
			this._worldViewProjMatrix = this._currentCamera.ViewMatrix * this._currentCamera.ProjectionMatrix;
			// The inverse maps projected 2D points back to 3D when boundary crossings are checked
			// for depth.
			this._worldViewProjMatrixInverse = this._currentCamera.InverseProjectionMatrix * this._currentCamera.ViewMatrix.InvertUnchecked();

			// Concave edges are projected too, because they serve as occluding boundary edges in
			// the crossing tests.
			foreach (HLEdge edge in this.PotentionallyVisibleEdges.Concat(this._invisibleBoundaryEdges)) {
				Vect3 start = this._worldViewProjMatrix.HomogeneTransform(edge.Start.Position);
				Vect3 end = this._worldViewProjMatrix.HomogeneTransform(edge.End.Position);
				edge.ProjectedSegment = new LineSegment2(start.XY, end.XY);
			}
			// Only front faces get a 2D projection, since only they are tested as occluders.
			foreach (HLFace frontFace in this._frontFaces) {
				frontFace.Calculate2DProjection(ref this._worldViewProjMatrix);
			}
		}
		#endregion

		#region 2D intersection & propagation

		#region derive visible segments
		/// <summary>
		/// Splits the projected edge at each crossing and tracks the occlusion count. Example: a
		/// start count of 1, a crossing A with Kt -1, then B with Kt +1, gives Start→A (1), A→B (0)
		/// and B→End (1), so only A→B is returned.
		/// </summary>
		private IEnumerable<HLEdgeSegment> GetVisibleSegments(HLEdge edge) {
			var segments = new List<HLEdgeSegment>();
			int currentKt = this.CalculateOrderOfInvisibility(edge);
			var intersections = this.GetIntersections(edge);
			Vect2 lastSegmentEndPosition = edge.ProjectedSegment.Start;
			
			int segmentKt = currentKt;
			for (int i = 0; i < intersections.Count; i++) {
				Vect2 currentPosition = intersections[i].Position;
				segments.Add(new HLEdgeSegment(edge, lastSegmentEndPosition, currentPosition, segmentKt));
				lastSegmentEndPosition = currentPosition;
				segmentKt += intersections[i].Kt;
			}
			// if no intersections: last segment will be of the whole projected length
			segments.Add(new HLEdgeSegment(edge, lastSegmentEndPosition, edge.ProjectedSegment.End, segmentKt));
			return segments.Where(s => s.QuantitiveInvisibility == 0);
		}

		/// <summary>
		/// Counts the front faces that both lie between the start point and the viewer and cover
		/// its 2D projection. Faces touching the start vertex are skipped, since they contain the
		/// point.
		/// </summary>
		internal int CalculateOrderOfInvisibility(HLEdge edge) {
			Vect3 P0 = edge.Start.Position;
			Vect2 P0_2D = edge.ProjectedSegment.Start;

			var facesOfStartVertex = new HashSet<HLFace>();

			foreach (HLEdge startEdge in edge.Start.Edges) {
				facesOfStartVertex.Add(startEdge.OwnerFace);
				facesOfStartVertex.Add(startEdge.OwnerFaceOfOppositeEdge);
			}

			return this._frontFaces.Except(facesOfStartVertex).Count(delegate(HLFace face)
	    // collect all front faces, where the separatingVector cannot be the plane normal
			// (i.e. if the face and the start point are on opposite sides of the plane)
				{
					return FaceOccludesPoint(face, P0, P0_2D);
			});
		}

		private static bool FaceOccludesPoint(HLFace face, Vect3 point3D, Vect2 point2D) {
			return FaceSeparatesPointFromVantagePoint(face, point3D) &&
						 face.OccludesPointIn2D(point2D);
		}

		private static bool FaceSeparatesPointFromVantagePoint(HLFace face, Vect3 point) {
			// The point is treated as separated when the dot product of the face's interior
			// direction with the vector to the face's first contour vertex is negative within the
			// default tolerance.
			var separatingVector = face.Contour[0] - point;
			return ApproximateComparer.Default.IsNegative(face.InteriorDirection * separatingVector);
		}
		#endregion

		#region intersection tests

		#region helper classes
		internal class Intersection {
			public readonly int Kt;
			public readonly Vect2 Position;

			public Intersection(Vect2 position, int kt) {
				this.Position = position;
				this.Kt = kt;
			}

			/// <summary>
			/// Gives +1 or -1 from the sign of the 2D cross product. The boundary direction is
			/// flipped when the edge's owner is not its front face, so the sign depends on which
			/// side the front face lies.
			/// </summary>
			public static int DetermineKt(HLEdge potentionallyVisibleEdge, HLEdge boundaryEdge) {
				Vect2 edgeDirection = potentionallyVisibleEdge.ProjectedSegment.DirectionVector;
				Vect2 boundaryDirection = boundaryEdge.ProjectedSegment.DirectionVector;
				if (boundaryEdge.OwnerFace != boundaryEdge.FrontFace) {
					boundaryDirection *= -1;
				}
				return System.Math.Sign(Vect2.Cross(boundaryDirection, edgeDirection));
			}

			/// <summary>
			/// For a face crossing, the sign comes from the 3D dot product of the edge direction
			/// with the face's interior direction.
			/// </summary>
			internal static int DetermineKt(HLEdge potentionallyVisibleEdge, HLFace face) {
				return System.Math.Sign(potentionallyVisibleEdge.DirectionVector * face.InteriorDirection);
			}

			public override string ToString()
			{
				return string.Format("{0}, {1}", this.Position, this.Kt > 0 ? "GoingBehind" : "ComingOut");
			}

			internal class PositionComparer : IComparer<Intersection> {

				// we don't have to compare 3D ks, already know them and know the md of the projected edge (project)
				// which allows us to infer the corresponding 2D vector

				private readonly bool _ascendingX;
				private readonly bool _ascendingY;

				/// <summary>
				/// Orders crossings along the projected edge's direction, comparing x first and y
				/// only on ties. For a direction of (-2, 1), a crossing at x=3 sorts before one at
				/// x=1.
				/// </summary>
				public PositionComparer(HLEdge forThisEdge) {
					Vect2 directionVector = forThisEdge.ProjectedSegment.DirectionVector;
					this._ascendingX = directionVector.x > 0;
					this._ascendingY = directionVector.y > 0;
				}
				public int Compare(Intersection x, Intersection y)
				{
					int ascendingX = x.Position.x.CompareTo(y.Position.x);

					if (ascendingX != 0) {
						return this._ascendingX ? ascendingX : -ascendingX;
					}
					int ascendingY = x.Position.y.CompareTo(y.Position.y);
					return this._ascendingY ? ascendingY : -ascendingY;
				}
			}
		}
		#endregion

		/// <summary>
		/// A looser tolerance of 0.1, used only for the depth comparison of boundary crossings.
		/// </summary>
		private static ApproximateComparer BoundaryEdgeDistanceApx = new ApproximateComparer(0.1);

		internal List<Intersection> GetIntersections(HLEdge potentionallyVisibleEdge) {
			List<Intersection> transIntersections = new List<Intersection>();

			this.CollectIntersectionsWithBoundaryEdges(potentionallyVisibleEdge, transIntersections);

			this.CollectIntersectionsWithFaces(potentionallyVisibleEdge, transIntersections);
			
			transIntersections.Sort(new Intersection.PositionComparer(potentionallyVisibleEdge));

			return transIntersections;
		}

		/// <summary>
		/// Edges sharing a vertex or a face with the tested edge are skipped, because their
		/// projections meet it at shared points rather than occluding it.
		/// </summary>
		private void CollectIntersectionsWithBoundaryEdges(HLEdge potentionallyVisibleEdge, ICollection<Intersection> intersections) {
			var visit = new HashSet<HLEdge>();
			// we don't need to check against adjacent edges
			foreach (HLEdge nb in potentionallyVisibleEdge.Start.Edges) {
				visit.Add(nb);
			}
			foreach (HLEdge nb in potentionallyVisibleEdge.End.Edges) {
				visit.Add(nb);
			}
			foreach (HLEdge nb in potentionallyVisibleEdge.OwnerFace.Edges) {
				visit.Add(nb);
			}
			if (potentionallyVisibleEdge.OwnerFaceOfOppositeEdge != null) {
				foreach (HLEdge nb in potentionallyVisibleEdge.OwnerFaceOfOppositeEdge.Edges) {
					visit.Add(nb);
				}
			}
			foreach (HLEdge boundaryEdge in this.BoundaryEdges.Except(visit)) {
				var intersection = IntersectionUtil.IntersectByLevi(potentionallyVisibleEdge.ProjectedSegment, boundaryEdge.ProjectedSegment);
				// Only proper crossings count; parallel overlaps are skipped.
				if (intersection.IntersectionType == IntersectionType.IntersectionWithZero && !intersection.Info.HasFlag(IntersectionInfo.Parallel)) {
					RayF ray;
					// The crossing point is unprojected to build a view ray. For an orthographic
					// camera it is unprojected at depth -1 and the ray runs along the look
					// direction; otherwise it is unprojected at depth 1 and the ray is cast from
					// the eye through that point.
					if (this._currentCamera is OrthographicCamera) {
						var projected = new Vect3(intersection.GetVect2(), -1);
						projected = this._worldViewProjMatrixInverse.HomogeneTransform(ref projected);
						ray = new RayF(projected, this._currentCamera.LookDirection);
					}
					else {
						var projected = new Vect3(intersection.GetVect2(), 1);
						projected = this._worldViewProjMatrixInverse.HomogeneTransform(ref projected);
						Vect3F eyeLocation = this._currentCamera.EyeLocation;
						ray = new RayF(eyeLocation, (Vect3F)projected - eyeLocation);
					}
					IntervalF intervalOnline = ray.IntersectInterval(potentionallyVisibleEdge.Start.Position, potentionallyVisibleEdge.End.Position);
					IntervalF intervalOther = ray.IntersectInterval(boundaryEdge.Start.Position, boundaryEdge.End.Position);

					// The crossing is kept only when the boundary edge's interval along the ray
					// ends before the tested edge's interval begins, with a 0.1 tolerance.
					if (!BoundaryEdgeDistanceApx.IsGreaterOrEqual(intervalOther.Max, intervalOnline.Min)) {
						int kt = Intersection.DetermineKt(potentionallyVisibleEdge, boundaryEdge);
						intersections.Add(new Intersection(intersection.GetVect2(), kt));
					}
				}
			}
		}

		private void CollectIntersectionsWithFaces(HLEdge potentionallyVisibleEdge, ICollection<Intersection> intersections) {
			// Faces around the end vertex are skipped here; faces around the start vertex are not.
			var checkAgainstLess = new HashSet<HLFace>();
			// we don't need to check against faces where the (last) edge is contained in
			foreach (HLEdge nb in potentionallyVisibleEdge.End.Edges) {
				checkAgainstLess.Add(nb.OwnerFace);
				checkAgainstLess.Add(nb.OwnerFaceOfOppositeEdge);
			}

			foreach (HLFace frontFace in this._frontFaces.Except(checkAgainstLess)) {
				Vect2 intersection;
				// `IntersectsWith` reuses the matrix by reference and returns the 2D crossing
				// point, whose sign of entry is then derived from the face direction.
				if (frontFace.IntersectsWith(potentionallyVisibleEdge, ref this._worldViewProjMatrix, out intersection)) {
					int kt = Intersection.DetermineKt(potentionallyVisibleEdge, frontFace);
					intersections.Add(new Intersection(intersection, kt));
				}
			}
		}
		#endregion

		#endregion
	}
}
