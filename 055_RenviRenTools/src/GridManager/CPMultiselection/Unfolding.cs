/*
 * Lays out a set of skeleton faces flat in one shared 2D plane. The constructor resolves the faces
 * and builds a minimum-weight spanning tree over the edges whose two faces are both in the set. It
 * then walks that tree from a root face and gives each face a 3x3 matrix that maps its covering
 * plane's 2D polygon into the layout. Each child face is rotated onto the edge it shares with its
 * parent and moved off that edge by GridPolygonDistance, on whichever side does not overlap the
 * parent. Finally every matrix is shifted so the bounding box of the layout starts at the origin.
 */
using Welnevan.Math;
using Welnevan.Math.Algorithms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenviRen.Tools.GridManager.CPMultiselection
{
	public class Unfolding : IUnfolding
	{
		public WireframeSkeleton WireframeSkeleton { get; }

		#region interface IPlanarityEvaluation

		/// <summary>
		/// Yields one covering plane per face, in the order the faces were given.
		/// </summary>
		public IEnumerable<CoveringPlane> CoveringPlanes
		{
			get { return _faces.Select(f => f.CoveringPlane); }
		}

		#endregion

		#region Faces & Edges

		public IEnumerable<SkeletonFace> Faces
		{
			get { return _faces; }
		}

		public IEnumerable<SkeletonEdge> Edges
		{
			get { return _edges; }
		}

		public int FaceCount
		{
			get { return _faces.Length; }
		}

		public int EdgeCount
		{
			get { return _edges.Count; }
		}

		#endregion

		#region Spanning Tree

		/// <summary>
		/// Tree edges chosen by FindSpanningTree; FindTransforms only follows these edges, so the
		/// tree must be built first.
		/// </summary>
		private HashSet<SkeletonEdge> _edges;
		private readonly SkeletonFace[] _faces;
		/// <summary>
		/// Passed by ref to the intersection test, which is why it is not readonly.
		/// </summary>
		private ApproximateComparer _apx;

		/// <summary>
		/// Grows the tree like Prim's algorithm: at each step it takes the lightest edge that
		/// leaves the faces found so far. It stops when no candidate edge is left, so faces that no
		/// edge inside the set can reach stay out of the tree.
		/// </summary>
		private void FindSpanningTree()
		{
			_edges = new HashSet<SkeletonEdge>();
			var foundFaces = new HashSet<SkeletonFace>();
			var innerEdges = new HashSet<SkeletonEdge>();
			// The root is the first vertical face if there is one, otherwise the first face; an
			// empty face set throws here.
			var f = _faces.FirstOrDefault(x => x.CoveringPlane.IsVertical);
			if (f == null)
			{
				f = _faces.First();
			}
			SkeletonFace current = f;
			while (current != null)
			{
				foundFaces.Add(current);
				var e = MinimalEdgeFrom(foundFaces, innerEdges);
				if (e == null)
				{
					return;
				}
				else
				{
					// The candidate edge touches at least one found face, so the new face is the
					// other one.
					var next = (foundFaces.Contains(e.FirstFace)) ? (e.SecondFace) : (e.FirstFace);
					if (next != null)
					{
						_edges.Add(e);
						// The new face's edges back to faces already found would close a cycle, so
						// they are marked inner; this includes the edge just taken.
						innerEdges.UnionWith(next.Edges.Where(x => foundFaces.Contains(x.FirstFace) || foundFaces.Contains(x.SecondFace)));
					}
					current = next;
				}
			}
		}

		/// <summary>
		/// Candidates are edges of the found faces that are not inner and whose two faces both
		/// belong to this unfolding. The lightest one wins. With equal weights the earlier edge is
		/// kept, because the comparison is strict. With no candidates the seed null is returned.
		/// </summary>
		private SkeletonEdge MinimalEdgeFrom(IEnumerable<SkeletonFace> faceSet, HashSet<SkeletonEdge> innerEdges)
		{
			var candidates = from f in faceSet
							 from e in f.Edges
							 where !innerEdges.Contains(e)
									&& _faces.Contains(e.FirstFace)
									&& _faces.Contains(e.SecondFace)
							 select new { f, e };
			return candidates.Select(c => c.e).Aggregate((SkeletonEdge)null, (e1, e2) => (e1 == null ? e2 : (e1.Weight > e2.Weight) ? e2 : e1));
		}

		#endregion

		#region transforms

		private readonly Dictionary<SkeletonFace, Matrix3x3> _transforms = new Dictionary<SkeletonFace, Matrix3x3>();
		private readonly Dictionary<SkeletonFace, Vect2[]> _transformedContours = new Dictionary<SkeletonFace, Vect2[]>();

		/// <summary>
		/// A null face gets the identity; a face that was never laid out throws
		/// KeyNotFoundException.
		/// </summary>
		public Matrix3x3 GetTransform(SkeletonFace face)
		{
			return (face != null ? _transforms[face] : Matrix3x3.Identity);
		}

		#endregion

		#region Finding Transforms
		
		public double GridPolygonDistance { get; }

		/// <summary>
		/// Each plane is mapped to its face with GetSkeletonFaceSafe, so a plane that has no face
		/// in the skeleton throws instead of giving null.
		/// </summary>
		public Unfolding(WireframeSkeleton wireframeSkeleton, IEnumerable<CoveringPlane> coveringPlanes, double gridPolygonDistance = 0d)
			:this(wireframeSkeleton, coveringPlanes.Select(wireframeSkeleton.GetSkeletonFaceSafe), gridPolygonDistance)
		{
		}

		/// <summary>
		///  this builds with an IEnumerable of SkeletonFace
		/// </summary>
		public Unfolding(WireframeSkeleton wireframeSkeleton, IEnumerable<SkeletonFace> skeletonFaces, double gridPolygonDistance = 0d)
		{
			GridPolygonDistance = gridPolygonDistance;
			WireframeSkeleton = wireframeSkeleton;
			_faces = skeletonFaces.ToArray();
			if(_faces.Any(f => f == null))
			{
				throw new Exception("Unfolding ctr: face is null!");
			}
			_apx = ApproximateComparer.Default;
			// The order matters: FindTransforms walks the edges that FindSpanningTree stores.
			FindSpanningTree();
			FindTransforms();
		}

		/// <summary>
		/// Depth-first walk over the tree edges. The root keeps the identity, and each child's
		/// matrix is built from its parent's stored matrix and laid-out contour. So a parent is
		/// always placed before its children are popped.
		/// </summary>
		private void FindTransforms()
		{
			// This root differs from the tree root: it is a horizontal face if there is one, so
			// that face keeps its own 2D coordinates.
			SkeletonFace current = _faces.FirstOrDefault(f => f.CoveringPlane.IsHorizontal);
			if (current == null)
			{
				current = _faces.First();
			}
			var stack = new Stack<SkeletonFace>();
			stack.Push(current);
			_transforms[current] = Matrix3x3.Identity;
			_transformedContours[current] = current.CoveringPlane.Polygon2D.Vertices.ToArray();
			Dictionary<SkeletonFace, SkeletonFace> visited = new Dictionary<SkeletonFace, SkeletonFace>();
			visited[current] = null;
			while (stack.Count > 0)
			{
				current = stack.Pop();

				SkeletonFace par;
				// Only the root maps to a null parent and skips placement.
				if (visited.TryGetValue(current, out par) && par != null)
				{
					SkeletonEdge e = WireframeSkeleton.EdgeBetween(current, par);
					Matrix3x3 tr = _transforms[par];
					Vect2[] contour = _transformedContours[par];
					// t1 and t2 are the shared edge's endpoints, taken into the parent's plane
					// coordinates and then through the parent's layout matrix.
					Vect2 s1, s2,
						t1 = par.CoveringPlane.InverseTransform.HomogeneTransform(e.StartVertex.Coords).XY,
						t2 = par.CoveringPlane.InverseTransform.HomogeneTransform(e.EndVertex.Coords).XY;
					t1 = tr.HomogeneTransform(t1);
					t2 = tr.HomogeneTransform(t2);

					// s1 and s2 are the same endpoints in the child's own plane coordinates; v1
					// and v2 are the edge's direction before and after layout.
					s1 = current.CoveringPlane.InverseTransform.HomogeneTransform(e.StartVertex.Coords).XY;
					s2 = current.CoveringPlane.InverseTransform.HomogeneTransform(e.EndVertex.Coords).XY;
					Vect2 v1 = s2 - s1;
					Vect2 v2 = t2 - t1;
					// Unit normal of the shared edge in the parent's laid-out coordinates, scaled by
					// the gap, so the rotated child is moved that far off the edge. With a gap of 0
					// both candidate placements are the same.
					Vect2 diff = (new Vect2(v2.y, -v2.x)).Normalized * GridPolygonDistance; //vector signifying grid polygon distance!!

					// theta is the counter-clockwise turn from the child's edge direction to the
					// laid-out edge direction. The matrix is built from the offset -s1 and this
					// angle, then translated to t1 plus or minus the gap.
					double theta = Vect2.EnclosingAngleCounterClockwise(v1, v2);
					Matrix3x3 toOrigin = Matrix3x3.CreateAffineTransform(-s1, theta);
					Matrix3x3 finalTransform = toOrigin * Matrix3x3.CreateTranslation(t1 + diff);
					Matrix3x3 finalTransformInv = toOrigin * Matrix3x3.CreateTranslation(t1 - diff);

					Vect2[] transformedContour = GetContour(current, ref finalTransform);
					Vect2[] transformedContourInv = GetContour(current, ref finalTransformInv);
					// Overlap is tested only against the parent's contour. If the +diff placement
					// intersects it, the -diff placement is used without a further check.
					if (!GpcClipper.DoIntersect(contour, transformedContour, ref _apx))
					{
						_transforms[current] = finalTransform;
						_transformedContours[current] = transformedContour;
					}
					else
					{
						_transforms[current] = finalTransformInv;
						_transformedContours[current] = transformedContourInv;
					}
				}

				// Only tree edges lead to children, and visited faces are skipped, so each face is
				// placed once.
				foreach (SkeletonEdge e in current.Edges.Where(e => _edges.Contains(e)))
				{
					SkeletonFace child = e.OppositeFace(current);
					if(visited.ContainsKey(child))
					{
						continue;
					}
					visited[child] = current;
					stack.Push(child);
				}
			}

			// Bounding box of all laid-out contours. For example, if its minimum corner is (-3,
			// 2), every matrix gets a translation by (3, -2) appended. The stored contours are not
			// shifted.
			AABB2 despl = new AABB2(_transformedContours.Values.SelectMany(c => c));
			Matrix3x3 translation = Matrix3x3.CreateTranslation(-despl.Min);
			foreach (SkeletonFace f in _transforms.Keys.ToList())
			{
				Matrix3x3 final = _transforms[f];
				final *= translation;
				_transforms[f] = final;
			}
		}

		private static Vect2[] GetContour(SkeletonFace face, ref Matrix3x3 transform)
		{
			Vect2[] res = face.CoveringPlane.Polygon2D.Vertices.ToArray();
			transform.HomogeneTransformAllInplace(res);
			return res;
		}

		/// <summary>
		/// GetSkeletonFace returns null for a plane with no face.
		/// </summary>
		public bool AreConnected(CoveringPlane cp1, CoveringPlane cp2)
		{
			return AreConnected(WireframeSkeleton.GetSkeletonFace(cp1), WireframeSkeleton.GetSkeletonFace(cp2));
		}

		/// <summary>
		/// Only the spanning-tree edges are checked, not every edge of the skeleton.
		/// </summary>
		public bool AreConnected(SkeletonFace face1, SkeletonFace face2)
		{
			return _edges.Any(e => e.IsEdgeOfFaces(face1, face2));
		}

		#endregion

		/// <summary>
		/// A plane with no face gives a null key, and the dictionary lookup then throws.
		/// </summary>
		public Matrix3x3 GetTransform(CoveringPlane coveringPlane)
		{
			return _transforms[WireframeSkeleton.GetSkeletonFace(coveringPlane)];
		}
	}
}
