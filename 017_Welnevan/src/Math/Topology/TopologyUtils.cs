using Welnevan.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Algorithms;

namespace Welnevan.Math.Topology
{
	public static class TopologyUtils
	{
		#region Graph

		/// <summary>
		/// Retruns a Coordinate value of vertex on certain axis
		/// </summary>
		/// <param name="vertex"></param>
		/// <param name="axis">X or Y</param>
		/// <returns></returns>
		public static double CoordOnAxis(this IVertex2 vertex, Axis axis)
		{
			switch (axis)
			{
				case Axis.X: return vertex.Position.x;
				default: return vertex.Position.y;
			}
		}

		#endregion

		#region SimpleGraph stuff
		public static IGraphVertex OppositeVertex(this IGraphVertex from, IGraphEdge onEdge)
		{
			// 1-2; =2 neighbour
			return onEdge.StartVertex != from ?
				//it is start_v so return neighbour
				onEdge.StartVertex :
				//it is end_v so return start_v;
				onEdge.EndVertex;
		}

		public static IGraphVertex OppositeVertex(this IGraphEdge edge, IGraphVertex from)
		{
			return from.OppositeVertex(edge);
		}

		public static IVertex2 OppositeVertex(this IVertex2 from, IEdge2 onEdge)
		{
			// 1-2; =2 neighbour
			return onEdge.StartVertex != from ?
				//it is start_v so return neighbour
				onEdge.StartVertex :
				//it is end_v so return start_v;
				onEdge.EndVertex;
		}

		public static IVertex2 OppositeVertex(this IEdge2 edge, IVertex2 from)
		{
			return from.OppositeVertex(edge);
		}

		public static TVertex OppositeVertex<TVertex>(TVertex from, IGraphEdge onEdge) where TVertex : class, IGraphVertex
		{
			// 1-2; =2 neighbour
			return (TVertex)(
				((TVertex)onEdge.StartVertex == from) ?
				//it is start_v so return neighbour
				onEdge.EndVertex :
				//it is end_v so return start_v;
				onEdge.StartVertex
				);
		}

		public static TVertex OppositeVertex<TVertex>(this IGraphEdge edge, TVertex from) where TVertex : class, IGraphVertex
		{
			return OppositeVertex(from, edge);
		}
		/// <summary>
		/// Returns default(TVertex) for an empty sequence. On ties, the first vertex found wins,
		/// because the comparison is strict.
		/// </summary>
		public static TVertex FindClosest<TVertex>(this IEnumerable<TVertex> vertices, Vect2 from) where TVertex : IVertex2
		{
			var min = double.MaxValue;
			TVertex minVertex = default(TVertex);

			foreach (var v in vertices)
			{
				var dist = Vect2.SquaredDistance(v.Position, from);
				if (dist < min)
				{
					min = dist;
					minVertex = v;
				}
			}
			return minVertex;
		}
		/// <summary>
		/// Returns default(TVertex) for an empty sequence. On ties, the first vertex found wins.
		/// </summary>
		public static TVertex FindClosest<TVertex>(this IEnumerable<TVertex> vertices, Vect3 from) where TVertex : IVertex3
		{
			var min = double.MaxValue;
			TVertex minVertex = default(TVertex);
			foreach (var v in vertices)
			{
				var dist = Vect3.SquaredDistance(v.Coords, from);
				if (dist < min)
				{
					min = dist;
					minVertex = v;
				}
			}
			return minVertex;
		}
		/// <summary>
		/// Finds an edge shared by reference between the two vertices' edge lists, or null if there
		/// is none. The cost is the product of the two degrees.
		/// </summary>
		public static IGraphEdge EdgeBeetween(IGraphVertex v1, IGraphVertex v2)
		{
			return v1.Edges.FirstOrDefault(e1 => v2.Edges.Any(e2 => e1 == e2));
		}
		public static IEdge2 EdgeBeetween(IVertex2 v1, IVertex2 v2)
		{
			return v1.Edges.FirstOrDefault(e1 => v2.Edges.Any(e2 => e1 == e2));
		}
		public static TEdge EdgeBeetween<TEdge>(IVertex2 v1, IVertex2 v2) where TEdge : class, IEdge2
		{
			return (TEdge)v1.Edges.FirstOrDefault(e1 => v2.Edges.Any(e2 => e1 == e2));
		}
		/// <summary>
		/// This is the shoelace sum over consecutive pairs only. The closing edge is never added,
		/// so the list must repeat its first vertex at the end. For the square
		/// (0,0),(1,0),(1,1),(0,1),(0,0) the terms are 0+1+1+0, giving 2 * 0.5 = 1.
		/// Counter-clockwise rings give positive values and clockwise rings give negative ones.
		/// </summary>
		public static double SignedPolygonArea(IList<IVertex2> polyVertices)
		{
			double area = 0;
			for (int i = 0; i < polyVertices.Count - 1; i++)
			{
				Vect2 pa = polyVertices[i].Position;
				Vect2 pb = polyVertices[i + 1].Position;
				area += pa.x * pb.y - pb.x * pa.y;
			}
			return area * 0.5;
		}

		public static double SignedPolygonArea(IList<Vect2> polyVertices)
		{
			double area = 0;
			for (int i = 0; i < polyVertices.Count - 1; i++)
			{
				Vect2 pa = polyVertices[i];
				Vect2 pb = polyVertices[i + 1];
				area += pa.x * pb.y - pb.x * pa.y;
			}
			return area * 0.5;
		}

		public static double UnsignedPolygonArea(IList<IVertex2> polyVertices)
		{
			return System.Math.Abs(SignedPolygonArea(polyVertices));
		}

		public static  IGraphEdge EdgeTowards(this IGraphVertex v1, IGraphVertex v2)
		{
			return EdgeBeetween(v1, v2);
		}
		public static IEdge2 EdgeTowards(this IVertex2 v1, IVertex2 v2)
		{
			return EdgeBeetween(v1, v2);
		}
		/// <summary>
		/// Returns edge Start_Vertex Position
		/// </summary>
		/// <param name="edge"></param>
		/// <returns></returns>
		public static Vect2 StartPosition(this IEdge2 edge)
		{
			return edge.StartVertex.Position;
		}
		/// <summary>
		/// Returns edge End_Vertex Position
		/// </summary>
		/// <param name="edge"></param>
		/// <returns></returns>
		public static Vect2 EndPosition(this IEdge2 edge)
		{
			return edge.EndVertex.Position;
		}
		/// <summary>
		/// Returns edge Start_Vertex Position
		/// </summary>
		/// <param name="edge"></param>
		/// <returns></returns>
		public static Vect3 StartPosition(this IEdge3 edge)
		{
			return edge.StartVertex.Coords;
		}
		/// <summary>
		/// Returns edge End_Vertex Position
		/// </summary>
		/// <param name="edge"></param>
		/// <returns></returns>
		public static Vect3 EndPosition(this IEdge3 edge)
		{
			return edge.EndVertex.Coords;
		}
		public static Vect2 CenterPosition(this IEdge2 edge)
		{
			return (edge.StartPosition() + edge.EndPosition()) * 0.5;
		}
		public static Vect3 CenterPosition(this IEdge3 edge)
		{
			return (edge.StartPosition() + edge.EndPosition()) * 0.5;
		}
		public static LineSegment2 Segment(this IEdge2 edge)
		{
			return new LineSegment2(edge);
		}
		public static LineSegment3 Segment(this IEdge3 edge)
		{
			return new LineSegment3(edge);
		}
		public static Line2 Line(this IEdge2 edge)
		{
			return new Line2(edge);
		}
		public static Line3 Line(this IEdge3 edge)
		{
			return new Line3(edge);
		}
		public static Vect2 Direction(this IEdge2 e)
		{
			return e.EndVertex.Position - e.StartVertex.Position;
		}
		public static Vect3 Direction(this IEdge3 e)
		{
			return e.EndVertex.Coords - e.StartVertex.Coords;
		}
		public static bool IsVertical(this IEdge2 e)
		{
			return e.Line().IsVertical();
		}
		public static bool IsVertical(this IEdge3 e)
		{
			return e.Line().IsVertical();
		}
		public static bool IsHorizontal(this IEdge2 e)
		{
			return e.Line().IsHorizontal();
		}
		public static bool IsHorizontal(this IEdge3 e)
		{
			return e.Line().IsHorizontal();
		}
		public static IEnumerable<IVertex3> GetVertices(this IEdge3 e)
		{
			return new[] { e.StartVertex, e.EndVertex };
		}
		public static bool IsCollinearWith(this IEdge3 e1, IEdge3 e2, ref ApproximateComparer apx)
		{
			Line3 thisLine = e1.Line();
			return thisLine.ContainsPoint(e2.StartVertex.Coords, ref apx) &&
				thisLine.ContainsPoint(e2.EndVertex.Coords, ref apx);
		}
		public static bool HasOrientation(this IEdge2 e, Orientation o)
		{
			return o == Orientation.Horizontal ? e.IsHorizontal() : e.IsVertical();
		}
		public static bool HasOrientation(this IEdge3 e, Orientation o)
		{
			return o == Orientation.Horizontal ? e.IsHorizontal() : e.IsVertical();
		}
		public static Orientation? OrientationOrNull(this IEdge2 e)
		{
			return e.IsHorizontal() ? Orientation.Horizontal : e.IsVertical() ? Orientation.Vertical : null;
		}
		public static Orientation? OrientationOrNull(this IEdge3 e)
		{
			return e.IsHorizontal() ? Orientation.Horizontal : e.IsVertical() ? Orientation.Vertical : null;
		}
		/// <summary>
		/// Collects all vertices from the supplied edges
		/// </summary>
		public static IEnumerable<TVertex> AllNodes<TVertex, TEdge>(this IEnumerable<TEdge> edges)
			where TVertex : IGraphVertex
			where TEdge : IGraphEdge
		{
			// The set removes vertices shared by several edges. The order of the result is not
			// defined.
			HashSet<TVertex> hs = new HashSet<TVertex>();
			foreach (var edge in edges)
			{
				hs.Add((TVertex)edge.StartVertex);
				hs.Add((TVertex)edge.EndVertex);
			}
			return hs;
		}
		/// <summary>
		/// Collects all vertices from the supplied edges
		/// </summary>
		public static IEnumerable<IVertex3> AllNodes(this IEnumerable<IEdge3> edges)
		{
			HashSet<IVertex3> hs = new HashSet<IVertex3>();
			foreach (var edge in edges)
			{
				hs.Add(edge.StartVertex);
				hs.Add(edge.EndVertex);
			}
			return hs;
		}
		/// <summary>
		/// Gets the other end of all edges originating from the vertex
		/// </summary>
		public static IEnumerable<TVertex> NeighbourNodes<TVertex>(this TVertex v)
			where TVertex : IGraphVertex
		{
			return v.Edges.Select(e => (TVertex)OppositeVertex(v, e));
		}
		/// <summary>
		/// Gets the other end of all edges originating from the vertex
		/// </summary>
		public static IEnumerable<TVertex> NeighbourNodes<TVertex, TEdge>(this TVertex v, Func<TEdge, bool> edgeFilter)
			where TVertex : IGraphVertex
			where TEdge : IGraphEdge
		{
			return v.Edges.Where(e => edgeFilter((TEdge)e)).Select(e => (TVertex)OppositeVertex(v, e));
		}

		/// <summary>
		/// Gets the other end of the edge with the smallest enclosing angle from this
		/// graph vertex, and the specified edge attribute
		/// </summary>
		/// <param name="node"></param>
		/// <param name="fromEdge"></param>
		/// <returns></returns>
		public static TVertex LeftMostNeighbour<TVertex>(this TVertex node, IEdge2 fromEdge, Predicate<IEdge2> edgeEnabler = null)
			where TVertex : class, IVertex2
		{
			TVertex previous = ((IGraphEdge)fromEdge).OppositeVertex(node);
			return node.LeftMostNeighbour(previous, edgeEnabler);
		}
		/// <summary>
		/// Gets the other end of the edge with the smallest enclosing angle from this
		/// graph vertex, and the specified edge attribute
		/// </summary>
		/// <param name="node"></param>
		/// <param name="fromEdge"></param>
		/// <returns></returns>
		public static TVertex LeftMostNeighbour<TVertex>(this TVertex node, TVertex previous, Predicate<IEdge2> edgeEnabler = null)
			where TVertex : class, IVertex2
		{
			TVertex min_v = null;

			Vect2 origo = node.Position;
			Vect2 reference = previous.Position - node.Position;

			double minAngle = double.MaxValue;
			if (edgeEnabler == null)
				edgeEnabler = e => true;

			foreach (var edge in node.Edges.Where(e => edgeEnabler(e)))
			{
				TVertex cand = ((IGraphEdge)edge).OppositeVertex(node);
				if (cand == previous)
					continue;


				var distance = Vect2.EnclosingAngleCounterClockwise(cand.Position - origo, reference);
				if (distance < minAngle)
				{
					minAngle = distance;
					min_v = cand;
				}
			}

			return min_v;
		}
		public static Vect2 DirTo(this IVertex2 from, IVertex2 to)
		{
			return to.Position - from.Position;
		}
		/// <summary>
		/// Gets the other end of the edge with the largest enclosing angle from this
		/// graph vertex, and the specified edge attribute
		/// </summary>
		/// <param name="node"></param>
		/// <param name="fromEdge"></param>
		/// <returns></returns>
		public static TVertex RightMostNeighbour<TVertex>(this TVertex node, IEdge2 fromEdge, Predicate<IEdge2> edgeEnabler = null)
			where TVertex : class, IVertex2
		{
			TVertex previous = ((IGraphEdge)fromEdge).OppositeVertex(node);
			return node.RightMostNeighbour(previous, edgeEnabler);
		}

		/// <summary>
		/// Gets the other end of the edge with the largest enclosing angle from this
		/// graph vertex, and the specified edge attribute
		/// </summary>
		/// <param name="node"></param>
		/// <param name="fromEdge"></param>
		/// <returns></returns>
		public static TVertex RightMostNeighbour<TVertex>(this TVertex node, TVertex previous, Predicate<IEdge2> edgeEnabler = null)
			where TVertex : class, IVertex2
		{
			TVertex max_edge = null;

			Vect2 origo = node.Position;
			Vect2 reference = previous.Position - node.Position;

			double maxAngle = double.MinValue;
			if (edgeEnabler == null)
				edgeEnabler = e => true;

			foreach (var edge in node.Edges.Where(e => edgeEnabler(e)))
			{
				var cand = ((IGraphEdge)edge).OppositeVertex(node);
				if (cand == previous)
					continue;


				var distance = Vect2.EnclosingAngleCounterClockwise(cand.Position - origo, reference);
				if (distance > maxAngle)
				{
					maxAngle = distance;
					max_edge = cand;
				}
			}

			return max_edge;
		}

		/// <summary>
		/// For each edge at start, the walk follows the chain of vertices that lie on that edge's
		/// geometry, for example a straight line through start, until no further neighbour lies on
		/// it. The result holds one path per edge of start, in edge order.
		/// </summary>
		public static IList<IList<TVertex>> GetContinousStar<TVertex>(this TVertex start,
			Func<IGraphEdge, object> getEdgeGeometry,
			Func<object, IGraphVertex, bool> containsVertexFunc
			)
			where TVertex : class, IGraphVertex
		{

			//(start)
			//[]<--
			//   [0]-->[]
			//[] <---    
			//   [1]-->[]

			var outLoops = new List<IList<TVertex>>(start.EdgeCount);

			foreach (var edge in start.Edges)
			{
				var path = new List<TVertex>();
				TVertex vertex = OppositeVertex(start, edge);
				var geometry = getEdgeGeometry(edge);

				path.Add(vertex);
				IGraphEdge nextEdge = edge;
				IGraphVertex nextVertex = vertex;

				//go in circles
				do
				{
					//foreach neighbour predicatly
					vertex = (TVertex)NextVertex(nextVertex, nextEdge, v => containsVertexFunc(geometry, v), out nextEdge);
					if (vertex != null)
					{
						path.Add(vertex);
						nextVertex = vertex;
					}


				} while (vertex != null);

				outLoops.Add(path);
			}

			return outLoops;
		}


		/// <summary>
		/// Returns the first neighbour, in edge order, that satisfies the predicate, excluding the
		/// neighbour reached through previousEdge. The edge used is passed out so the next step
		/// does not walk back along it.
		/// </summary>
		static IGraphVertex NextVertex(IGraphVertex from, IGraphEdge previousEdge, Func<IGraphVertex, bool> containsPoint,
			out IGraphEdge nextEdge
			)
		{

			foreach (var edge in from.Edges)
			{
				if (edge == previousEdge)
					continue;

				var next = OppositeVertex(from, edge);

				if (containsPoint(next))
				{
					nextEdge = edge;
					return next;
				}
			}

			nextEdge = null;
			return null;
		}

		public static IList<IList<TVertex>> GetContinousStar<TVertex>(this TVertex start, Func<IEdge2, ICurve2> getEdgeGeometry)
			where TVertex : class, IVertex2
		{
			return start.GetContinousStar(
				e => getEdgeGeometry((IEdge2)e),
				(g, v) => ((ICurve2)g).ContainsPoint(((IVertex2)v).Position));
		}

		#region CW & RINGS

		/// <summary>
		/// Winding-number test over a ring whose first vertex is repeated at the end. Upward
		/// crossings add and downward crossings subtract. Only a negative total counts as inside,
		/// so the answer depends on the ring's winding direction. A ring with fewer than two
		/// entries never enters the loop and gives false.
		/// </summary>
		public static bool ContainsPointCW(IList<IVertex2> verticesLastRepeated, Vect2 p)
		{
			int windingNumber = 0;

			for (int i = 0; i < verticesLastRepeated.Count - 1; i++)
			{
				var A = verticesLastRepeated[i].Position;
				var B = verticesLastRepeated[i + 1].Position;
				var S = B - A;
				var T = p - A;

				// The half-open rule (A.y <= p.y < B.y, and the reverse) counts a vertex lying
				// exactly at p.y only once, so crossing through a vertex is not counted twice.
				if (A.y <= p.y)
				{
					//			A
					//			|
					//			|
					//	o		|
					//B->o		v
					if (B.y > p.y)
					{
						if (Vect2.Cross(S, T) >= 0) //t-prod <=> !left
							windingNumber++;
					}
				}
				else
				{
					//	o		^
					//B->o		|
					//			|
					//			|
					//			A

					if (B.y <= p.y)
					{
						if (Vect2.Cross(S, T) < 0)
							windingNumber--;
					}
				}
			}

			return windingNumber < 0;
		}

		/// <summary>
		/// Walks along the curve from start, always taking the first neighbour on the curve that is
		/// neither start nor already collected. end itself is left out of the result. First()
		/// throws if no such neighbour exists before end is reached.
		/// </summary>
		public static IList<TVertex> GetVerticesBetween<TVertex>(this IPlanarGeometricGraph graph, TVertex start, TVertex end, ICurve2 onCurve, ref ApproximateComparer apx)
			where TVertex : class, IVertex2
		{
			TVertex c = start;
			List<TVertex> result = new List<TVertex>();
			// A copy is made because a ref parameter cannot be captured inside the lambda.
			ApproximateComparer apxCpy = apx;
			while (c != end)
			{
				c = c.NeighbourNodes().First(n => onCurve.CurveContainsPoint(n.Position, ref apxCpy) && n != start && !result.Contains(n));
				if (c != end)
					result.Add(c);

			}

			return result;
		}

		#endregion

		#endregion

		#region Vector3

		/// <summary>
		/// Newell's method. The modulo wraps the last vertex back to the first, so the loop must
		/// not repeat its first vertex at the end. The terms sum to twice the projected areas, and
		/// normalizing removes that scale. A degenerate or empty loop leaves a zero vector before
		/// normalizing.
		/// </summary>
		public static Vect3 CalculateNormal(Vect3[] vertexLoopLastNotRepeated)
		{
			Vect3 normal = Vect3.Zero;
			for (int i = 0; i < vertexLoopLastNotRepeated.Length; i++)
			{
				Vect3 current = vertexLoopLastNotRepeated[i];
				Vect3 next = vertexLoopLastNotRepeated[(i + 1) % vertexLoopLastNotRepeated.Length];

				normal.x += (current.y - next.y) * (current.z + next.z);
				normal.y += (current.z - next.z) * (current.x + next.x);
				normal.z += (current.x - next.x) * (current.y + next.y);
			}

			return normal.Normalized;
		}
		/// <summary>
		/// Compares two rings by vertex reference, allowing rotation. The counts must match, so the
		/// second list is expected to carry a repeated end vertex too. The last element of each
		/// list is skipped, both in the search and in the comparison.
		/// </summary>
		public static bool EqualRegionsByVertexReferences<TVertex1, TVertex2>(this IList<TVertex1> vertices1LastRepeated, IList<TVertex2> vertices2)
		{
			if (vertices1LastRepeated.Count != vertices2.Count)
				return false;

			//loop vertices2 until equal vertex found
			//(vertices.Count-1) => extra 
			int idx1 = 0;
			// Searches for the start of vertices1 in vertices2, excluding the last (repeated)
			// entry. If it is not found, idx1 stops at Count - 1, not Count.
			for (; (idx1 < vertices2.Count - 1) && ((object)vertices2[idx1] != (object)vertices1LastRepeated[0]); idx1++) ;

			if (idx1 >= vertices2.Count)
				return false;

			//we start from the vertex -> true | false
			int idx2 = 0; for (int i = idx1; idx2 < vertices1LastRepeated.Count - 1; idx2++, i++)
			{
				//if we got to the end of the new ls -> go to start(0)
				if (i == vertices2.Count - 1)
					i = 0;

				if ((object)vertices1LastRepeated[idx2] != (object)vertices2[i])
					return false;
			}

			return true;
		}



		#endregion
		#region Undirected Linear Chains

		public static bool AlwaysMatchEdgesPredicate<TEdge>(TEdge a, TEdge b)
		{
			return true;
		}
		public static bool HasMutualVertexWith<TEdge>(this TEdge a, TEdge b) where TEdge : IEdge3
		{
			return a.HasMutualVertexWith(b, ref ApproximateComparer.Default);
		}
		public static bool HasMutualVertexWith<TEdge>(this TEdge a, TEdge b, ref ApproximateComparer apx) where TEdge : IEdge3
		{
			// ___<___
			// ___>___

			return apx.Equals(a.StartVertex.Coords, b.EndVertex.Coords) ||
				apx.Equals(a.EndVertex.Coords, b.StartVertex.Coords);
		}
		/// <summary>
		/// Returns true if first edge's start or end vertex coords equal with second edge's StartOrEndVertex coords
		/// </summary>
		public static bool HasMutualVertexWithUndirected<TEdge>(this TEdge a, TEdge b) where TEdge : IEdge3
		{
			return a.HasMutualVertexWithUndirected(b, ref ApproximateComparer.Default);
		}
		/// <summary>
		/// Returns true if first edge's start or end vertex coords equal with second edge's StartOrEndVertex coords
		/// </summary>
		public static bool HasMutualVertexWithUndirected<TEdge>(this TEdge a, TEdge b, ref ApproximateComparer apx) where TEdge : IEdge3
		{
			return apx.Equals(a.StartVertex.Coords, b.EndVertex.Coords) ||
				apx.Equals(a.StartVertex.Coords, b.StartVertex.Coords) ||
				apx.Equals(a.EndVertex.Coords, b.StartVertex.Coords) ||
				apx.Equals(a.EndVertex.Coords, b.EndVertex.Coords);
		}

		/// <summary>
		/// Returns the maximal directed linear chains from the given directed edges.
		/// <para>
		/// Note that edge chain completion will be done using StartVertex - EndVertex coordinate references, which means that
		/// in every chain, the next edge's StartVertex will be the previous edge's EndVertex
		/// </para>
		/// </summary>
		/// <typeparam name="TEdge">Type of the input edges</typeparam>
		/// <param name="edges">Input edges</param>
		/// <param name="apx">Coordinate comparer used for mutual vertex expressions</param>
		/// <returns>List of directed edge chains</returns>
		public static List<List<TEdge>> GetMaximalDirectedEdgeChains<TEdge>(IEnumerable<TEdge> edges, ref ApproximateComparer apx)
			where TEdge : IEdge3
		{
			return GetMaximalDirectedEdgeChains(edges, AlwaysMatchEdgesPredicate, ref apx);
		}
		/// <summary>
		/// Returns the maximal directed linear chains from the given directed edges.
		/// <para>
		/// Note that edge chain completion will be done using StartVertex - EndVertex coordinate references, which means that
		/// in every chain, the next edge's StartVertex will be the previous edge's EndVertex
		/// </para>
		/// </summary>
		/// <typeparam name="TEdge">Type of the input edges</typeparam>
		/// <param name="edges">Input edges</param>
		/// <param name="apx">Coordinate comparer used for mutual vertex expressions</param>
		/// <returns>List of directed edge chains</returns>
		public static List<List<TEdge>> GetMaximalDirectedEdgeChains<TEdge>(IEnumerable<TEdge> edges, Func<TEdge,TEdge,bool> matchEdges, ref ApproximateComparer apx)
			where TEdge : IEdge3
		{
			var chains = edges.Select(edge => new List<TEdge> { edge }).ToList();
			var chainsFinal = new List<List<TEdge>>();
			if (chains.Count == 0)
				return chainsFinal;

			do
			{
				var chainCurrent = chains[0];
				chains.RemoveAt(0);

				int chainPreviousCount;

				do
				{
					chainPreviousCount = chainCurrent.Count;

					for (int i = 0; i < chains.Count; i++)
					{
						int joined = TryJoinDirected(chainCurrent, chains[i], matchEdges, ref apx);

						switch (joined)
						{
							// The joined result lives in chains[i]. Swapping makes it the current
							// chain, and the old current chain is then removed in the shared
							// branch below.
							case 1: //other merged, swap
								var tmp = chainCurrent;
								chainCurrent = chains[i];
								chains[i] = tmp;
								goto case -1;

							case -1: //this merged, remove and continue
								chains.RemoveAt(i);
								// Stepping i back keeps the scan from skipping the element that
								// moved into slot i after RemoveAt.
								i--;
								// Once a chain closes on itself it cannot grow further, so the
								// scan stops and the chain is kept as final.
								if (TopologyUtils.IsDirectedChainClosed(chainCurrent, ref apx))
								{
									goto outer;
								}
								break;

							default: //not joined
								break;
						}
					}
				} while (chainCurrent.Count > chainPreviousCount);
			outer:

				chainsFinal.Add(chainCurrent);

			} while (chains.Count > 0);


			return chainsFinal;
		}

		public static List<TEdge> GetMaximalDirectedEdgeChain<TEdge>(IEnumerable<TEdge> edges, TEdge startEdge, ref ApproximateComparer apx)
			where TEdge : IEdge3
		{
			return GetMaximalDirectedEdgeChain(edges, startEdge, AlwaysMatchEdgesPredicate, ref apx);
		}
		/// <summary>
		/// Grows a single chain from startEdge by adding at most one edge from the work set per
		/// pass, at either end. It stops when no edge fits, when the set is empty, or when the
		/// chain closes.
		/// </summary>
		public static List<TEdge> GetMaximalDirectedEdgeChain<TEdge>(IEnumerable<TEdge> edges, TEdge startEdge, Func<TEdge,TEdge,bool> matchEdges, ref ApproximateComparer apx)
			where TEdge : IEdge3
		{
			var maxChain = new List<TEdge> { startEdge };

			var workSet = new HashSet<TEdge>(edges);
			workSet.Remove(startEdge);

			do
			{
				int previousCount = maxChain.Count;
				TEdge edgeRemoved = default(TEdge);
				foreach (var edge in workSet)
				{
					if (maxChain.TryMergeEdge(edge,matchEdges,ref apx))
					{
						edgeRemoved = edge;
						break;
					}
				}
				// An unchanged count means no edge merged. Without this break, edgeRemoved would
				// still hold its default value.
				if (maxChain.Count <= previousCount)
				{
					break;
				}
				else
				{
					workSet.Remove(edgeRemoved);
				}
				if (TopologyUtils.IsDirectedChainClosed(maxChain, ref apx))
				{
					return maxChain;
				}
			} while (workSet.Count > 0);

			return maxChain;
		}

		/// <summary>
		/// Returns a list of undirected vertex chains from an EdgeList.
		/// <para>
		/// Note that this method is more inefficient than GetMaximalDirectedEdgeChains
		/// </para>
		/// </summary>
		/// <typeparam name="TEdge"></typeparam>
		/// <param name="edges"></param>
		/// <returns></returns>
		public static List<List<Vect3>> GetMaximalUndirectedEdgeChains<TEdge>(IEnumerable<TEdge> edges)
			where TEdge : IEdge3
		{
			return GetMaximalUndirectedEdgeChains(edges, ref ApproximateComparer.Default);
		}

		/// <summary>
		/// Returns a list of undirected vertex chains from an EdgeList.
		/// <para>
		/// Note that this method is more inefficient than GetMaximalDirectedEdgeChains
		/// </para>
		/// </summary>
		/// <typeparam name="TEdge"></typeparam>
		/// <param name="edges"></param>
		/// <param name="apx"></param>
		/// <returns></returns>
		public static List<List<Vect3>> GetMaximalUndirectedEdgeChains<TEdge>(IEnumerable<TEdge> edges, ref ApproximateComparer apx)
			where TEdge : IEdge3
		{
			var chains = edges.Select(edge => new List<Vect3> { edge.StartPosition(), edge.EndPosition() }).ToList();
			var chainsFinal = new List<List<Vect3>>();
			if (chains.Count == 0)
				return chainsFinal;
			do
			{
				var leftPath = chains[0];
				chains.RemoveAt(0);

				int leftPathCount;

				do
				{
					leftPathCount = leftPath.Count;

					for (int i = 0; i < chains.Count; i++)
					{
						bool joined = TryJoinUndirected(leftPath, chains[i], ref apx);

						if (joined)
						{
							chains.RemoveAt(i);
							i--;
							// The first point equal to the last point means the chain is closed,
							// and it is kept as final.
							if (apx.Equals(leftPath[0], leftPath[leftPath.Count - 1]))
							{
								goto outer;
							}
						}
					}
				} while (leftPath.Count > leftPathCount);
			outer:

				chainsFinal.Add(leftPath);

			} while (chains.Count > 0);


			return chainsFinal;
		}

		/// <summary>
		/// Attempts to join two directed edge chains
		/// </summary>
		/// <typeparam name="TEdge"></typeparam>
		/// <param name="directedChain1"></param>
		/// <param name="directedChain2"></param>
		/// <param name="apx"></param>
		/// <returns></returns>
		private static int TryJoinDirected<TEdge>(List<TEdge> directedChain1, List<TEdge> directedChain2, Func<TEdge,TEdge,bool> matchEdges, ref ApproximateComparer apx)
			where TEdge : IEdge3
		{
			var chain1First = directedChain1.First().StartVertex.Coords;
			var chain1Last = directedChain1.Last().EndVertex.Coords;
			var chain2First = directedChain2.First().StartVertex.Coords;
			var chain2Last = directedChain2.Last().EndVertex.Coords;

			if (apx.Equals(chain1Last, chain2First) && matchEdges(directedChain1.Last(),directedChain2.First()))
			{
				// ___<___<___ ___<___<___
				directedChain1.AddRange(directedChain2);
				return -1;
			}
			if (apx.Equals(chain1First, chain2Last) && matchEdges(directedChain1.First(),directedChain2.Last()))
			{
				// ___<___<___ ___<___<___
				directedChain2.AddRange(directedChain1);
				return 1;
			}
			return 0;
		}

		private static bool TryMergeEdge<TEdge>(this List<TEdge> directedChain, TEdge edge,  Func<TEdge, TEdge, bool> matchEdges, ref ApproximateComparer apx)
			where TEdge : IEdge3
		{
			var chain1First = directedChain.First().StartVertex.Coords;
			var chain1Last = directedChain.Last().EndVertex.Coords;
			var chain2First = edge.StartVertex.Coords;
			var chain2Last = edge.EndVertex.Coords;

			if (apx.Equals(chain1Last, chain2First) && matchEdges(directedChain.Last(),edge))
			{
				// ___<___<___ ___<<<___
				directedChain.Add(edge);
				return true;
			}
			if (apx.Equals(chain1First, chain2Last) && matchEdges(directedChain.First(),edge))
			{
				// ___<___<___ ___>>>___
				directedChain.Insert(0, edge);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Joins source onto target at whichever endpoints coincide, reversing source where needed.
		/// The shared point is dropped from source so that it appears only once in target.
		/// </summary>
		private static bool TryJoinUndirected(List<Vect3> target, List<Vect3> source, ref ApproximateComparer apx)
		{
			var chain1First = target[0];
			var chain1Last = target[target.Count - 1];
			var chain2First = source[0];
			var chain2Last = source[source.Count - 1];
			if (apx.Equals(chain2First, chain1First))
			{
				// _/_\_ \_/_
				target.InsertRange(0, source.Skip(1).Reverse());
				return true;
			}
			if (apx.Equals(chain2First, chain1Last))
			{
				// _/_\_ _\_/_
				for (int i = 1; i < source.Count; i++)
				{
					target.Add(source[i]);
				}
				return true;
			}
			if (apx.Equals(chain2Last, chain1First))
			{
				// _/_\_ \/_\_
				for (int i = source.Count - 2; i >= 0; i--)
				{
					target.Insert(0, source[i]);
				}
				return true;
			}
			if (apx.Equals(chain2Last, chain1Last))
			{
				// _/_\_ _/\_\_
				target.AddRange(Enumerable.Reverse(source).Skip(1));
				return true;
			}
			return false;
		}

		public static bool IsDirectedChainClosed<TEdge>(IList<TEdge> directedChain, ref ApproximateComparer apx)
			where TEdge : IEdge3
		{
			return apx.Equals(directedChain[0].StartVertex.Coords, directedChain.Last().EndVertex.Coords);
		}

		/// <summary>
		/// The result points from fromVertex to the other end, and its length equals the edge
		/// length.
		/// </summary>
		public static Vect3 GetDirectionTowardsOppositeVertex(this IEdge3 edge, IVertex3 fromVertex)
		{
			var opposite = edge.OppositeVertex(fromVertex);
			return opposite.Coords - fromVertex.Coords;
		}
		/// <summary>
		/// The result points from the other end into toVertex.
		/// </summary>
		public static Vect3 GetDirectionTowardsVertex(this IEdge3 edge, IVertex3 toVertex)
		{
			var opposite = edge.OppositeVertex(toVertex);
			return toVertex.Coords - opposite.Coords;
		}

		#endregion
		#region Regions / Manifolds / Surfaces

		/// <summary>
		/// Orders a ring of the region in such a way that the origo vertex of the ring becomes the closest vertex
		/// to the bottom left of the AABB of the region
		/// </summary>
		/// <param name="region"></param>
		/// <returns>The ordered sequence of the vertices</returns>
		public static IList<TVertex> AlignRegionOrigoToBottomLeft<TVertex>(IList<TVertex> region)
			where TVertex : class, IVertex2
		{
			var vertsReordered = new List<TVertex>(region);
			// A repeated closing vertex is removed before rotating and added back afterwards, so
			// the output keeps the same open or closed form as the input.
			bool lastEqualsToFirst = vertsReordered.First() == vertsReordered.Last();
			if (lastEqualsToFirst)
			{
				vertsReordered.RemoveAt(vertsReordered.Count - 1);
			}
			var box = new AABB2(vertsReordered);
			int minVIdx = -1;
			double minVDist = double.MaxValue;
			for (int i = 0; i < vertsReordered.Count; i++)
			{
				// The start is the vertex nearest to the box's minimum corner, not necessarily the
				// corner itself. When distances tie, the earlier index wins because the comparison
				// is strict.
				double dist = Vect2.SquaredDistance(vertsReordered[i].Position, box.Min);
				if(dist < minVDist)
				{
					minVIdx = i;
					minVDist = dist;
				}
			}
			var verticesRequested = new List<TVertex>();
			for (int i = minVIdx; i < vertsReordered.Count; i++)
			{
				verticesRequested.Add(vertsReordered[i]);
			}
			for (int i = 0; i < minVIdx; i++)
			{
				verticesRequested.Add(vertsReordered[i]);
			}
			if (lastEqualsToFirst)
			{
				verticesRequested.Add(verticesRequested[0]);
			}

			return verticesRequested;
		}

		#endregion

		#region Transom-Mullion specific

		public static bool IsMullion(this IEdge3 edge, ref ApproximateComparer apx)
		{
			return IsMullion(edge.Direction(), ref apx);
		}
		public static bool IsTransom(this IEdge3 edge, ref ApproximateComparer apx)
		{
			// Every edge that is not a mullion counts as a transom, so this includes slanted edges
			// at exactly the 45 degree boundaries.
			return !edge.IsMullion(ref apx);
		}
		public static bool IsMullion(this LineBase3 edge, ref ApproximateComparer apx)
		{
			return IsMullion(edge.DirectionVector, ref apx);
		}
		public static bool IsTransom(this LineBase3 edge, ref ApproximateComparer apx)
		{
			return !edge.IsMullion(ref apx);
		}
		/// <summary>
		/// Adding 90 degrees shifts the angle from +Z so that a direction along Z lands at 90 or
		/// 270 and a horizontal direction lands at 180. The two open bands (45..135 and 225..315)
		/// therefore accept directions within 45 degrees of the Z axis, in either sense. For
		/// example, a direction straight up gives 0 + 90 = 90, which is a mullion, and a flat one
		/// gives 90 + 90 = 180, which is not.
		/// </summary>
		static bool IsMullion(Vect3 direction, ref ApproximateComparer apx)
		{
			double degreesFromZ = Vect3.EnclosingAngle(direction, Vect3.UnitZ).Rad2Deg() + 90;

			return
				(apx.IsGreater(degreesFromZ, 45) && apx.IsLess(degreesFromZ, 135)) ||
				(apx.IsGreater(degreesFromZ, 225) && apx.IsLess(degreesFromZ, 315));
		}

		#endregion
		#region Misc
		/// <summary>
		/// Finds the loops on both sides of the edge and returns the one with the larger area. A
		/// side with no loop keeps an area of -1, so if both sides fail the result is null.
		/// </summary>
		public static TVertex[] GetBiggestRegion<TVertex>(this IEdge2 edge) where TVertex : class, IVertex2
		{
			var v1 = (TVertex)edge.StartVertex;
			var v2 = (TVertex)edge.EndVertex;
			TVertex[] loop1 = null, loop2 = null;

			// Both areas start at -1 so that any loop that is found, even one with zero area,
			// outranks a missing one.
			double a1 = -1, a2 = -1;

			LoopFinder2D<TVertex> finder = new LoopFinder2D<TVertex>();

			if (finder.TryFindLoop(v1, v2))
			{
				loop1 = finder.LoopFound.ToArray();
				a1 = GeometryUtils.UnsignedPolygonArea(loop1);
			}

			if (finder.TryFindLoop(v2, v1))
			{
				loop2 = finder.LoopFound.ToArray();
				a2 = GeometryUtils.UnsignedPolygonArea(loop2);
			}

			// On equal areas, loop2 is returned.
			if (a1 > a2)
				return loop1;

			return loop2;
		}
		#endregion
	}

}
