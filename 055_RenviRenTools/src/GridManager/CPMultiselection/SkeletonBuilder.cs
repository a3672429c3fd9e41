/*
 * Builds a skeleton of a wireframe group, with one SkeletonFace per covering plane and
 * SkeletonEdges made from runs of collinear contour edges that border the same pair of planes.
 * Detect first wraps every contour edge in an EdgeData and creates or reuses the faces for its
 * planes. It then keeps taking any pending edge, and SkeletonEdge.Build walks outward from both of
 * its ends through SkeletonBuilder.FollowingEdgesFrom. The edges each run absorbs are removed from
 * the shared pending dictionary. ExternalConnectionData reads the finished skeleton, so it is only
 * meaningful after Detect has set the edge endpoints.
 */
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Wireframe;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenviRen.Tools.GridManager.CPMultiselection
{
    /// <summary>
    /// Collects the group's vertices that lie on the owner face's skeleton segments but are not
    /// skeleton endpoints. Each must have a visible edge leading off the selected planes. Segment
    /// reads StartVertex and EndVertex, so construct this only after the owner's edges have been
    /// built.
    /// </summary>
    class ExternalConnectionData
    {
        public SkeletonFace OwnerFace { get; private set; }
        public CoveringPlane CoveringPlane { get { return OwnerFace.CoveringPlane; } }

        private WireframeVertex[] _vertices;
        public IEnumerable<WireframeVertex> Vertices { get { return _vertices; } }

        /// <summary>
        /// True when the edge touches at least one of the given planes.
        /// </summary>
        static bool IsOnCoveringPlanes(WireframeEdge e, IEnumerable<CoveringPlane> cps)
        {
            return e.CoveringPlanes.Intersect(cps).Any();
        }

        public ExternalConnectionData(SkeletonFace ownerFace, IEnumerable<SkeletonFace> selectedSet, ApproximateComparer apx )
        {
            OwnerFace = ownerFace;
            var group = CoveringPlane.Group;
            var selectedCpSet = selectedSet.Select(sf => sf.CoveringPlane);
            var segments = ownerFace.Edges.Select(e => e.Segment).ToArray();
            var contourVertices = new HashSet<WireframeVertex>();
            ownerFace.CollectContourVertices(contourVertices);

            // Contour endpoints are excluded, each vertex must lie within apx of some segment, and
            // at least one of its visible edges must touch none of the selected planes.
            _vertices = group.VerticesRecursive.Where(
                v => !contourVertices.Contains(v) && segments.Any(ls => ls.ContainsPoint(v.Coords, ref apx))
                     && v.EdgesVisible.Any(n => !IsOnCoveringPlanes(n, selectedCpSet))

                ).ToArray();
        }
    }


    /// <summary>
    /// Pairs a contour edge with the covering planes of its faces; Cp2 stays null unless both faces
    /// have a plane.
    /// </summary>
    class EdgeData
    {
        public WireframeEdge Edge { get; private set; }
        public CoveringPlane Cp1 { get; private set; }
        public CoveringPlane Cp2 { get; private set; }

        public SkeletonFace SkeletonFace1 { get; set; }
        public SkeletonFace SkeletonFace2 { get; set; }

        public EdgeData(WireframeEdge edge)
        {
            Edge = edge;

            // When only one side has a plane it always ends up in Cp1, so Detect can rely on Cp1
            // and treat a null Cp2 as a border edge.
            if (edge.FirstFace == null || edge.FirstFace.CoveringPlane == null)
            {
                Cp1 = edge.SecondFace.CoveringPlane;
            }
            else if (edge.SecondFace == null || edge.SecondFace.CoveringPlane == null)
            {
                Cp1 = edge.FirstFace.CoveringPlane;
            }
            else
            {
                Cp1 = edge.FirstFace.CoveringPlane;
                Cp2 = edge.SecondFace.CoveringPlane;
            }
        }
    }

    class SkeletonBuilder
    {

        WireframeGroup _wireframeGroup;

        /// <summary>
        /// Contour edges not yet absorbed into a SkeletonEdge; FollowingEdgesFrom only follows
        /// edges still present here.
        /// </summary>
        Dictionary<Welnevan.Wireframe.WireframeEdge, EdgeData> _edgesToData =
            new Dictionary<WireframeEdge, EdgeData>();

        Dictionary<CoveringPlane, SkeletonFace> _cpToSkeletonFaces = new Dictionary<CoveringPlane, SkeletonFace>();
        List<SkeletonEdge> _skeletonEdges = new List<SkeletonEdge>();

        public SkeletonBuilder(WireframeGroup wireframeGroup)
        {
            this._wireframeGroup = wireframeGroup;
        }

        public IEnumerable<SkeletonFace> SkeletonFaces
        {
            get { return _cpToSkeletonFaces.Values; }
        }

        public IEnumerable<SkeletonEdge> SkeletonEdges
        {
            get { return _skeletonEdges; }
        }


        public void Detect()
        {
            var contourWireframeEdges = _wireframeGroup.Edges.Where(e => IsCPContourEdge(e));
            foreach (var cwe in contourWireframeEdges)
            {
                var ed = new EdgeData(cwe);
                SkeletonFace sf1 = null;
                SkeletonFace sf2 = null;
                // Faces are keyed by plane instance, so every edge on the same plane shares one
                // SkeletonFace.
                if (!_cpToSkeletonFaces.TryGetValue(ed.Cp1, out sf1))
                {
                    sf1 = new SkeletonFace(ed.Cp1);
                    _cpToSkeletonFaces[ed.Cp1] = sf1;
                }
                // A null Cp2 leaves sf2 null, producing a one-sided SkeletonEdge.
                if ((ed.Cp2 != null) && !_cpToSkeletonFaces.TryGetValue(ed.Cp2, out sf2))
                {
                    sf2 = new SkeletonFace(ed.Cp2);
                    _cpToSkeletonFaces[ed.Cp2] = sf2;
                }
                ed.SkeletonFace1 = sf1;
                ed.SkeletonFace2 = sf2;
                _edgesToData[cwe] = ed;
            }

            // The loop terminates because Build always returns at least the start edge, which is
            // then removed.
            while (_edgesToData.Count > 0)
            {
                var ed = _edgesToData.Values.First();
                var se = new SkeletonEdge(ed.SkeletonFace1, ed.SkeletonFace2);
                _skeletonEdges.Add(se);
                var includedData = se.Build(ed, this);
                foreach (var d in includedData)
                {
                    _edgesToData.Remove(d.Edge);
                }
            }
        }

        /// <summary>
        /// Returns pending edges at the vertex that border the same unordered plane pair and
        /// continue in a straight line. For an edge (0,0,0)-(1,0,0) at vertex (1,0,0), a candidate
        /// to (2,0,0) gives v1=(1,0,0), v2=(1,0,0) and a zero cross product, so it is kept. A
        /// candidate to (1,1,0) gives (0,0,1) and is rejected.
        /// </summary>
        internal EdgeData[] FollowingEdgesFrom(EdgeData ed, WireframeVertex vertex)
        {
            var preresult = vertex.EdgesVisible.Where(e => e != ed.Edge && _edgesToData.ContainsKey(e))
                                                .Select(e => _edgesToData[e])
                                                .Where(pot => (pot.Cp1 == ed.Cp1 && pot.Cp2 == ed.Cp2) ||
                                                              (pot.Cp1 == ed.Cp2 && pot.Cp2 == ed.Cp1));
            return preresult.Where(pot =>
                                       {
                                           var bakV = ed.Edge.OppositeVertex(vertex);
                                           var bV = pot.Edge.OppositeVertex(vertex);
                                           var v1 = vertex.Coords - bakV.Coords;
                                           var v2 = bV.Coords - vertex.Coords;
                                           return ApproximateComparer.Default.IsZero(Vect3.Cross(v1, v2));
                                       }).ToArray();
        }

        /// <summary>
        /// Edges with no face, or more than two, are not contours.
        /// </summary>
        static bool IsCPContourEdge(WireframeEdge edge)
        {
            return (edge.FaceCount == 1) ||
                   ((edge.FaceCount == 2) &&
                    (edge.FirstFace.CoveringPlane != edge.SecondFace.CoveringPlane)); 
            //Если у грани две соседние, но они на одной CoveringPlane - считать ее свободной.
        }
    }


    /// <summary>
    /// A maximal straight chain of contour edges between the same one or two skeleton faces. The
    /// constructor registers it with its faces before its endpoints are known.
    /// </summary>
    public class SkeletonEdge
    {
        public WireframeVertex StartVertex { get; private set; }
        public WireframeVertex EndVertex { get; private set; }

        public SkeletonFace FirstFace { get; private set; }
        public SkeletonFace SecondFace { get; private set; }

        /// <summary>
        /// Border edges get int.MaxValue; otherwise lower means more vertical planes and an
        /// axis-aligned segment.
        /// </summary>
        public int Weight { get; private set; }

        public LineSegment3 Segment { get { return new LineSegment3(StartVertex, EndVertex); } }

        public SkeletonEdge(SkeletonFace firstFace, SkeletonFace secondFace)
        {
            this.FirstFace = firstFace;
            this.SecondFace = secondFace;

            FirstFace.AddEdge(this);
            if (SecondFace != null)
                SecondFace.AddEdge(this);
        }

        /// <summary>
        /// Examples: two non-vertical planes with a sloping segment give 2+2+1=5. Two vertical
        /// planes with a horizontal segment give 0. A vertical and a non-vertical plane with a
        /// vertical segment give 2.
        /// </summary>
        private void CalcWeight()
        {
            if (SecondFace == null)
                Weight = int.MaxValue;
            else
            {
                int w1 = FirstFace.CoveringPlane.IsVertical ? 0 : 2;
                int w2 = SecondFace.CoveringPlane.IsVertical ? 0 : 2;
                Weight = w1 + w2;
                var ls = new LineSegment3(StartVertex.Coords, EndVertex.Coords);
                if (!(ls.IsHorizontal() || ls.IsVertical()))
                    Weight += 1;
            }
        }

        /// <summary>
        /// Extends the chain from both ends of the start edge, so StartVertex and EndVertex are the
        /// run's extreme points. The returned list holds the start edge and every absorbed edge so
        /// the caller can drop them from the pending set.
        /// </summary>
        internal List<EdgeData> Build(EdgeData start, SkeletonBuilder detector)
        {
            {
                var includedData = new List<EdgeData>() {start};
                StartVertex = GoToEnd(start, detector, includedData, start.Edge.StartVertex);
                EndVertex = GoToEnd(start, detector, includedData, start.Edge.EndVertex);
                CalcWeight();
                return includedData;
            }
        }

        /// <summary>
        /// Follows the chain while exactly one straight continuation exists. It stops at a corner,
        /// at a dead end, or where two or more candidates branch.
        /// </summary>
        static WireframeVertex GoToEnd(EdgeData start, SkeletonBuilder detector, List<EdgeData> includedData, WireframeVertex v)
        {
            var current = start;
            var followingEdgesData = detector.FollowingEdgesFrom(current, v);
            while (followingEdgesData.Length == 1)
            {
                current = followingEdgesData[0];
                v = current.Edge.OppositeVertex(v);
                includedData.Add(current);
                followingEdgesData = detector.FollowingEdgesFrom(current, v);
            }
            return v;
        }

        /// <summary>
        /// For a one-sided edge, passing FirstFace returns null; a face not on this edge throws.
        /// </summary>
        public SkeletonFace OppositeFace(SkeletonFace face)
        {
            if (FirstFace == face) return SecondFace;
            if (SecondFace == face) return FirstFace;
            throw new Exception("OppositeFace: something wicked comes!");
        }


        /// <summary>
        /// Order-independent match; leaving face2 null matches one-sided border edges of face1.
        /// </summary>
        public bool IsEdgeOfFaces(SkeletonFace face1, SkeletonFace face2=null)
        {
           return (FirstFace==face1 && SecondFace==face2) || (FirstFace == face2 && SecondFace== face1);
        }
    }

    public class SkeletonFace : IEquatable<SkeletonFace>
    {
        public CoveringPlane CoveringPlane { get; }
        readonly List<SkeletonEdge> _edges = new List<SkeletonEdge>();

        public IEnumerable<SkeletonEdge> Edges { get { return _edges; } }

        public SkeletonFace(CoveringPlane coveringPlane)
        {
            CoveringPlane = coveringPlane;
        }

        public IEnumerable<SkeletonFace> NeighbourFaces
        {
            get
            {
                // Null opposites from border edges are dropped; a face joined by several skeleton
                // edges appears once per edge.
                return _edges.Select(edge => edge.OppositeFace(this)).Where(f => f != null);
            }
        }

        public bool IsNeigbour(SkeletonFace face)
        {
            return NeighbourFaces.Any(f => f == face);
        }

        /// <summary>
        /// Two faces are equal when they reference the same covering plane instance.
        /// </summary>
        public bool Equals(SkeletonFace other)
        {
            return other != null && this.CoveringPlane == other.CoveringPlane;
        }

        internal void AddEdge(SkeletonEdge edge)
        {
            _edges.Add(edge);
        }

        public override string ToString()
        {
            return string.Format("[SkeletonFace CP: {0}]", CoveringPlane);
        }

        /// <summary>
        /// The set removes duplicates where consecutive skeleton edges share an endpoint.
        /// </summary>
        internal void CollectContourVertices(ISet<WireframeVertex> result)
        {
            foreach (var edge in _edges)
            {
                result.Add(edge.StartVertex);
                result.Add(edge.EndVertex);
            }
        }
    }

}
