using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Math.Algorithms.Search;


namespace Welnevan.Math.Algorithms
{

    ///<summary>
    /// Jemand benutzt diese Klasse, um zusammenhängende Mengen von Kanten in einem Graphen zu finden. Hierfür wird GeometryGraphSearchBase benutzt.
    /// Methode Find geht wie folgt:
    /// 1. Es wir in einer while Schleife mit GeometryGraphSearchBase(depth first search per default) die gesamte Menge an verbundenen Kanten und Knoten gesucht.
    /// 2. Die gefundene Kante und Knoten dieser zusammenhängenden Menge werden paarweise auf Verbindbarkeit geprüft und dann verbunden.
    /// 3. Die soeben beschriebene Menge an verbundenden Kanten und Knoten wird in einem EdgeChain zusammengefasst und in einer Liste aufgefangen
    /// 4. Falls es noch Kanten gibt, die nicht Bestandteil eines EdgeChains sind, wird erneut der Prozess bei Punkt 1 durchlaufen
    /// 
    ///</summary>
    public class EdgeChainFinder2D<TVertex, TEdge> : 
        GeometryGraphSearchBase.IGraphSearchHandler
        where TVertex : IVertex2
        where TEdge : IEdge2
    {
        private List<EdgeChain> _result;

        private IPlanarGeometricGraphExt<TVertex> _graph;
        private ApproximateComparer _apx;
        private EdgeChain _currentChain;
        private HashSet<TEdge> _edgesToVisit;

        ///<summary>
        /// List<EdgeChain>
        ///</summary>
        public IEnumerable<EdgeChain> PreviusResult
        {
            get { return _result; }
        }


        public EdgeChainFinder2D(ApproximateComparer apx)
        {
            _apx = apx;
        } 

        /// <summary>
        /// Each loop pass seeds a new chain from an unvisited edge, runs a depth-first search that
        /// removes every edge it reaches from _edgesToVisit, then orders the chain. The loop ends
        /// when no edge is left.
        /// </summary>
        public IEnumerable<EdgeChain> Find(IPlanarGeometricGraphExt<TVertex> graph)
        {
            _graph = graph;
            _result = new List<EdgeChain>();
            // Every graph edge must be a TEdge, or Cast throws here.
            _edgesToVisit = new HashSet<TEdge>(_graph.Edges.Cast<TEdge>());
            var search = new DepthFirstGeometryGraphSearch(this);
            //components:
            var notVisited = _edgesToVisit.FirstOrDefault();
            // Stops when FirstOrDefault returns the default, so this relies on TEdge being a
            // reference type with no null edges.
            while(notVisited != null)
            {
                _currentChain = new EdgeChain(_graph, notVisited);
                _result.Add(_currentChain);
                // Found vertices are cleared so vertices seen in an earlier chain can be found
                // again for this one.
                search.ClearFoundVertices();
                search.Execute(_edgesToVisit.First().StartVertex);
                // Finish sorts the vertices collected during the search and rebuilds the edge list
                // from consecutive pairs.
                _currentChain.Finish(ref _apx);
                notVisited = _edgesToVisit.FirstOrDefault();
            }
            return _result;
        }


        bool GeometryGraphSearchBase.IGraphSearchHandler.EdgeFound(IEdge2 edge)
        {
            // Every found edge leaves the to-visit set, so later passes do not start from it
            // again.
            _edgesToVisit.Remove((TEdge)edge);
            return true;
        }

        bool GeometryGraphSearchBase.IGraphSearchHandler.ValidEdge(IEdge2 edge)
        {
            // An edge is followed only if its curve merges into the chain's curve so far, which
            // limits a chain to edges forming one continuous curve.
            return _currentChain.TryExtend((TEdge)edge, ref _apx);
        }

        bool GeometryGraphSearchBase.IGraphSearchHandler.VertexFound(IVertex2 vertex)
        {
            _currentChain.AddVertex((TVertex)vertex);
            return true;
        }

        bool GeometryGraphSearchBase.IGraphSearchHandler.ValidVertex(IVertex2 vertex)
        {
            return true;
        }

        ///<summary>
        /// Hier werden Verbundene Kanten und Knoten als EdgeChain zusammengefasst und 
        ///</summary>
        public class EdgeChain
        {
            private readonly IPlanarGeometricGraphExt<TVertex> _graph;
            private readonly IEdge2 _firstEdge;
            private readonly List<TEdge> _edges = new List<TEdge>();
            private readonly List<TVertex> _vertices = new List<TVertex>();

            public IBoundedCurve2 Curve { get; private set; }
            public IEnumerable<TEdge> Edges { get { return _edges; } }
            public IEnumerable<TVertex> Vertices { get { return _vertices; } }

            /// <summary>
            /// A first edge that starts and ends on the same vertex is rejected, since a closed
            /// curve could not be extended.
            /// </summary>
            internal EdgeChain(IPlanarGeometricGraphExt<TVertex> graph, TEdge firstEdge)
            {
                _firstEdge = firstEdge;
                _graph = graph;

                if (firstEdge.StartVertex == firstEdge.EndVertex)
                {
                    throw new ArgumentException("firstEdge");
                }

                Curve = _graph.GetEdgeCurve(firstEdge);
            }

            internal void AddVertex(TVertex vertex)
            {
                _vertices.Add(vertex);
            }

            internal bool TryExtend(TEdge edge, ref ApproximateComparer apx)
            {
                // The chain's curve must still be open when another edge is merged in.
                if(apx.Equals(Curve.Start, Curve.End))
                    throw new Exception("?");
                
                var edgeCurve = _graph.GetEdgeCurve(edge);
                var extended = Curve.TryMerge(edgeCurve, ref apx);
                if (extended != null)
                {
                    // When the merge would close the curve, the edge is not taken, so the chain's
                    // curve stays open.
                    if (apx.Equals(extended.Start, extended.End))
                    {
                        return false;
                    }
                    Curve = extended;
                    return true;
                }
                return false;
            }

            internal void Finish(ref ApproximateComparer apx)
            {
                // The vertices come in search order. Sorting by position along the first edge's
                // curve makes neighbours in the list neighbours on the chain.
                var comparer = _graph.CreatePositionComparer(_firstEdge, ref apx);
                _vertices.Sort(comparer);
                for (int i = 0; i < _vertices.Count-1; i++)
                {
                    // Edges are taken between consecutive sorted vertices, so n vertices give n-1
                    // edges.
                    var edge = (TEdge)_vertices[i].EdgeTowards(_vertices[i + 1]);
                    _edges.Add(edge);
                }
            }
        }
    }
}
