/*
 * Walks a graph of vertices and edges from a start vertex. Subclasses choose the visiting order by
 * storing each newly found vertex and returning stored vertices from NextVertex. A handler decides
 * which edges and vertices may be followed, and it can stop the walk by returning false when one
 * is found. The found sets persist across Execute calls, and ClearFoundVertices resets only the
 * vertex set, so edges found earlier stay excluded.
 */
using Welnevan.Math.Topology;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.Math.Algorithms.Search
{
	public abstract class GeometryGraphSearchBase
	{
		protected IGraphSearchHandler _handler;
		protected abstract IVertex2 NextVertex();

		protected HashSet<IEdge2> _foundEdges = new HashSet<IEdge2>();
		protected HashSet<IVertex2> _foundVertices = new HashSet<IVertex2>();

		protected GeometryGraphSearchBase(IGraphSearchHandler pHandler)
		{
			_handler = pHandler;
		}

		public void ClearFoundVertices()
		{
			_foundVertices.Clear();
		}

		public virtual void Execute(IVertex2 pStartVertex)
		{
			// Passes the start vertex to the subclass store, but a false answer from the handler
			// here does not stop the walk.
			SetFound(pStartVertex);
			IVertex2 currentVertex;
			while ((currentVertex = NextVertex()) != null)
			{
				foreach (var nextEdge in EdgesFrom(currentVertex).Where(nextEdge => nextEdge != null))
				{
					// A false answer from the handler ends the whole search at once and leaves any
					// remaining vertices unvisited.
					if (!SetFound(nextEdge))
						return;

					var nextVertex = TopologyUtils.OppositeVertex(currentVertex, nextEdge);
					// A vertex reached again through another edge is not found a second time,
					// though the new edge itself is still reported.
					if (!_foundVertices.Contains(nextVertex) && !SetFound(nextVertex))
						return;
				}
			}
		}

		/// <summary>
		/// Skips edges that were already found and edges the handler rejects, including edges whose
		/// far vertex it rejects.
		/// </summary>
		protected virtual IEnumerable<IEdge2> EdgesFrom(IVertex2 pFromVertex)
		{
			foreach (var edge in pFromVertex.Edges)
				if (!this._foundEdges.Contains(edge)
					&& this._handler.ValidEdge(edge) 
					&& this._handler.ValidVertex(TopologyUtils.OppositeVertex(pFromVertex, edge)))
					yield return edge;
		}

		protected virtual bool SetFound(IVertex2 pVertex)
		{
			// Counts calls rather than distinct vertices, and ClearFoundVertices does not reset
			// it.
			this.FoundVerticesCount++;
			this._foundVertices.Add(pVertex);
			return _handler.VertexFound(pVertex);
		}

		protected virtual bool SetFound(IEdge2 pEdge)
		{
			this._foundEdges.Add(pEdge);
			return _handler.EdgeFound(pEdge);
		}

		public int FoundVerticesCount { get; private set; }

		protected class DefaultGraphSearchHandler : IGraphSearchHandler
		{
			public bool ValidVertex(IVertex2 vertex)
			{
				return true;
			}

			public bool ValidEdge(IEdge2 edge)
			{
				return true;
			}

			public bool VertexFound(IVertex2 vertex)
			{
				return true;
			}

			public bool EdgeFound(IEdge2 edge)
			{
				return true;
			}
		}

		public interface IGraphSearchHandler
		{
			bool VertexFound(IVertex2 vertex);
			bool EdgeFound(IEdge2 edge);
			bool ValidVertex(IVertex2 vertex);
			bool ValidEdge(IEdge2 edge);
		}
	}
}
