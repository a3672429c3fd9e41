/*
 * Models one planar face, with an outer contour and holes, for hidden-line work. Init stores the
 * loops and derives the interior direction, and DetermineIfFrontFacing classifies the face against
 * a camera. Calculate2DProjection caches screen-space loops with bounding boxes. OccludesPointIn2D
 * and IntersectsWith read that cache, so Calculate2DProjection must run first.
 * CalculateOverlappingFaces gathers coplanar faces, in either orientation, that have a vertex
 * within this contour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.Math.Topology;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.GeometryModeling.HiddenLine {
	class HLFace {
		public Vect3 InteriorDirection { get; private set; }
		public Vect3[] Contour { get; private set; }
		public ICollection<ICollection<Vect3>> Holes { get; private set; }
		public bool IsFrontFacing { get; internal set; }

		internal readonly List<HLEdge> Edges = new List<HLEdge>();

		public readonly HashSet<HLFace> OverlappingFaces = new HashSet<HLFace>();

		internal void Init(IEnumerable<Vect3> contourCCWViewedFromOutside, ICollection<ICollection<Vect3>> holes) {
			this.Contour = (contourCCWViewedFromOutside as Vect3[]) ?? contourCCWViewedFromOutside.ToArray();
			this.Holes = holes;
			// Negating the contour normal gives the interior direction used by the facing and
			// plane tests.
			this.InteriorDirection = -TopologyUtils.CalculateNormal(this.Contour);
		}


		public void DetermineIfFrontFacing(ICamera camera) {
			Vect3 someContourVert = Contour[0];
			Vect3 viewDir;
			// Orthographic cameras share one view direction, while a perspective direction runs
			// from the eye to the first contour vertex, so it differs per face.
			if (camera is OrthographicCamera) {
				viewDir = (Vect3) camera.LookDirection;
			} else {
				Vect3 eyepos = (Vect3) camera.EyeLocation;
				viewDir = someContourVert - eyepos;
			}

			// The face is front facing when the dot product is positive. For example, interior
			// (0,0,-1) and view (0,0,-1) give 1, so the face is front facing.
			var cos = this.InteriorDirection * viewDir;

			this.IsFrontFacing = ApproximateComparer.Default.IsPositive(cos);
		}

		public override string ToString() {
			return "Interior: " + InteriorDirection.ToString();
		}

		private static ApproximateComparer PointInPolygonApx = ApproximateComparer.SmallTolerance;
		private struct ProjectedLoop {
			private readonly Vect2[] Vertices;
			private readonly AABB2 BoundingBox;
			public ProjectedLoop(ICollection<Vect3> loop3D, ref Matrix4x4 worldViewProjMatrix) {
				int i = 0;
				// The box starts invalid and grows with each projected vertex.
				this.BoundingBox = AABB2.Invalid;
				// One extra slot repeats the first vertex to close the loop, so a 4-point loop
				// gives 5 entries with Vertices[4] equal to Vertices[0].
				this.Vertices = new Vect2[loop3D.Count + 1];
				foreach (Vect3 v3 in loop3D) {
					var v2 = worldViewProjMatrix.HomogeneTransform(v3).XY;
					this.Vertices[i++] = v2;
					BoundingBox.UnionWith(ref v2);
				}

				this.Vertices[Vertices.Length - 1] = this.Vertices[0];
			}

			public bool Contains(Vect2 point) {
				// A cheap bounding-box rejection runs before the full point-in-polygon test, and
				// both use the same small tolerance.
				return this.BoundingBox.Contains(point, ref PointInPolygonApx)
				       && SimplePolygon2.ContainsPoint(Vertices, point, ref PointInPolygonApx);
			}


			public bool ContainsInside(Vect2 point) {
				return this.BoundingBox.ContainsInside(point, ref PointInPolygonApx)
				       && SimplePolygon2.ContainsPointInside(Vertices, point, ref PointInPolygonApx);
			}
		}


		private ProjectedLoop ProjectedContour;
		private IEnumerable<ProjectedLoop> ProjectedHoles;


		public void Calculate2DProjection(ref Matrix4x4 worldViewProjMatrix) {
			this.ProjectedContour = new ProjectedLoop(this.Contour, ref worldViewProjMatrix);
			int i = 0;
			var projHoles = new ProjectedLoop[this.Holes.Count];
			foreach (var hole in this.Holes) {
				projHoles[i++] = new ProjectedLoop(hole, ref worldViewProjMatrix);
			}

			this.ProjectedHoles = projHoles;
		}


		public bool OccludesPointIn2D(Vect2 point) {
			return this.ProjectedContour.Contains(point)
			       && !this.ProjectedHoles.Any(h => h.Contains(point));
		}

		public bool IntersectsWith(HLEdge edge, ref Matrix4x4 viewProjMatrix, out Vect2 ipoint2) {
			ipoint2 = Vect2.NaN;
			Plane3 plane = new Plane3(this.Contour[0], this.InteriorDirection);
			// The edge endpoints must lie on opposite sides of the face plane, or there is no
			// crossing.
			if (!plane.Separates(edge.Start.Position, edge.End.Position)) {
				return false;
			}

			var intersection = IntersectionUtil.Intersect(plane, edge.Start.Position, edge.End.Position);
			if (intersection.IntersectionType != IntersectionType.PointIntersection) {
				return false;
			}

			var ip3 = (Vect3) intersection.IntersectionData;

			// The crossing is projected like the cached loops. The contour test uses
			// ContainsInside, while the hole tests use Contains.
			ipoint2 = viewProjMatrix.HomogeneTransform(ip3).XY;

			if (!this.ProjectedContour.ContainsInside(ipoint2)) {
				return false;
			}

			foreach (var hole in this.ProjectedHoles) {
				if (hole.Contains(ipoint2)) {
					return false;
				}
			}

			return true;
		}


		public void CalculateOverlappingFaces(List<HLFace> faces) {
			var poly = new PlanarSimplePolygon3(Contour);
				// Except with a one-element array removes this face from the candidates.
				foreach (var face in faces.Except(new[]{this})) {
					// If the other face already recorded this one, the relation is reused and the
					// plane tests are skipped.
					if (face.OverlappingFaces.Contains(this)) {
						this.OverlappingFaces.Add(face);
						continue;
					}

					var plane = new Plane3(face.Contour[0], face.InteriorDirection);
					if (poly.BasePlane.ApproximateEquals(plane)) {
						// An overlap needs at least one vertex of the other face to pass
						// ContainsPoint on this contour.
						if (face.Contour.Any(x => poly.ContainsPoint(x))) {
							this.OverlappingFaces.Add(face);
						}
					}
					// Flipping the normal catches coplanar faces oriented the opposite way.
					plane.Normal = plane.Normal* -1;
					if(poly.BasePlane.ApproximateEquals(plane)) {
						if (face.Contour.Any(x => poly.ContainsPoint(x))) {
							this.OverlappingFaces.Add(face);
						}
					}
				}
			
		}
	}
}
