/*
 * Splits a planar geometric graph into the closed regions bounded by its edges and returns each
 * region as a vertex array. RegionDetector2D first seeds a walk from every interior edge in both
 * directions, then from every remaining contour half-edge. LoopFinder2D performs each walk,
 * turning at each vertex by the smallest counter-clockwise angle until it comes back to where it
 * started. Half-edges used by a found region, or from which no region could be found, are recorded
 * as banned. The finder reads that same ban set through its callback, so later walks avoid edges
 * already used, and the order of the phases therefore changes which half-edges get banned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Utils;
using Welnevan.Math.Algorithms.InternalClasses;
using Geom2 = Welnevan.Math.Geometry;

namespace Welnevan.Math.Algorithms
{
    /// <summary>
    /// not stable - may loop (debug)
    /// does not handle holes automatically (detected asynchron)
    /// </summary>
    internal sealed class LoopFinder2D<TVertex> where TVertex : class, IVertex2
    {
        /// <summary>
        /// A Stack enumerates from the top, so after a successful search this yields goal, then the
        /// path back to start, and goal again at the end.
        /// </summary>
        internal IEnumerable<TVertex> LoopFound { get { return _lastPath; } } // do not modofiy

        /// <summary>
        /// Current path kept as a stack; the top is the vertex being extended and the entry below
        /// it is the vertex it was reached from.
        /// </summary>
        private readonly Stack<TVertex> _lastPath = new Stack<TVertex>();
        /// <summary>
        /// Holds every vertex pushed during the current search; popping does not remove entries, so
        /// a vertex once visited stays visited.
        /// </summary>
        private readonly HashSet<TVertex> _visited = new HashSet<TVertex>();
        /// <summary>
        /// Vertices found to lead to a dead end or into an inner loop; NEXT_VERTEX does not step
        /// onto them again in this search.
        /// </summary>
        private readonly HashSet<TVertex> _badVertices = new HashSet<TVertex>();
        /// <summary>
        /// Half-edge filter supplied by the owner and checked on every step, so bans added between
        /// searches take effect.
        /// </summary>
        private readonly Func<TVertex, TVertex, bool> IsEdgeBanned;

        public LoopFinder2D() : this((TVertex s, TVertex e) => false) { }

        public LoopFinder2D(Func<TVertex, TVertex, bool> pIsEdgeBanned)
        {
            IsEdgeBanned = pIsEdgeBanned;
        }

        public void Reset()
        {
            _lastPath.Clear();
            _visited.Clear();
            _badVertices.Clear();
        }

        /// <summary>
        /// expects CCW orientation
        /// </summary>
        internal bool TryFindLoop(TVertex start, TVertex goal)
        {
            // Starts at start with goal as the previous vertex, so the first turn is measured
            // against the direction back to goal; the search succeeds once the walk reaches goal.
            Reset();
            var from = start;
            var previous = goal;
            PUSH(previous);
            PUSH(from);
            while (from != goal)
            {
                var next = NEXT_VERTEX(from, previous);
                if (next != null)
                {
                    // Reaching goal ends the walk even though goal was pushed first; any other
                    // repeated vertex means the walk closed an inner loop, which is cut away.
                    if (next == goal || !VISITED(next))
                    {
                        previous = from;
                        from = next;
                        PUSH(from);
                    }
                    else
                    {
                        // After the rollback the repeated vertex is on top, so the walk resumes
                        // from it with its own predecessor and now avoids the vertices marked bad.
                        RollBackInnerLoop(next);
                        from = PEEK();
                        previous = PEEK2();
                    }
                }
                else
                {
                    // At a dead end the current vertex is marked bad and popped; popping start
                    // means every route from start has failed.
                    SET_BAD(from);
                    if (POP() == start)
                        return false;
                    from = PEEK();
                    previous = PEEK2();
                }
            }
            return true;
        }

        /// <summary>
        /// Pops and marks bad every vertex above the top occurrence of repeatedVertex; with the
        /// path goal,S,A,B,C reaching A again, C and B are popped.
        /// </summary>
        private void RollBackInnerLoop(TVertex repeatedVertex)
        {
            while (PEEK() != repeatedVertex)
            {
                var rb = POP();
                SET_BAD(rb);
            }
        }

        /// <summary>
        /// Among the neighbours of from, skips banned half-edges, bad vertices and the vertex just
        /// come from, then picks the one whose direction has the smallest counter-clockwise
        /// enclosing angle with the direction back to previous. Returns null when no neighbour
        /// remains, which TryFindLoop treats as a dead end.
        /// </summary>
        private TVertex NEXT_VERTEX(TVertex from, TVertex previous)
        {
            var fromPos = from.Position;
            var previousDir = previous.Position - from.Position;
            
            var minAngle = double.MaxValue;
            TVertex next = default(TVertex);
            foreach (var edge in from.Edges)
            {
                var opposite = edge.OppositeVertex<TVertex>(from);
                if (IsEdgeBanned(from, opposite))
                    continue;
                if (BAD(opposite))
                    continue;
                if (opposite == previous)
                    continue;

                var angle = Vect2.EnclosingAngleCounterClockwise(opposite.Position - fromPos, previousDir);
                if (angle < minAngle)
                {
                    minAngle = angle;
                    next = opposite;
                }
            }
            return next;
        }

        private void PUSH(TVertex vertex)
        {
            _lastPath.Push(vertex);
            _visited.Add(vertex); // == VISITED  
        }

        private TVertex POP()
        {
            if (_lastPath.Count != 0)
                return _lastPath.Pop();
            return default(TVertex);
        }

        private TVertex PEEK()
        {
            if (_lastPath.Count != 0)
                return _lastPath.Peek();
            return default(TVertex);
        }

        /// <summary>
        /// Returns the second entry from the top, since a Stack enumerates from the top, or null
        /// when fewer than two entries exist.
        /// </summary>
        private TVertex PEEK2()
        {
            var result = default(TVertex);
            using (var enumerator = _lastPath.GetEnumerator())
            {
                if (enumerator.MoveNext() && enumerator.MoveNext())
                {
                    result = enumerator.Current;
                }
            }
            return result;
        }

        private bool VISITED(TVertex vertex)
        {
            return _visited.Contains(vertex);
        }

        private bool BAD(TVertex vertex)
        {
            return _badVertices.Contains(vertex);
        }

        private void SET_BAD(TVertex vertex)
        {
            _badVertices.Add(vertex);
        }
    }

    public sealed class RegionDetector2D<TVertex> where TVertex : class, IVertex2
    {
        /// <summary>
        /// Contour edges stored as half-edges in both directions, keyed by start vertex.
        /// </summary>
        private readonly Dictionary<TVertex, HashSet<TVertex>> _contourHalfEdges;
        /// <summary>
        /// Half-edges that no later walk may use, keyed by start vertex; the loop finder sees them
        /// through IsEdgeBanned.
        /// </summary>
        private readonly Dictionary<TVertex, HashSet<TVertex>> _bannedHalfEdges;
        /// <summary>
        /// Vertices are keyed by reference, so distinct vertex objects at the same position stay
        /// separate.
        /// </summary>
        private readonly static IEqualityComparer<TVertex> _vertexComparer = new ReferenceEqualityComparer<TVertex>();
        private readonly IPlanarGeometricGraphExt _graph;
        private readonly LoopFinder2D<TVertex> _loopFinder;
        /// <summary>
        /// The half-edge under test, read implicitly by DepthFirstSearch and BanCurrentHalfEdge.
        /// </summary>
        private TVertex _from, _to;
        /// <summary>
        /// Set before the contour phase; from then on, banning a half-edge also bans its reverse.
        /// </summary>
        private bool _onlyContoursLeft;

        public RegionDetector2D(IPlanarGeometricGraphExt graph)
        {
            _bannedHalfEdges = new Dictionary<TVertex, HashSet<TVertex>>(graph.VertexCount, _vertexComparer);
            _contourHalfEdges = new Dictionary<TVertex, HashSet<TVertex>>(_vertexComparer);
            _loopFinder = new LoopFinder2D<TVertex>(IsEdgeBanned);
            _graph = graph;
        }

        public TVertex[][] FindRegions(bool forceCCW = true)
        {
            var regions = new HashSet<RegionPolygonInternal<TVertex>>();
            // Contour half-edges must be recorded before any walk, because BanHalfEdges checks
            // IsContour during the interior phase.
            foreach (var edge in _graph.Edges)
            { // keep it in this oder
                if (_graph.IsContourEdge(edge))
                { // about the same edge twice
                    var s = (TVertex)edge.StartVertex;
                    var e = (TVertex)edge.EndVertex;
                    StoreContourHalfEdge(s, e);
                    StoreContourHalfEdge(e, s);
                }
            }
            // Each interior edge is tried in both directions, since a region can lie on either
            // side of it.
            foreach (var edge in _graph.Edges)
            {
                if (!_graph.IsContourEdge(edge))
                {
                    _from = (TVertex)edge.StartVertex;
                    _to = (TVertex)edge.EndVertex;
                    DepthFirstSearch(regions);
                    var tmp = _from;
                    _from = _to;
                    _to = tmp;
                    DepthFirstSearch(regions);
                }
            }
            // Each contour half-edge is tried once, and its reverse is tried only when that first
            // try fails.
            _onlyContoursLeft = true;
            foreach (var kv in _contourHalfEdges)
            {
                foreach (var to in kv.Value)
                {
                    _from = kv.Key;
                    _to = to;
                    if (!DepthFirstSearch(regions))
                    {
                        var tmp = _from;
                        _from = _to;
                        _to = tmp;
                        DepthFirstSearch(regions); // do it in both directions for rims
                    }
                }
            }
            return ExtractVerticesFrom(regions, forceCCW);
        }

        private void StoreContourHalfEdge(TVertex s, TVertex e)
        {
            HashSet<TVertex> tos;
            if (!_contourHalfEdges.TryGetValue(s, out tos))
            {
                tos = new HashSet<TVertex>(_vertexComparer);
                _contourHalfEdges.Add(s, tos);
            }
            tos.Add(e);
        }

        /// <summary>
        /// Tries to close a region that begins by crossing _from to _to: the finder starts at _to
        /// with _from as predecessor and must come back to _from. On success all the region's
        /// half-edges are banned; on failure only the tested half-edge is banned, so it is not
        /// tried again.
        /// </summary>
        private bool DepthFirstSearch(HashSet<RegionPolygonInternal<TVertex>> regions)
        {
            if (IsEdgeBanned(_from, _to))
                return false;
            if (_loopFinder.TryFindLoop(_to, _from))
            {
                var region = new RegionPolygonInternal<TVertex>(_loopFinder.LoopFound);
                BanHalfEdges(region.VerticesFirstRepeated);
                regions.Add(region);
                return true;
            }
            BanCurrentHalfEdge();
            return false;
        }

        /// <summary>
        /// Copies each region's VerticesFirstRepeated, first reorienting the region with EnsureCCW
        /// when forceCCW is set; the output order follows the HashSet enumeration.
        /// </summary>
        private static TVertex[][] ExtractVerticesFrom(HashSet<RegionPolygonInternal<TVertex>> regions, bool forceCCW)
        {
            var result = new TVertex[regions.Count][];
            int counter = 0;
            if (forceCCW)
            {
                foreach (var region in regions)
                {
                    region.EnsureCCW();
                    result[counter++] = region.VerticesFirstRepeated;
                }
            }
            else
            {
                foreach (var region in regions)
                    result[counter++] = region.VerticesFirstRepeated;
            }
            return result;
        }

        /// <summary>
        /// Walks the ring backwards and bans last to current for each consecutive pair, so for
        /// [A,B,C,A] it bans A→C, C→B and B→A. The reverse, current to last, is banned too for
        /// contour pairs, or for every pair once only contours remain, which closes that half-edge
        /// to later walks as well.
        /// </summary>
        private void BanHalfEdges(TVertex[] verticesFirstRepeated)
        {
            var last = verticesFirstRepeated.Last();
            var lastNextsBan = GetBannedDestinations(last);// from

            for (int i = (verticesFirstRepeated.Length - 2); i >= 0 /* repeated vertex avoided */; i--)
            {
                var current = verticesFirstRepeated[i]; // to
                lastNextsBan.Add(current);
                var currentNextsBan = GetBannedDestinations(current);
                if (_onlyContoursLeft || IsContour(last, current))
                { // ensure no loops
                    currentNextsBan.Add(last);
                }
                lastNextsBan = currentNextsBan;
                last = current;
            }
        }

        /// <summary>
        /// Bans the failed half-edge, and its reverse as well once only contours remain.
        /// </summary>
        private void BanCurrentHalfEdge()
        {
            GetBannedDestinations(_from).Add(_to);
            if (_onlyContoursLeft)
            {
                GetBannedDestinations(_to).Add(_from);
            }
        }

        /// <summary>
        /// Returns the ban set for from, creating and registering an empty one on first use so
        /// callers can add to it directly.
        /// </summary>
        private HashSet<TVertex> GetBannedDestinations(TVertex from)
        {
            HashSet<TVertex> result;
            if (!_bannedHalfEdges.TryGetValue(from, out result))
            {
                result = new HashSet<TVertex>(new ReferenceEqualityComparer<TVertex>());
                _bannedHalfEdges.Add(from, result);
            }
            return result;
        }

        /// <summary>
        /// Checks the contour half-edges recorded at the start of FindRegions.
        /// </summary>
        private bool IsContour(TVertex from, TVertex to)
        {
            HashSet<TVertex> tos;
            return _contourHalfEdges.TryGetValue(from, out tos) && tos.Contains(to);
        }

        private bool IsEdgeBanned(TVertex from, TVertex to)
        {
            HashSet<TVertex> tos;
            return _bannedHalfEdges.TryGetValue(from, out tos) && tos.Contains(to);
        }
    }
}
