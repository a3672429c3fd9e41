/*
 * Builds a planar graph of straight edges whose vertices are merged by approximate position
 * equality, and hands it to a region detector to find enclosed regions. Callers add geometry
 * through FindOrAddEdge, which resolves or creates both endpoint vertices, reuses any existing
 * edge between them, and otherwise creates a new edge and links it to both vertices. Vertices and
 * edges come from an overridable Factory. The graph and its vertices share edge objects: the
 * graph's list owns all edges, and each vertex keeps the edges touching it. Regions are not
 * stored; each query runs the detector again.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Welnevan.Math.Algorithms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;


namespace Welnevan.Math.Topology
{
    #region SimpleGraph: Edge

    /// <summary>
    /// Straight edge between two vertices, optionally marked as part of a contour; the flag is
    /// fixed at construction.
    /// </summary>
    public class SimpleEdge2 : IEdge2, IGraphEdge
    {
        public SimpleVertex2 StartVertex { get; }
        public SimpleVertex2 EndVertex { get; }

        IVertex2 IEdge2.StartVertex => StartVertex;
        IVertex2 IEdge2.EndVertex => EndVertex;

        IGraphVertex IGraphEdge.StartVertex => StartVertex;
        IGraphVertex IGraphEdge.EndVertex => EndVertex;


        public bool IsContourEdge { get; }

        /// <summary>
        /// Computed on each access from the endpoint positions, e.g. (0,0) to (3,4) gives 5.
        /// </summary>
        public Double Length => Vect2.Distance(StartVertex.Position, EndVertex.Position);


        public SimpleEdge2(SimpleVertex2 startVertex, SimpleVertex2 endVertex, Boolean isContourEdge = false)
        {
            StartVertex = startVertex;
            EndVertex = endVertex;
            IsContourEdge = isContourEdge;
        }

        public override String ToString()
            => String.Format(IsContourEdge ? "{0} ---> {1}, Contour" : "{0} ---> {1}", StartVertex, EndVertex);
    }

    #endregion

    #region SimpleGraph: Graph

    public class SimplePlanarGraph : IPlanarGeometricGraphExt<SimpleVertex2>
    {
        #region Factory

        /// <summary>
        /// Subclass and override these methods to make the graph create derived vertex or edge
        /// types; the owning graph is passed in for context.
        /// </summary>
        public class Factory
        {
            public virtual SimpleVertex2 CreateVertex(SimplePlanarGraph graph, Vect2 position)
                => new SimpleVertex2(position);

            public virtual SimpleEdge2 CreateEdge(SimplePlanarGraph graph, SimpleVertex2 startVertex, SimpleVertex2 endVertex, Boolean isContour)
                => new SimpleEdge2(startVertex, endVertex, isContour);
        }

        public Factory FactoryInstance { get; }

        #endregion

        public ApproximateComparer Apx { get; }

        private readonly List<SimpleVertex2> _vertices = new List<SimpleVertex2>();
        private readonly List<SimpleEdge2> _edges = new List<SimpleEdge2>();

        public IEnumerable<SimpleVertex2> Vertices => _vertices;
        public IEnumerable<SimpleEdge2> Edges => _edges;


        #region Constructors

        /// <summary>
        /// Chains to the parameterless constructor for the default comparer and factory, then uses
        /// the given lists themselves, not copies; it does not link edges to vertices.
        /// </summary>
        internal SimplePlanarGraph(List<SimpleVertex2> vertices, List<SimpleEdge2> edges) : this()
        {
            _vertices = vertices;
            _edges = edges;
        }
        public SimplePlanarGraph(ApproximateComparer apx, Factory factory)
        {
            Apx = apx;
            FactoryInstance = factory;
        }
        public SimplePlanarGraph(ApproximateComparer apx) : this(apx, new Factory()) { }
        public SimplePlanarGraph() : this(ApproximateComparer.Default, new Factory()) { }

        #endregion

        #region Interface ISimpleGraph

        /// <summary>
        /// Linear scan, so a position within the comparer's tolerance of an existing vertex returns
        /// that vertex instead of adding a near-duplicate.
        /// </summary>
        public SimpleVertex2 FindOrAddVertex(Vect2 position)
        {
            // Try to find vertex with approximately equal position
            var vertex = FindVertex(position);

            // Create new vertex if not found
            if (vertex == null)
            {
                vertex = FactoryInstance.CreateVertex(this, position);
                _vertices.Add(vertex);
            }

            return vertex;
        }

        public SimpleEdge2 FindOrAddEdge(Vect2 start, Vect2 end, Boolean contour = false)
        {
            var startVertex = FindOrAddVertex(start);
            var endVertex = FindOrAddVertex(end);
            // An existing edge is returned as is, so the contour argument only applies when a new
            // edge is created.
            var edge = TopologyUtils.EdgeBeetween(startVertex, endVertex) as SimpleEdge2;

            if (edge == null)
            {
                edge = FactoryInstance.CreateEdge(this, startVertex, endVertex, contour);
                // Both endpoints must record the edge so vertex-based lookups such as EdgeBeetween
                // find it on later calls.
                startVertex.LinkEdge(edge);
                endVertex.LinkEdge(edge);
                _edges.Add(edge);
            }

            return edge;
        }

        public SimpleEdge2 FindOrAddEdge(Double x1, Double y1, Double x2, Double y2, Boolean contour = false)
        {
            return FindOrAddEdge(new Vect2(x1, y1), new Vect2(x2, y2), contour);
        }

        /// <summary>
        /// Returns null without adding anything if either position has no matching vertex.
        /// </summary>
        public SimpleEdge2 FindEdge(Vect2 start, Vect2 end)
        {
            var startVertex = FindVertex(start);
            var endVertex = FindVertex(end);

            return (startVertex != null && endVertex != null) ? (TopologyUtils.EdgeBeetween(startVertex, endVertex) as SimpleEdge2) : null;
        }

        public SimpleVertex2 FindVertex(Vect2 position)
        {
            // Returns the first vertex in insertion order that matches within tolerance.
            return _vertices.FirstOrDefault(v => Apx.Equals(ref position, v.Position));
        }

        /// <summary>
        /// Runs the detector on every call; nothing is cached, so RegionCount and Regions each
        /// repeat the full search.
        /// </summary>
        public SimpleVertex2[][] FindRegions()
        {
            var detector = new RegionDetector2D<SimpleVertex2>(this);
            return detector.FindRegions(true);
        }

        /// <summary>
        /// Throws InvalidCastException if the edge is not a SimpleEdge2.
        /// </summary>
        bool IPlanarGeometricGraphExt.IsContourEdge(IEdge2 edge)
            => ((SimpleEdge2)edge).IsContourEdge;

        /// <summary>
        /// Every edge is treated geometrically as a straight line segment.
        /// </summary>
        IBoundedCurve2 IPlanarGeometricGraphExt<SimpleVertex2>.GetEdgeCurve(IEdge2 edge)
            => new LineSegment2(edge);

        #endregion

        #region Interface IPlanarGeometricGraph

        IEnumerable<IVertex2> IPlanarGeometricGraph.Vertices => _vertices;
        IEnumerable<IEdge2> IPlanarGeometricGraph.Edges => _edges;
        IEnumerable<IRegion2> IPlanarGeometricGraph.Regions => FindRegions().Select(r => new SimpleRegion2(r));

        public Int32 VertexCount => _vertices.Count;
        public Int32 EdgeCount => _edges.Count;
        public Int32 RegionCount => FindRegions().Length;

        public override String ToString()
            => String.Format("Vertices: {0}, Edges: {1}", VertexCount, EdgeCount);

        /// <summary>
        /// The comparer orders vertices along the edge's direction vector, end minus start, e.g.
        /// (1,1) to (4,5) gives (3,4).
        /// </summary>
        IComparer<SimpleVertex2> IPlanarGeometricGraphExt<SimpleVertex2>.CreatePositionComparer(IEdge2 edge, ref ApproximateComparer apx)
            => Vect2.CreatePositionComparer<SimpleVertex2>(edge.EndVertex.Position - edge.StartVertex.Position, ref apx);

        #endregion
    }

    #endregion

    #region SimpleGraph: Vertex

    public class SimpleVertex2 : IVertex2, IGraphVertex
    {
        /// <summary>
        /// Filled only through LinkEdge, which does not check for duplicates.
        /// </summary>
        private readonly List<SimpleEdge2> _edges = new List<SimpleEdge2>();

        public Vect2 Position { get; }
        public IEnumerable<SimpleEdge2> Edges => _edges;

        IEnumerable<IEdge2> IVertex2.Edges => _edges;
        IEnumerable<IGraphEdge> IGraphVertex.Edges => _edges;


        public Int32 EdgeCount => _edges.Count;

        
        public SimpleVertex2(Vect2 position)
        {
            Position = position;
        }

        public SimpleVertex2(Double x, Double y)
        {
            Position = new Vect2(x, y);
        }


        internal void LinkEdge(SimpleEdge2 edge)
        {
            _edges.Add(edge);
        }

        public override String ToString()
            => String.Format("[V:{0}]", Position);
    }

    #endregion
}
