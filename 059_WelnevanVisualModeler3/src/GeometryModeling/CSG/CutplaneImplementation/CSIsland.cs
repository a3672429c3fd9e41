/*
 * Holds one connected component of a cut surface's planar graph. A graph search fills the vertex
 * and edge lists through the IGraphSearchHandler callbacks, flagging each item it hands over. The
 * caller then computes the bounding box, traces the outer contour and detects the regions, and
 * Triangulate appends each region's triangles. IsContourEdge answers from the edge set that
 * FindContour fills, so it only has meaning after FindContour has run. Setting Parent both stores
 * the enclosing region and registers the island with that region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Collections;
using Welnevan.Math.Algorithms;
using Welnevan.Math.Algorithms.Search;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.VisualModeler3.GeometryModeling.CSG.CutplaneImplementation
{
    /// <summary>
    /// A connected part of the cut graph, collected by a graph search: its outer contour, the
    /// regions it encloses, and the region of another island it lies in, if any.
    /// </summary>
    internal class CSIsland : IPlanarGeometricGraphExt, GeometryGraphSearchBase.IGraphSearchHandler
    {
        private readonly List<CSVertex> _vertices = new List<CSVertex>();
        private readonly List<CSEdge> _edges = new List<CSEdge>();
        private readonly HashSet<CSEdge> _contourEdges = new HashSet<CSEdge>();
        private List<CSRegion> _regions = new List<CSRegion>();
        private CSRegion _parent;

        public CSIsland(CutSurface cutSurface)
        {
            CutSurface = cutSurface;
        }

        public CutSurface CutSurface { get; }

        public AABB2 BoundigBox { get; private set; }

        /// <summary>
        /// The outer loop, its first vertex repeated at the end.
        /// </summary>
        public CSVertex[] Contour { get; private set; }

        public CSVertex SomeContourVertex
        {
            // Contour is null until FindContour runs, so reading this earlier throws. Afterwards
            // it returns the leftmost, lowest vertex.
            get { return Contour[0]; }
        }

        public IEnumerable<CSRegion> Regions
        {
            get { return _regions; }
        }

        /// <summary>
        /// The region of another island that holds this one; the island is then a hole there.
        /// </summary>
        public CSRegion Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
                // The island is also registered as a child of the new region, so a null value
                // throws here.
                _parent.AddChildIsland(this);
            }
        }

        public int VertexCount
        {
            get { return _vertices.Count; }
        }

        public int EdgeCount
        {
            get { return _edges.Count; }
        }

        public int RegionCount
        {
            get { return _regions.Count; }
        }

        IEnumerable<IVertex2> IPlanarGeometricGraph.Vertices
        {
            get { return _vertices; }
        }

        IEnumerable<IEdge2> IPlanarGeometricGraph.Edges
        {
            get { return _edges; }
        }

        IEnumerable<IRegion2> IPlanarGeometricGraph.Regions
        {
            get { return _regions; }
        }

        public bool IsContourEdge(IEdge2 edge)
        {
            // Edges of another type turn into null, and null is never added to the set, so they
            // report false.
            return _contourEdges.Contains(edge as CSEdge);
        }

        public void CalculateBoundingBox()
        {
            BoundigBox = new AABB2(_vertices.Select(v => v.Pos2));
        }

        /// <summary>
        /// Walks the outer boundary from the leftmost (then lowest) vertex, always taking the
        /// leftmost turn, so the outside stays on the left; going back along the same edge is the
        /// last choice.
        /// </summary>
        public void FindContour()
        {
            // No vertex lies further left than this one, so it is on the outer boundary. An island
            // with no vertices makes First throw.
            var start = _vertices.OrderBy(v => v.Pos2.x).ThenBy(v => v.Pos2.y).First();
            var contour = new List<CSVertex> { start };
            _contourEdges.Clear();

            CSVertex previous = null;
            var current = start;
            // The walk starts heading up. At the leftmost vertex every outgoing edge has x >= 0,
            // so turns fall in [-π, 0]. For example, an edge going right scores -π/2 and one going
            // straight up scores 0, so the steepest upward edge is taken first.
            var incoming = new Vect2(0, 1);
            CSEdge firstEdge = null;
            // Caps the walk at 2·edges+1 steps, since each edge can be passed at most once in each
            // direction; the walk ends even if the closing test below is never met.
            for (int step = 0; step <= 2 * _edges.Count; step++)
            {
                CSEdge bestEdge = null;
                CSVertex bestVertex = null;
                double bestTurn = double.NegativeInfinity;
                foreach (var edge in current.Edges)
                {
                    var next = edge.StartVertex == current ? edge.EndVertex : edge.StartVertex;
                    var outgoing = next.Pos2 - current.Pos2;
                    // The edge back to the previous vertex gets -π, the bottom of Atan2's range,
                    // so turning back wins only when no other edge does, as at the tip of a
                    // dangling edge.
                    var turn = next == previous
                        ? -System.Math.PI
                        : System.Math.Atan2(Vect2.Cross(incoming, outgoing), incoming * outgoing);
                    if (turn > bestTurn)
                    {
                        bestTurn = turn;
                        bestEdge = edge;
                        bestVertex = next;
                    }
                }

                // Stops at a vertex with no edges, or when the walk is back at start and would
                // repeat its first edge. Testing the edge rather than just the vertex lets the
                // walk pass through start again when start joins several loops.
                if (bestEdge == null || bestEdge == firstEdge && current == start)
                    break;
                if (firstEdge == null)
                    firstEdge = bestEdge;

                _contourEdges.Add(bestEdge);
                contour.Add(bestVertex);
                // The edge just walked becomes the reference heading for the next turn.
                incoming = bestVertex.Pos2 - current.Pos2;
                previous = current;
                current = bestVertex;
            }

            // Makes the loop closed even when the step cap ended the walk early. A lone vertex
            // gives [start, start].
            if (contour[contour.Count - 1] != start)
                contour.Add(start);
            Contour = contour.ToArray();
        }

        public void DetectRegions()
        {
            // Runs the region detector on this island seen as a planar graph, and wraps each
            // vertex list it returns as a region of this island, replacing the earlier list.
            _regions = new RegionDetector2D<CSVertex>(this).FindRegions()
                .Select(vertices => new CSRegion(this, vertices))
                .ToList();
        }

        internal void Triangulate(ref ExtendableFastList<CSVertex> triangles)
        {
            // Every region appends to the same list, which the caller passes in and shares.
            foreach (var region in _regions)
                region.Triangulate(ref triangles);
        }

        #region IGraphSearchHandler

        bool GeometryGraphSearchBase.IGraphSearchHandler.VertexFound(IVertex2 vertex)
        {
            var v = (CSVertex) vertex;
            v.FoundByBFS = true;
            _vertices.Add(v);
            // The vertex is flagged and recorded for this island.
            return true;
        }

        bool GeometryGraphSearchBase.IGraphSearchHandler.EdgeFound(IEdge2 edge)
        {
            var e = (CSEdge) edge;
            e.FoundByBFS = true;
            _edges.Add(e);
            return true;
        }

        bool GeometryGraphSearchBase.IGraphSearchHandler.ValidVertex(IVertex2 vertex)
        {
            // ValidVertex and ValidEdge accept everything, so no vertex or edge is filtered out of
            // the search.
            return true;
        }

        bool GeometryGraphSearchBase.IGraphSearchHandler.ValidEdge(IEdge2 edge)
        {
            return true;
        }

        #endregion
    }
}
