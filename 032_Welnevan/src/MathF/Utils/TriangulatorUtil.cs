/*
 * Prepares generic vertex loops for triangulation and maps the result back to the caller's
 * vertices. LoopCleaner reduces a loop to positions, dropping coincident neighbours, collinear
 * middle points and a closing duplicate, and records for each survivor its index in the
 * concatenation of contour, holes and Steiner points. The generic Triangulate cleans the contour
 * and holes this way, discards loops left with fewer than three points, triangulates through an
 * ITriangulator and turns each returned index back into an original vertex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Topology;
using Welnevan.Utils;

namespace Welnevan.MathF.Utils
{
	internal class LoopCleaner<TVertex> where TVertex : IVertex2
	{
		private readonly ApproximateComparer _apx;

		internal LoopCleaner()
		{
			// This constructor is the one CreatePositionsData uses, so the triangulator's own
			// comparer plays no part in loop cleaning.
			_apx = new ApproximateComparer(0.0315998867);
		}

		public LoopCleaner(ref ApproximateComparer apx)
		{
			_apx = apx;
		}

		/// <summary>
		/// indexMapping receives baseIdx plus the input position of each surviving vertex; baseIdx
		/// then advances by the full input length, removed vertices included, so the next loop's
		/// indices still match the original concatenated layout. Returns true when at least three
		/// vertices remain.
		/// </summary>
		public bool Clean(TVertex[] dirtyLoop, List<int> indexMapping, ref int baseIdx, out Vect2[] cleanedLoop)
		{
			List<Vect2> vectorList = new List<Vect2>(dirtyLoop.Length);
			List<int> localIdxs = new List<int>(dirtyLoop.Length);
			for (int i = 0; i < dirtyLoop.Length; i++)
			{
				vectorList.Add(dirtyLoop[i].Position);
				localIdxs.Add(baseIdx + i);
			}
			baseIdx += dirtyLoop.Length;

			for (int i = 0; i < vectorList.Count; i++)
			{
				Vect2 a = vectorList[i];
				Vect2 b = vectorList[(i + 1) % vectorList.Count];
				// A vertex equal to its successor (wrapping to the first) is removed and the same
				// position is examined again.
				if (_apx.Equals(a, b))
				{
					vectorList.RemoveAt(i);
					localIdxs.RemoveAt(i);
					i--;
					continue;
				}
				Line2 line = Line2.From2Points(a, b);
				Vect2 c = vectorList[(i + 2) % vectorList.Count];
				// The line through a and the first b is kept for the whole run, so each following
				// point on it is removed in turn. Example: (0,0),(1,0),(2,0),(2,1) at i = 0 drops
				// (1,0), then stops at (2,1), leaving (0,0),(2,0),(2,1).
				while (vectorList.Count > 2 && i < vectorList.Count)
				{
					if (_apx.Equals(a, b))
					{
						a = b;
						vectorList.RemoveAt(i);
						localIdxs.RemoveAt(i);
					}
					else if (line.ContainsPoint(c))
					{
						int nextIdx = (i + 1) % vectorList.Count;
						vectorList.RemoveAt(nextIdx);
						localIdxs.RemoveAt(nextIdx);
					} else break;
					b = c;
					c = vectorList[(i + 2) % vectorList.Count];
				}
			}
			// Drops a closing vertex that repeats the first one.
			if (vectorList.Count > 1) {
				var startV = vectorList[0]; var endV = vectorList[vectorList.Count-1];
				if (_apx.Equals(startV, endV)) {
					int lastI = vectorList.Count - 1;
					vectorList.RemoveAt(lastI);
					localIdxs.RemoveAt(lastI);
				}
			}

			cleanedLoop = vectorList.ToArray();
			indexMapping.AddRange(localIdxs);
			return cleanedLoop.Length > 2;
		}

		/// <summary>
		/// Runs the same removal passes as Clean on a copy of the positions, leaving the input
		/// unchanged, and returns true when at least three survive.
		/// </summary>
		public bool IsDirty(IEnumerable<TVertex> loop)
		{
			List<Vect2> vectorList = loop.Select(v => v.Position).ToList();

			for (int i = 0; i < vectorList.Count; i++)
			{
				Vect2 a = vectorList[i];
				Vect2 b = vectorList[(i + 1) % vectorList.Count];
				if (_apx.Equals(a, b))
				{
					vectorList.RemoveAt(i);
					i--;
					continue;
				}
				Line2 line = Line2.From2Points(a, b);
				Vect2 c = vectorList[(i + 2) % vectorList.Count];
				while (vectorList.Count > 2 && i < vectorList.Count)
				{
					if (_apx.Equals(a, b))
					{
						a = b;
						vectorList.RemoveAt(i);
					}
					else if (line.ContainsPoint(c))
					{
						vectorList.RemoveAt((i + 1) % vectorList.Count);
					} else
						break;
					b = c;
					c = vectorList[(i + 2) % vectorList.Count];
				}
			}
			if (vectorList.Count > 1) {
				var startV = vectorList[0]; var endV = vectorList[vectorList.Count-1];
				if (_apx.Equals(startV, endV)) {
					int lastI = vectorList.Count - 1;
					vectorList.RemoveAt(lastI);
				}
			}
			return vectorList.Count > 2;
		}
	}

	/// <summary>
	/// A static utility class for performing 2D triangulation.
	/// All operations are performed on 2D data disregarding the Z values.
	/// All methods are array frendly, they traverse the arrays only once, nondestructively, and provide output control to the caller.
	/// Basically use Vector2 instead of Vector3.
	/// This implementation uses the Poly2Tri library
	/// <seealso cref="Poly2Tri"/>
	/// </summary>
	public static class Triangulator
	{
		/// <summary>
		/// THIS IS A FACTORY METHOD - for generating the actual implementation
		/// By default this performs the generation internally, but for you can decide to return cached or modified ITriangulator instance
		/// </summary>
		public static Func<ApproximateComparer, ITriangulator> Factory = apx => new DefaultTriangulator(apx);

		/// <summary>
		/// Create goes through Factory, so assigning a different delegate changes what both Create
		/// overloads return.
		/// </summary>
		public static ITriangulator Create(ApproximateComparer apx)
		{
			return Factory(apx);
		}

		public static ITriangulator Create()
		{
			return Create(ApproximateComparer.Default);
		}

		private static readonly Vect2[] EmptyVect2Array = new Vect2[0];

		public static int[] Triangulate(this ITriangulator triangulator, Vect2[] vertices, Vect2[][] holes, out int totalVertexCount)
		{
			return triangulator.Triangulate(vertices, holes, EmptyVect2Array, out totalVertexCount);
		}

		public static int[] Triangulate(this ITriangulator triangulator, Vect2[] vertices, Vect2[][] holes)
		{
			int vertexCount;
			return triangulator.Triangulate(vertices, holes, EmptyVect2Array, out vertexCount);
		}

		public static int[] Triangulate(this ITriangulator triangulator, Vect2[] vertices)
		{
			return Triangulate(triangulator, vertices, new Vect2[0][]);
		}

		/// <summary>
		/// Clean's boolean is ignored here; callers check the returned length instead.
		/// </summary>
		private static Vect2[] CreatePositionsData<TVertex>(TVertex[] vertices, List<int> map, ref int baseIdx) where TVertex : IVertex2
		{
			var l = new LoopCleaner<TVertex>();
			l.Clean(vertices,map,ref baseIdx,out var cleanedLoop);
			return cleanedLoop;
		}

		/// <summary>
		/// Steiner points are mapped without cleaning; baseIdx is taken by value because no loop
		/// follows them.
		/// </summary>
		private static Vect2[] CreatePositionsDataSteiner<TVertex>(TVertex[] vertices, List<int> map, int baseIdx) where TVertex : IVertex2
		{
			Vect2[] data = new Vect2[vertices.Length];
			for (int i = 0; i < vertices.Length; i++)
			{
				data[i] = vertices[i].Position;
				map.Add(baseIdx + i);
			}
			return data;
		}

		/// <summary>
		/// Returns null with vertexCount 0 when the contour keeps fewer than three points;
		/// otherwise vertexCount comes from the triangulator, which for DefaultTriangulator is the
		/// number of cleaned contour and hole vertices.
		/// </summary>
		public static TVertex[] Triangulate<TVertex>(this ITriangulator triangulator, TVertex[] vertices, TVertex[][] holes, TVertex[] steinerVertices, out int vertexCount) where TVertex : IVertex2
		{
			List<int> remappingIdxs = new List<int>(vertices.Length);

			int baseIdx = 0;
			Vect2[] vPositions = CreatePositionsData(vertices, remappingIdxs, ref baseIdx);
			if (vPositions.Length < 3)
			{
				vertexCount = 0;
				return null;
			}
			Vect2[][] hPositions = holes != null ? new Vect2[holes.Length][] : new Vect2[0][];
			for (int i = 0; i < hPositions.Length; i++)
			{
				int mapStart = remappingIdxs.Count;
				hPositions[i] = CreatePositionsData(holes[i], remappingIdxs, ref baseIdx);
				// A degenerate hole's mapping entries are removed so remappingIdxs stays aligned
				// with the positions passed on, while baseIdx still counts its vertices so later
				// indices address the original arrays.
				if (hPositions[i].Length < 3)
					remappingIdxs.RemoveRange(mapStart, remappingIdxs.Count - mapStart);
			}
			hPositions = hPositions.Where(h => h.Length > 2).ToArray();
			var steinerPositions = CreatePositionsDataSteiner(steinerVertices, remappingIdxs, baseIdx);

			var result = triangulator.Triangulate(vPositions, hPositions, steinerPositions, out vertexCount);

			// Each result index selects an entry of remappingIdxs, whose value is a position in
			// the original layout: contour, then each hole in full, then Steiner points.
			TVertex[] remappedVertices = new TVertex[result.Length];
			for (int i = 0; i < result.Length; i++)
			{
				int idx = remappingIdxs[result[i]];
				if (idx < vertices.Length)
					remappedVertices[i] = vertices[idx];
				else
				{
					// Example: a contour of 4, one hole of 3 and 2 Steiner points; index 5 becomes
					// 1 and selects holes[0][1], while 8 becomes 4, passes the hole, becomes 1 and
					// selects steinerVertices[1].
					idx -= vertices.Length;
					bool foundInHole = false;
					if (holes != null)
						for (int j = 0; j < holes.Length && !foundInHole; j++)
						{
							if (idx < holes[j].Length)
							{
								remappedVertices[i] = holes[j][idx];
								foundInHole = true;
							}
							else
							{
								idx -= holes[j].Length;
							}
						}
					if (!foundInHole)
						remappedVertices[i] = steinerVertices[idx];
				}
			}

			return remappedVertices;
		}

		public static TVertex[] Triangulate<TVertex>(this ITriangulator triangulator, TVertex[] vertices, TVertex[][] holes, TVertex[] steinerVertices) where TVertex : IVertex2
		{
			int cnt;
			return Triangulate(triangulator, vertices, holes, steinerVertices, out cnt);
		}

		public static TVertex[] Triangulate<TVertex>(this ITriangulator triangulator, TVertex[] vertices, TVertex[][] holes) where TVertex : IVertex2
		{
			int cnt;
			return Triangulate(triangulator, vertices, holes, new TVertex[0], out cnt);
		}

		/// <summary>
		/// Returns IsDirty's result: true when the loop keeps at least three vertices after
		/// cleaning with apx.
		/// </summary>
		public static bool AtLeastOneTriangle<TVertex>(IEnumerable<TVertex> vertices, ref ApproximateComparer apx) where TVertex : IVertex2
		{
			var t = new LoopCleaner<TVertex>(ref apx);
			return t.IsDirty(vertices);
		}
	}

}
