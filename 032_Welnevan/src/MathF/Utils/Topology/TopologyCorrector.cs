using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Algorithms.Search;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.MathF.Utils.Topology
{
    /// <summary>
    /// SVertex is a search-only wrapper around a graph vertex. Its edge list holds only the links
    /// made for merging, not the edges of the original graph.
    /// </summary>
    internal class SVertex<TBaseVertex> : IVertex2 where TBaseVertex : IVertex2
    {
        public bool Found;
        public TBaseVertex Vertex;
        public Vect2 Pos2;
        private readonly List<SEdge<TBaseVertex>> _edges = new List<SEdge<TBaseVertex>>();


        public SVertex(TBaseVertex vertex)
        {
            Vertex = vertex;
            Pos2 = vertex.Position;
        }

        internal void AddEdgeLink(SEdge<TBaseVertex> edge)
        {
            _edges.Add(edge);
        }

        public Vect2 Position => Pos2;

        public IEnumerable<IEdge2> Edges => _edges;

        IEnumerable<IGraphEdge> IGraphVertex.Edges => _edges;

        public int EdgeCount => _edges.Count;

    }

    internal class SEdge<TVertex> : IEdge2 where TVertex : IVertex2
    {
        private readonly SVertex<TVertex> _v1;
        private readonly SVertex<TVertex> _v2;
        public bool Found;

        /// <summary>
        /// Creating an edge registers it with both of its vertices. That registration alone builds
        /// the adjacency that the depth-first search follows.
        /// </summary>
        public SEdge(SVertex<TVertex> v1, SVertex<TVertex> v2)
        {
            _v1 = v1;
            _v2 = v2;
            v1.AddEdgeLink(this);
            v2.AddEdgeLink(this);
        }

        public IVertex2 StartVertex => _v1;

        public IVertex2 EndVertex => _v2;

        IGraphVertex IGraphEdge.EndVertex => _v2;

        IGraphVertex IGraphEdge.StartVertex => _v1;

        double IGraphEdge.Length => Vect2.Distance(_v1.Pos2, _v2.Pos2);
    }

    /// <summary>
    /// Takes a conform triangulation and collapses identical mesh edges (exactly overlapping - like an intersection edge)
    /// as well as topologically identical triangles (basically a 2-dimensional mesh with 2 coplanar vertex pairs).
    /// </summary>
    public abstract class TopologyCorrector<TVertex, TEdge> : GeometryGraphSearchBase.IGraphSearchHandler
        where TEdge : IEdge2
        where TVertex : IVertex2
    {
        /// <summary>
        /// Initial construction of our topology.
        /// </summary>
        private readonly SVertex<TVertex>[] _vmappings;

        /// <summary>
        /// Created during search for identical triangle vertices.
        /// </summary>
        protected List<VertexGroup> _vertexGroups = new List<VertexGroup>();

        private VertexGroup _currentGroup = new VertexGroup();

        /// <summary>
        /// The approximate comparer to resolve numerical unstability.
        /// </summary>
        private readonly ApproximateComparer _apx;

        private readonly IEdgeBanner _bannedEdges;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        protected TopologyCorrector(IPlanarGeometricGraphExt graph, ApproximateComparer apx, IEdgeBanner collapsedEdges = null)
        {
            Graph = graph;
            // _vmappings follows the order of Graph.Vertices, and the cutoff in FindGroups depends
            // on that order.
            _vmappings = Graph.Vertices.Select(v => new SVertex<TVertex>((TVertex)v)).ToArray();
            _apx = apx;
            _bannedEdges = collapsedEdges ?? EmptyEdgeBanner.Instance;
        }

        /// <summary>
        /// A vertex at an index below this value is never the second member of a pair. So two
        /// vertices that are both below the cutoff are never linked, although a lower vertex can
        /// still be linked to a higher one.
        /// </summary>
        protected virtual int VerticesAreNotMergeableBelowIndex => 0;

        /// <summary>
        /// Searches the initial topology for identical triangle vertices in order to find vertex groups which need to
        /// be part of one vertex in the simplified mesh.
        /// Triangles formed by such groups form a 2-dimensional topological mesh.
        /// </summary>
        public void FindGroups()
        {
            ApproximateComparer apx = _apx;
            for (int i = 0; i < _vmappings.Length; i++)
            {
                var vmapping1 = _vmappings[i];
                // Starting at i + 1 tests each unordered pair once. The i != j check below can
                // never fail here.
                for (int j = System.Math.Max(i + 1, VerticesAreNotMergeableBelowIndex); j < _vmappings.Length; j++)
                {
                    if (i != j)
                    {
                        var vmapping2 = _vmappings[j];
                        // A banned edge between two vertices forces them to be linked even when
                        // they are far apart. Otherwise vertices are linked when the comparer
                        // finds their positions approximately equal.
                        if (_bannedEdges.IsBannedEdgeBetween(vmapping1.Vertex, vmapping2.Vertex) || apx.Equals(ref vmapping1.Pos2, ref vmapping2.Pos2))
                        {
                            // By putting each of these two vertices in both others' edge lists we ensure that
                            // they will belong to the same group when a depth-first-search is finish below.
                            var edge = new SEdge<TVertex>(vmapping1, vmapping2);
                        }
                    }
                }
            }

            // Don't use LINQ... materialize inside loop as groups will be added in each iteration!
            for (int i = 0; i < _vmappings.Length; i++)
            {
                var vmapping1 = _vmappings[i];
                if (!vmapping1.Found)
                {
                    _currentGroup = new VertexGroup();
                    _vertexGroups.Add(_currentGroup);
                    // The search visits every vertex linked to this one and adds each to
                    // _currentGroup. The Found flags then make later loop steps skip vertices that
                    // are already grouped.
                    new DepthFirstGeometryGraphSearch(this).Execute(vmapping1);
                }
            }
        }

        protected virtual void NotifyEdgeCollapsed(TEdge origCollapsedEdge)
        {
        }

        protected virtual void ResetVertexIdCounter()
        {
        }

        /// <summary>
        /// For each vertex group creates a representant.
        ///  - create a new vertex instance which is added to new mesh
        /// Then process edges:
        ///  - Creates one new edge for each pair of different groups connected by an original edge
        ///  - Triggers methods for collapsed edges, i.e. edges whose vertices belong to the same group
        ///  
        /// Specialized subclasses can finish this method for the given concrete mesh representation type.
        /// </summary>
        public void CreateSimplifiedTopology()
        {
            // Representants must exist before any edge is created, because CreateEdge receives
            // them.
            ResetVertexIdCounter();
            foreach (VertexGroup group in _vertexGroups)
            {
                group.Representant = CreateRepresentant(group);
                _allNewVertices.Add(group.Representant);
            }

            var edgeSet = new HashSet<EdgeMarker>();
            foreach (TEdge tri in Graph.Edges)
            {
                // _v2g is filled only by FindGroups. Calling this method first throws
                // KeyNotFoundException.
                var g1 = _v2g[tri.StartVertex];
                var g2 = _v2g[tri.EndVertex];
                if (g1 != g2)
                {
                    var mark = new EdgeMarker(g1, g2);
                    // Parallel original edges between the same two groups produce a single new
                    // edge. Only the first such edge is passed to CreateEdge as the origin.
                    if (!edgeSet.Contains(mark))
                    {
                        edgeSet.Add(mark);
                        var e = CreateEdge(g1.Representant, g2.Representant, tri);
                        _allNewEdges.Add(e);
                    }
                }
                else
                {
                    // An edge whose two ends fall into one group vanishes from the new mesh, so
                    // subclasses are told about it.
                    NotifyEdgeCollapsed(tri);
                }
            }
        }

        protected abstract TVertex CreateRepresentant(VertexGroup vg);

        /// <summary>
        /// Be aware that this triangle must not have approximately the same vertices as an already existing one!
        /// But that's the case anyway because we have eliminated "GetGroup(tri.Vertex1) == GetGroup(tri.Vertex2)".
        /// </summary>
        protected abstract TEdge CreateEdge(TVertex v1, TVertex v2, TEdge origEdge);

        public class VertexGroup
        {
            public TVertex Representant { get; internal set; }

            public int Count => _vertices.Count;

            public void Add(TVertex vertex)
            {
                _vertices.Add(vertex);
            }

            public IEnumerable<TVertex> Vertices => _vertices;
            private readonly List<TVertex> _vertices = new List<TVertex>();
        }

        /// <summary>
        /// Interfaces which allows to specify an edge that must not be collapsed!
        /// </summary>
        public interface IEdgeBanner
        {
            /// <summary>
            /// Indicates whether there is a banned edge between these two vertices.
            /// </summary>
            bool IsBannedEdgeBetween(TVertex v1, TVertex v2);
        }

        public class EmptyEdgeBanner : IEdgeBanner
        {
            public static readonly IEdgeBanner Instance = new EmptyEdgeBanner();

            public bool IsBannedEdgeBetween(TVertex v1, TVertex v2)
            {
                return false;
            }
        }

        private class EdgeMarker : IEquatable<EdgeMarker>
        {
            private readonly VertexGroup _vg1;
            private readonly VertexGroup _vg2;

            public EdgeMarker(VertexGroup vg1, VertexGroup vg2)
            {
                _vg1 = vg1;
                _vg2 = vg2;
            }

            public override bool Equals(object obj)
            {
                var mark = obj as EdgeMarker;
                return mark != null && Equals(mark);
            }

            public override int GetHashCode()
            {
                // XOR makes the hash independent of order, which matches the equality below where
                // (a, b) equals (b, a).
                return _vg1.GetHashCode() ^ _vg2.GetHashCode();
            }

            public bool Equals(EdgeMarker other)
            {
                // Groups are compared by reference, so the edge is unordered.
                return (ReferenceEquals(_vg1, other._vg1) && ReferenceEquals(_vg2, other._vg2)) ||
                       (ReferenceEquals(_vg1, other._vg2) && ReferenceEquals(_vg2, other._vg1));
            }
        }

        private readonly Dictionary<IVertex2, VertexGroup> _v2g = new Dictionary<IVertex2, VertexGroup>();

        private readonly List<TVertex> _allNewVertices = new List<TVertex>();
        private readonly List<TEdge> _allNewEdges = new List<TEdge>();

        public IPlanarGeometricGraphExt Graph { get; }

        public int GroupsCount => _vertexGroups.Count;

        public IEnumerable<TEdge> AllNewEdges => _allNewEdges;

        public IEnumerable<TVertex> AllNewVertices => _allNewVertices;

        #region Search callback methods

        /// <summary>
        /// Returning true lets the search continue. All four callbacks accept everything, so a
        /// group is exactly one connected component.
        /// </summary>
        public bool VertexFound(IVertex2 vertex)
        {
            var sVertex = (SVertex<TVertex>)vertex;
            sVertex.Found = true;
            _currentGroup.Add(sVertex.Vertex);
            _v2g[sVertex.Vertex] = _currentGroup;
            return true;
        }

        public bool EdgeFound(IEdge2 edge)
        {
            ((SEdge<TVertex>)edge).Found = true;
            return true;
        }

        public bool ValidVertex(IVertex2 vertex)
        {
            return true;
        }

        public bool ValidEdge(IEdge2 edge)
        {
            return true;
        }

        #endregion
    }
}
