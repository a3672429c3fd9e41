/*
 * Builds a skeleton of a wireframe group from its covering-plane contour edges, meaning edges with
 * one face or with two faces on different covering planes. SkeletonBuilder.Detect first wraps each
 * contour edge in an EdgeData and creates one SkeletonFace per covering plane. It then repeatedly
 * picks a pending edge and has SkeletonEdge.Build extend it in both directions through
 * FollowingEdgesFrom, joining straight neighbours that border the same pair of planes. The
 * consumed edges are then removed from the pending map, which FollowingEdgesFrom also reads.
 * ExternalConnectionData separately finds the vertices where a face's skeleton edges meet geometry
 * outside a selected set of planes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Collections;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Wireframe;

namespace Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection {
	/// <summary>
	/// For one skeleton face, holds the group vertices that lie on its skeleton segments but are
	/// not on its contour, and that have at least one visible edge touching none of the selected
	/// faces' planes.
	/// </summary>
	internal class ExternalConnectionData {
		public SkeletonFace OwnerFace { get; private set; }
		public CoveringPlane CoveringPlane { get { return OwnerFace.CoveringPlane; } }
		private WireframeVertex[] _vertices;
		public IEnumerable<WireframeVertex> Vertices { get { return _vertices; } }

		/// <summary>
		/// True when the edge shares at least one covering plane with cps.
		/// </summary>
		private static bool IsOnCoveringPlanes(WireframeEdge e, IEnumerable<CoveringPlane> cps) {
			return e.CoveringPlanes.Intersect(cps).Any();
		}

		public ExternalConnectionData(SkeletonFace ownerFace, IEnumerable<SkeletonFace> selectedSet, ApproximateComparer apx) {
			OwnerFace = ownerFace;
			var group = CoveringPlane.Group;
			// Lazy query, evaluated again for every edge tested in the filter below.
			var selectedCpSet = selectedSet.Select(sf => sf.CoveringPlane);
			var segments = ownerFace.Edges.Select(e => e.Segment).ToArray();
			var contourVertices = new HashSet<WireframeVertex>();
			OwnerFace.CollectContourVertices(contourVertices);
			// A vertex is kept only if all three tests pass: it is not a contour vertex of the
			// owner face, it lies within apx tolerance on one of the face's skeleton segments, and
			// one of its visible edges is off every selected plane.
			_vertices = group.VerticesRecursive.Where(
					v => !contourVertices.Contains(v) && segments.Any(ls => ls.ContainsPoint(v.Coords, ref apx)) && v.EdgesVisible.Any(n => !IsOnCoveringPlanes(n, selectedCpSet)))
				.ToArray();
		}
	}

	/// <summary>
	/// One contour edge together with the one or two covering planes it separates; Cp2 stays null
	/// when only one side has a plane.
	/// </summary>
	internal class EdgeData {
		public WireframeEdge Edge { get; private set; }
		public CoveringPlane Cp1 { get; private set; }
		public CoveringPlane Cp2 { get; private set; }
		public SkeletonFace SkeletonFace1 { get; set; }
		public SkeletonFace SkeletonFace2 { get; set; }

		public EdgeData(WireframeEdge edge) {
			Edge = edge;
			// If the first face is missing or has no plane, the second face's plane becomes Cp1,
			// so Cp1 is the plane that is present and Cp2 stays null.
			if (edge.FirstFace == null || edge.FirstFace.CoveringPlane == null) Cp1 = edge.SecondFace.CoveringPlane;
			else if (edge.SecondFace == null || edge.SecondFace.CoveringPlane == null) Cp1 = edge.FirstFace.CoveringPlane;
			else {
				Cp1 = edge.FirstFace.CoveringPlane;
				Cp2 = edge.SecondFace.CoveringPlane;
			}
		}
	}

	internal class SkeletonBuilder {
		private WireframeGroup _wireframeGroup;
		/// <summary>
		/// Contour edges not yet absorbed into a skeleton edge; Detect fills it and then drains it.
		/// </summary>
		private Dictionary<WireframeEdge, EdgeData> _edgesToData = new Dictionary<WireframeEdge, EdgeData>();
		private Dictionary<CoveringPlane, SkeletonFace> _cpToSkeletonFaces = new Dictionary<CoveringPlane, SkeletonFace>();
		private List<SkeletonEdge> _skeletonEdges = new List<SkeletonEdge>();

		public SkeletonBuilder(WireframeGroup wireframeGroup) {
			_wireframeGroup = wireframeGroup;
		}

		public IEnumerable<SkeletonFace> SkeletonFaces { get { return _cpToSkeletonFaces.Values; } }
		public IEnumerable<SkeletonEdge> SkeletonEdges { get { return _skeletonEdges; } }
		
		/// <summary>
		/// Runs in two phases: it registers every contour edge and its faces, then groups the
		/// pending edges into skeleton edges until none are left.
		/// </summary>
		public void Detect() {
			foreach (var edge in _wireframeGroup.Edges.Where(e => IsCPContourEdge(e))) {
				var data = new EdgeData(edge);
				SkeletonFace f1 = null, f2 = null;
				if (!_cpToSkeletonFaces.TryGetValue(data.Cp1, out f1)) {
					f1 = new SkeletonFace(data.Cp1);
					_cpToSkeletonFaces[data.Cp1] = f1;
				}
				if (data.Cp2 != null) {
					if (!_cpToSkeletonFaces.TryGetValue(data.Cp2, out f2)) {
						f2 = new SkeletonFace(data.Cp2);
						_cpToSkeletonFaces[data.Cp2] = f2;
					}
				}
				data.SkeletonFace1 = f1;
				data.SkeletonFace2 = f2;
				_edgesToData[edge] = data;
			}
			// Each pass removes at least the start edge, because Build always returns it in its
			// list, so the loop ends.
			while (_edgesToData.Count > 0) {
				var p = _edgesToData.Values.First();
				var skEdge = new SkeletonEdge(p.SkeletonFace1, p.SkeletonFace2);
				_skeletonEdges.Add(skEdge);
				var usedData = skEdge.Build(p, this);
				foreach(var ud in usedData)
					_edgesToData.Remove(ud.Edge);
			}
		}

		/// <summary>
		/// Returns the pending edges at vertex, other than ed's own edge, that bound the same
		/// unordered pair of planes and continue in a straight line. Example: ed runs
		/// (0,0,0)-&gt;(1,0,0); a candidate to (2,0,0) gives v=w=(1,0,0) and a zero cross product,
		/// so it is kept; one to (1,1,0) gives a cross of (0,0,1) and is rejected.
		/// </summary>
		internal EdgeData[] FollowingEdgesFrom(EdgeData ed, WireframeVertex vertex) {
			return (from e in vertex.EdgesVisible where e != ed.Edge
				 where _edgesToData.ContainsKey(e)
				let pot = _edgesToData[e] where (pot.Cp1 == ed.Cp1 && pot.Cp2 == ed.Cp2) || (pot.Cp1 == ed.Cp2 && pot.Cp2 == ed.Cp1) let v1 = ed.Edge.OppositeVertex(vertex) let v2 = pot.Edge.OppositeVertex(vertex) let v = vertex.Coords - v1.Coords
				let w = v2.Coords - vertex.Coords where ApproximateComparer.Default.IsZero(Vect3.Cross(v, w)) select pot).ToArray();
		}

		/// <summary>
		/// Edges interior to a single covering plane are not contour edges.
		/// </summary>
		private static bool IsCPContourEdge(WireframeEdge edge) {
			return edge.FaceCount == 1 || (edge.FaceCount == 2 && edge.FirstFace.CoveringPlane != edge.SecondFace.CoveringPlane);
		}
	}

	/// <summary>
	/// A maximal straight run of contour edges between the same faces, described by its two end
	/// vertices.
	/// </summary>
	public class SkeletonEdge {
		public WireframeVertex StartVertex { get; private set; }
		public WireframeVertex EndVertex { get; private set; }
		public SkeletonFace FirstFace { get; }
		public SkeletonFace SecondFace { get; }
		public int Weight { get; private set; }
		public LineSegment3 Segment { get { return new LineSegment3(StartVertex.Coords, EndVertex.Coords); } } 

		/// <summary>
		/// Registers itself with its faces at once, before Build has set its vertices.
		/// </summary>
		public SkeletonEdge(SkeletonFace firstFace, SkeletonFace secondFace) {
			FirstFace = firstFace;
			SecondFace = secondFace;
			FirstFace.AddEdge(this);
			if(SecondFace != null) SecondFace.AddEdge(this);
		}

		/// <summary>
		/// A single-face edge gets int.MaxValue. Otherwise each non-vertical plane adds 2 and a
		/// slanted segment adds 1, so two sloped planes meeting on a slanted segment give 2+2+1=5,
		/// and a vertical plane meeting a sloped one on a horizontal line gives 2.
		/// </summary>
		private void CalcWeight() {
			if (SecondFace == null) {
				Weight = int.MaxValue;
				return;
			}
			var fw = FirstFace.CoveringPlane.IsVertical ? 0 : 2;
			var sw = SecondFace.CoveringPlane.IsVertical ? 0 : 2;
			Weight = fw + sw;
			var sg = new LineSegment3(StartVertex.Coords, EndVertex.Coords);
			if (!sg.IsHorizontal() && !sg.IsVertical()) Weight += 1;
		}

		/// <summary>
		/// Walks out from both ends of the start edge, so the vertices end up at the far ends of
		/// the run; the returned list holds every EdgeData consumed, for the caller to remove.
		/// </summary>
		internal List<EdgeData> Build(EdgeData start, SkeletonBuilder detector) {
			var usedData = new List<EdgeData>() {start};
			StartVertex = GoToEnd(start, detector, usedData, start.Edge.StartVertex);
			EndVertex = GoToEnd(start, detector, usedData, start.Edge.EndVertex);
			CalcWeight();
			return usedData;
		}

		/// <summary>
		/// Keeps going only while exactly one continuation exists; no continuation or a branch
		/// stops the walk at the current vertex.
		/// </summary>
		private static WireframeVertex GoToEnd(EdgeData start, SkeletonBuilder detector, List<EdgeData> includedData, WireframeVertex v) {
			var e = start;
			var fe = detector.FollowingEdgesFrom(e, v);
			while (fe.Length == 1) {
				e = fe[0];
				v = e.Edge.OppositeVertex(v);
				includedData.Add(e);
				fe = detector.FollowingEdgesFrom(e, v);
			}
			return v;
		}

		public SkeletonFace OppositeFace(SkeletonFace face) {
			if (FirstFace == face) return SecondFace;
			if (SecondFace == face) return FirstFace;
			throw new Exception("OppositeFace: something wicked comes!");
		}

		/// <summary>
		/// face2 defaults to null, so a call with one face matches single-face skeleton edges.
		/// </summary>
		public bool IsEdgeOfFaces(SkeletonFace face1, SkeletonFace face2 = null) {
			return (FirstFace == face1 && SecondFace == face2) || (FirstFace == face2 && SecondFace == face1);
		}
	}
}
