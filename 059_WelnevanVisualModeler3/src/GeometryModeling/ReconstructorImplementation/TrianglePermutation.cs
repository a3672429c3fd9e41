/*
 * Builds a renumbering of halfedges triangle by triangle: each appended triangle's three old
 * halfedges get the next three new indices. Once every triangle is appended, Apply rewrites mesh
 * indices, polyhedron containers and edge types into the new order. Per-halfedge data moves to new
 * positions, and stored halfedge references are remapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Collections;
using Welnevan.MathF.Utils;

namespace Welnevan.VisualModeler3.GeometryModeling.ReconstructorImplementation
{

	class TrianglePermutation
	{
		/// <summary>
		/// Maps each old halfedge to its new halfedge; -1 while unmapped.
		/// </summary>
		int[] _map;
		int _cnt = 0;

		readonly int _halfedgeCount;

		public int CounterPosition { get { return _cnt; } }

        public TrianglePermutation(int halfedgeCount)
		{
			_halfedgeCount = halfedgeCount;
			Clear();
		}

		public void Clear()
		{
			_map = Arrays.Fill(_halfedgeCount, -1);
			_cnt = 0;
		}


		public bool AppendTriangles(params int[] triangleStartHalfedges)
		{
			return AppendTriangles((IEnumerable<int>)triangleStartHalfedges);
		}
		public bool AppendTriangles(IEnumerable<int> triangleStartHalfedges)
		{
			// All stops at the first triangle that is already mapped, leaving the earlier ones
			// mapped.
			return triangleStartHalfedges.All(MapTriangle);
		}

		/// <summary>
		/// Unlike AppendTriangles it keeps going past mapped triangles and returns only the ones it
		/// mapped.
		/// </summary>
		public LimitedFastList<int> AppendTrianglesSafe(params int[] triangleStartHalfedges)
		{
			var result = new LimitedFastList<int>(triangleStartHalfedges.Length);
			for (int i = 0; i < triangleStartHalfedges.Length; ++i)
			{
				int triangleStartHalfedge = triangleStartHalfedges[i];
				if (MapTriangle(triangleStartHalfedge)) result.Add(triangleStartHalfedge);
			}
			return result;
		}

		bool MapTriangle(int tri)
		{
			int he1 = tri, he2 = tri + 1, he3 = tri + 2;
			// A triangle is refused if any of its halfedges already has a new index.
			if (_map[he1] >= 0 || _map[he2] >= 0 || _map[he3] >= 0) return false;

			
			_map[he1] = _cnt++;
			_map[he2] = _cnt++;
			_map[he3] = _cnt++;
			if (_cnt > _map.Length) throw new ReconstructionException(":(", info: tri);
			return true;
		}

		public int this[int prevHe] { get { return _map[prevHe]; } }

		public int[] ReorderHalfedges(IEnumerable<int> halfedges)
		{
			int[] arr = halfedges.ToArray();
			ReorderHalfedges(arr);
			return arr;
		}

        public void Apply(ReconstructionResult result)
        {
            Apply(result.Mesh, result.Polyhedron, result.EdgeData);
        }

		public void Apply(Mesh mesh, Polyhedron polyhedron, EdgeData edgeData)
		{
			if (mesh != null) mesh.Indices = ReorderDataOnHalfedges(mesh.Indices);
			if (polyhedron != null)
			{
				polyhedron.Halfedge2Vertex = ReorderDataOnHalfedges(polyhedron.Halfedge2Vertex);
				polyhedron.OppositeHalfedges = ReorderOppositeContainer(polyhedron.OppositeHalfedges);
				ReorderHalfedges(polyhedron.Vertex2Halfedge);
			}
			if (edgeData != null) edgeData.EdgeTypes = ReorderDataOnHalfedges(edgeData.EdgeTypes);
		}

		#region Reorder data

		/// <summary>
		/// Moves data[i] to position _map[i]; e.g. after appending triangle 3 and then 0 the map is
		/// [3,4,5,0,1,2], so data[0] lands at res[3]. An unmapped entry would give index -1, so the
		/// permutation must be complete.
		/// </summary>
		public T[] ReorderDataOnHalfedges<T>(T[] data)
		{
			if (data.Length != _map.Length) throw new ReconstructionException(":(", info: data);
			T[] res = new T[data.Length];
			for(int i = 0; i < data.Length; ++i)
			{
				int idx = _map[i];
				res[idx] = data[i];
			}
            return res;
		}

		int[] ReorderOppositeContainer(int[] prevOpposite)
		{
			if (prevOpposite.Length != _map.Length) throw new Exception(":'(");
			
			int[] newOpposite = new int[prevOpposite.Length];
			for (int i = 0; i < prevOpposite.Length; ++i)
			{
				int heIdx = _map[i];
				int val = prevOpposite[i];
				// The values are halfedge indices too, so they are remapped; a negative value
				// means no opposite and is kept.
				if (val >= 0) val = _map[val];
				newOpposite[heIdx] = val;
			}
			return newOpposite;
		}
		#endregion Reorder data

		/// <summary>
		/// Rewrites values in place, not positions, and keeps negatives; used on vertex-to-halfedge
		/// lists and face loops, whose own order must not change.
		/// </summary>
		public void ReorderHalfedges(int[] halfedges)
		{
			for (int i = 0; i < halfedges.Length; ++i)
			{
                int he = halfedges[i];
				if (he >= 0) halfedges[i] = _map[he];
			}
        }
	}
}
