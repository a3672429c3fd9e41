/*
 * Builds a planar graph from the segments where mesh triangles meet a cutting plane, then fills
 * the enclosed areas with triangles. Incoming 3D points are projected to 2D by dropping one axis
 * picked from the plane normal. They are merged with existing vertices by approximate 2D equality,
 * so an endpoint shared by neighbouring triangles becomes one vertex. Once all edges are in,
 * CreateIslandsAndTriangulate splits the graph into connected islands, nests islands inside
 * regions of other islands and triangulates the parentless ones; on dead ends or triangulation
 * errors the vertex set is simplified with a growing tolerance and the work is retried.
 * CopyResultInto then appends the result to caller-owned vertex and index lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Topology;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Algorithms.Search;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Utils;
using Welnevan.Collections;

namespace Welnevan.VisualModeler3.GeometryModeling.CSG.CutplaneImplementation
{
    /// <summary>
    /// Vertex Ids must equal their index in _vertices, because Triangulation stores vertices and
    /// CopyResultInto turns each Id plus an offset into an index; AddVertex and Reset keep this
    /// true.
    /// </summary>
    internal class CutSurface : IPlanarGeometricGraphExt
    {
        internal readonly PlaneF _plane;
        private readonly Vect3F _normal;
        private List<CSVertex> _vertices = new List<CSVertex>();
        private List<CSEdge> _edges = new List<CSEdge>();
        internal List<CSIsland> _islands = new List<CSIsland>();
        /// <summary>
        /// Axis dropped when projecting 3D points into the plane's 2D space; when the normal's
        /// coordinate on it is negative, x is negated after projection, so every point is mirrored
        /// the same way.
        /// </summary>
        private readonly Axis _projectionAxis;
        private readonly bool _projectionCoordIsPositive;

        /// <summary>
        /// Set to the first island after sorting; null until islands are built, and while it is
        /// null both Triangulate and CopyResultInto do nothing.
        /// </summary>
        private CSIsland RootIsland; 


        /// <summary>
        /// Flat list of triangle corners, three per triangle; null until Triangulate runs with a
        /// root island.
        /// </summary>
        public CSVertex[] Triangulation { get; private set; }
        public IEnumerable<CSVertex> Vertices { get { return _vertices; } }
        public IEnumerable<CSEdge> Edges { get { return _edges; } }

        /// <summary>
        /// This getter always throws, and RegionCount, which goes through it, throws too.
        /// </summary>
        public IEnumerable<IRegion2> Regions { get { throw new InvalidOperationException(); } }

        public ITriangulator Triangulator { get; private set; }

        /// <summary>
        /// Tolerance used for vertex merging and island ordering; each repair attempt multiplies it
        /// by 8 and builds a new triangulator from it.
        /// </summary>
        public ApproximateComparer Apx { get; private set; }

        /// <summary>
        /// Squared merge distance for TryFixTopology: points closer than 0.001 count as the same
        /// place.
        /// </summary>
        private const double ExtEpsSquared = 1e-06;

        public CutSurface(PlaneF plane, ApproximateComparer apx)
        {
            _plane = plane;
            _normal = plane.Normal;
            Apx = apx;
            Triangulator = Welnevan.MathF.Utils.Triangulator.Create(apx);

            // Only the default triangulator gets the debug log switch, taken from
            // ProfileShape.LogBeforeTriangulation.
            if (Triangulator is DefaultTriangulator)
            {
                (Triangulator as DefaultTriangulator).DebugLogEnabled = ProfileShape.LogBeforeTriangulation;
            }


            _projectionAxis = MathX.GetMaxCoordAxis(ref _normal, out _projectionCoordIsPositive);
        }


        /// <summary>
        /// Runs RepairImpl up to maxCnt times and returns true if an attempt succeeded. Every
        /// attempt, failed ones included, multiplies Apx by 8, so after five failures the tolerance
        /// is 8^5 = 32768 times larger and stays that way. cnt reaches maxCnt only when the loop
        /// runs out; success on the first attempt leaves cnt at 0.
        /// </summary>
        private bool Repair(int maxCnt = 5)
        {
            int cnt = 0;
            for (; cnt < maxCnt && !RepairImpl(); cnt++)
            {

            }
            return cnt != maxCnt;
        }

        private bool RepairImpl(bool incrementApx = true)
        {
            if (incrementApx)
                Apx *= 8;
            // Islands and the root are dropped because they refer to vertices and edges that the
            // corrector may replace.
            _islands.Clear();
            RootIsland = null;
            var corrector = new CutplaneTopologyCorrector(this);
            corrector.FindGroups();
            // Fewer groups than vertices means some vertices fall together under the new
            // tolerance, and only then is the topology rebuilt; otherwise nothing changed and the
            // attempt counts as failed.
            if (corrector.GroupsCount < _vertices.Count)
            {
                corrector.CreateSimplifiedTopology();
                _vertices = corrector.AllNewVertices.ToList();
                _edges = corrector.AllNewEdges.ToList();
                Triangulator = Welnevan.MathF.Utils.Triangulator.Create(Apx);
                return ValidateTopology();
            }
            return false;
        }

        /// <summary>
        /// Returns false when there are fewer than three edges, or when dead-end vertices exist and
        /// five repair attempts all fail. Island building and triangulation then run inside
        /// MathX.TryWhileThrows for MathAlgorithmException, with Repair(5) given as the second
        /// delegate and 8 as the last argument; its result is returned.
        /// </summary>
        public bool CreateIslandsAndTriangulate()
        {

            if (!ValidateTopology())
                return false;
            if (
                _vertices.Any(v => v.EdgeCount == 1) 
                && !Repair(5)
            )
                return false;
            return MathX.TryWhileThrows<MathAlgorithmException>(
                delegate
                {
                    CreateIslands();
                    Triangulate();
                },()=> Repair(5), 8
            );
        }

        bool ValidateTopology()
        {
            // Fewer than three edges cannot enclose an area.
            return _edges.Count >= 3;
        }

        /// <summary>
        /// Adds the three sides of a triangle lying in the plane. The vertex variables are passed
        /// by ref so a vertex created for one side is reused by the next: if p1 and p2 are both
        /// new, the first call creates v1 and v2, and the second call finds v2 already set instead
        /// of creating it again.
        /// </summary>
        internal void TryAddTriangleEdges(ref Vect3 p1, ref Vect3 p2, ref Vect3 p3)
        {
            Vect2 v1Pos = p1.Project(_projectionAxis);
            Vect2 v2Pos = p2.Project(_projectionAxis);
            Vect2 v3Pos = p3.Project(_projectionAxis);
            // TryAddEdge applies the same mirroring; both must match so position lookups agree.
            if (!_projectionCoordIsPositive)
            {
                v1Pos.x = -v1Pos.x;
                v2Pos.x = -v2Pos.x;
                v3Pos.x = -v3Pos.x;
            }
            // Lookup uses the double-precision projection; new vertices store its float
            // conversion.
            CSVertex v1 = FindVertex(v1Pos);
            CSVertex v2 = FindVertex(v2Pos);
            CSVertex v3 = FindVertex(v3Pos);

            TryAddEdgeImpl((Vect2F)v1Pos, (Vect2F)v2Pos, ref p1, ref p2, ref v1, ref v2);
            TryAddEdgeImpl((Vect2F)v2Pos, (Vect2F)v3Pos, ref p2, ref p3, ref v2, ref v3);
            TryAddEdgeImpl((Vect2F)v3Pos, (Vect2F)v1Pos, ref p3, ref p1, ref v3, ref v1);
        }

        internal void TryAddEdge(ref Vect3 start, ref Vect3 end)
        {
            Vect2 v1Pos = start.Project(_projectionAxis);
            Vect2 v2Pos = end.Project(_projectionAxis);
            if (!_projectionCoordIsPositive)
            {
                v1Pos.x = -v1Pos.x;
                v2Pos.x = -v2Pos.x;
            }
            CSVertex v1 = FindVertex(v1Pos);
            CSVertex v2 = FindVertex(v2Pos);
            TryAddEdgeImpl((Vect2F)v1Pos, (Vect2F)v2Pos, ref start, ref end, ref v1, ref v2);
        }

        /// <summary>
        /// Adds an edge between two positions, creating missing vertices. When v1 is new the
        /// duplicate check is skipped, since a new vertex has no edges; when both exist and are
        /// already joined nothing is added, so a segment reported by two neighbouring triangles
        /// yields one edge.
        /// </summary>
        private void TryAddEdgeImpl(Vect2F pos1, Vect2F pos2, ref Vect3 p1, ref Vect3 p2, ref CSVertex v1, ref CSVertex v2)
        {
            if (v1 == null)
                v1 = AddVertex(pos1, ref p1);
            else
            {
                if (v2 != null)
                {
                    var edge = TopologyUtils.EdgeBeetween<CSEdge>(v1, v2);
                    if (edge != null)
                    {
                        return;
                    }
                }
            }
            if (v2 == null)
                v2 = AddVertex(pos2, ref p2);
            AddEdge(v1, v2);
        }

        private CSVertex AddVertex(Vect2F pos2, ref Vect3 pos3)
        {
            // Id is the vertex's index at creation, which CopyResultInto uses to build indices.
            CSVertex v = new CSVertex(_vertices.Count, pos2, ref pos3);
            _vertices.Add(v);
            return v;
        }

        private void AddEdge(CSVertex v1, CSVertex v2)
        {
            CSEdge edge = new CSEdge(v1, v2);
            _edges.Add(edge);
        }

        /// <summary>
        /// Linear scan with approximate equality, so each added point costs time proportional to
        /// the vertex count; the first match wins.
        /// </summary>
        private CSVertex FindVertex(Vect2 pos)
        {
            return _vertices.
                FirstOrDefault(
                v=> v.Pos2.ApproximateEquals(ref pos)
            );
        }

        /// <summary>
        /// Renumbers Ids to current indices, needed after TryFixTopology removes vertices, and
        /// clears search marks so CreateIslands can visit every vertex again.
        /// </summary>
        internal void Reset()
        {
            _islands.Clear();
            for (int iV = 0; iV < _vertices.Count; iV++)
            {
                CSVertex v = _vertices[iV];
                v.Id = iV;
                v.FoundByBFS = false;
            }
            foreach (CSEdge e in _edges)
            {
                e.FoundByBFS = false;
            }
        }

        /// <summary>
        /// Each unvisited vertex starts a search that gathers its connected component into a new
        /// island; single-vertex components are dropped. Islands are ordered by bounding-box area
        /// through IslandSizeComparer, every island finds its contour before any island detects
        /// regions, and then islands are nested.
        /// </summary>
        public void CreateIslands()
        {
            for (int iV = 0; iV < _vertices.Count; iV++)
            {
                CSVertex v = _vertices[iV];
                if (!v.FoundByBFS)
                {
                    CSIsland island = new CSIsland(this);
                    var bfs = new DepthFirstGeometryGraphSearch(island);
                    bfs.Execute(v);
                    if (island.VertexCount > 1)
                    {
                        island.CalculateBoundingBox();
                        _islands.Add(island);
                    }
                }
            }
            if (_islands.Count > 1)
            {
                _islands.Sort(new IslandSizeComparer(Apx));
            }
            if (_islands.Count > 0)
            {
                RootIsland = _islands[0];
                for (int i = 0; i < _islands.Count; i++)
                {
                    _islands[i].FindContour();
                }
                for (int i = 0; i < _islands.Count; i++)
                {
                    _islands[i].DetectRegions();
                }
                FindChildIslandsForRegions();
            }
        }

        /// <summary>
        /// Orients all regions counter-clockwise first, so containment tests see one winding. Then,
        /// from the end of the sorted list down to index 1, each unparented island's regions test
        /// one contour vertex of every earlier unparented island; a region that contains it becomes
        /// that island's parent. Only lower-indexed islands can become children, and island 0 is
        /// never scanned as a container.
        /// </summary>
        private void FindChildIslandsForRegions()
        {
            for (int i = 0; i < _islands.Count; i++)
            {
                var island = _islands[i];
                foreach (CSRegion r in island.Regions)
                {
                    r.OrientCCW();
                }
            }
            for (int i = _islands.Count - 1; i > 0; i--)
            {
                var island = _islands[i];
                // An island already placed inside a region is not used as a container.
                if (island.Parent == null)
                {
                    foreach (CSRegion r in island.Regions)
                    {
                        for (int iPotentialParent = i - 1; iPotentialParent >= 0; iPotentialParent--)
                        {
                            CSIsland potentialParentIsland = _islands[iPotentialParent];
                            if (potentialParentIsland.Parent == null)
                            {
                                Vect2 p = potentialParentIsland.SomeContourVertex.Pos2;
                                if (r.ContainsPoint(p))
                                {
                                    potentialParentIsland.Parent = r;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Triangulates only islands without a parent and appends all triangles to one shared list;
        /// nested islands are not triangulated directly here.
        /// </summary>
        public void Triangulate()
        {
            {
                if (RootIsland != null)
                {
                    var tris = new ExtendableFastList<CSVertex>(8);
                    foreach (CSIsland i in _islands)
                    {
                        if (i.Parent == null)
                        {
                            i.Triangulate(ref tris);
                        }
                    }
                    Triangulation = tris.ToArray();
                }
            }
        }

        /// <summary>
        /// Zero until Triangulate has produced a result.
        /// </summary>
        public int TriangleCount
        {
            get
            {
                if (Triangulation == null)
                    return 0;
                return Triangulation.Length / 3;
            }
        }

        /// <summary>
        /// Appends every vertex, not only those used by triangles, after the vertices already in
        /// the list, and offsets each triangle index by the count found on entry, so several
        /// surfaces can share one buffer.
        /// </summary>
        public void CopyResultInto(List<int> indices, List<VertexPNT> vertices)
        {
            if (RootIsland != null)
            {
                Vect3F norm = _plane.Normal;
                float zz; float xx; float yy;
                // zz is the normal component along the dropped axis; xx and yy are the other two.
                if (_projectionAxis == Axis.Z)
                {
                    zz = norm.z;
                    xx = norm.x;
                    yy = norm.y;
                }
                else if (_projectionAxis == Axis.Y)
                {
                    zz = norm.y;
                    xx = norm.x;
                    yy = norm.z;
                }
                else
                {
                    zz = norm.x;
                    xx = norm.y;
                    yy = norm.z;
                }
                // Texture coordinates are the 2D positions scaled per direction by (n² + zz²) /
                // zz². Example: normal (0.6, 0, 0.8) with Z dropped gives zz = 0.8 and xx = 0.6,
                // so x scales by (0.36 + 0.64) / 0.64 = 1.5625 and y by 1.
                float zzSqr = zz * zz;

                Vect2F texscal = new Vect2F(
                    ((xx * xx) + zzSqr) / zzSqr,
                    ((yy * yy) + zzSqr) / zzSqr
                );

                int baseIdx = vertices.Count;
                for (int i = 0; i < _vertices.Count; i++)
                {
                    CSVertex csv = _vertices[i];
                    Vect2 pos2 = csv.Pos2;
                    pos2.x *= texscal.x;
                    pos2.y *= texscal.y;
                    VertexPNT v = new VertexPNT(
                        (Vect3F)csv.Pos3,
                        _normal,
                        (Vect2F)pos2
                    );
                    vertices.Add(v);
                }
                // Triangulation holds vertices, so their Ids become indices; this relies on Ids
                // matching list positions.
                indices.AddRange(Triangulation.Select(v => v.Id + baseIdx));
            }
        }

        /// <summary>
        /// Merges vertices lying within the merge distance of a dead end into that dead end. With
        /// several dead ends, the last is checked against the other dead ends only; with one,
        /// against all vertices; with none, each vertex still present is tried against all others.
        /// Returns true if any merge happened. Copies of _vertices are passed because merging
        /// removes from that list while candidates are enumerated.
        /// </summary>
        internal bool TryFixTopology()
        {
            var deadends = new List<CSVertex>(_vertices.Where(
                v => v.EdgeCount == 1
            ));
            if (deadends.Count > 1)
            {
                var lastDeadend = deadends.Last();
                return TryFixTopology(lastDeadend, deadends);
            }
            else if (deadends.Count == 1)
            {
                return TryFixTopology(deadends.First(), new List<CSVertex>(_vertices));
            }
            else // pega cada um dos vertices como deadend
            {
                var verticesCopy = new List<CSVertex>(_vertices);
                bool rta = false;
                foreach (CSVertex v in verticesCopy)
                {
                    // A vertex merged away by an earlier pass is skipped.
                    if (_vertices.Contains(v))
                    {
                        var verticesCopy2 = new List<CSVertex>(_vertices);
                        rta |= TryFixTopology(v, verticesCopy2);
                    }
                }
                return rta;
            }

        }

        /// <summary>
        /// A candidate merges when it is another vertex closer than the merge distance and no edge
        /// already joins the two; its edges move onto the dead end and it leaves _vertices. Ids are
        /// not renumbered here.
        /// </summary>
        private bool TryFixTopology(CSVertex deadend, IEnumerable<IVertex2> verticesToCheck)
        {
            bool rta = false;
            foreach (CSVertex v in verticesToCheck)
            {
                if (v != deadend && Vect2.SquaredDistance(v.Pos2, deadend.Pos2) < ExtEpsSquared && !Edges.Any(e => e.IsEdgeOf(v, deadend))
                )
                {
                    rta = true;
                    foreach (CSEdge e in v.Edges)
                    {
                        e.ChangeVertex(v, deadend);
                        deadend.LinkEdge(e);
                    }
                    _vertices.Remove(v);
                }
            }
            return rta;
        }

        #region IPlanarGeometricGraph Members

        IEnumerable<IVertex2> IPlanarGeometricGraph.Vertices
        {
            get { return _vertices; }
        }

        public int VertexCount
        {
            get { return _vertices.Count; }
        }

        IEnumerable<IEdge2> IPlanarGeometricGraph.Edges
        {
            get { return _edges; }
        }

        public int EdgeCount
        {
            get { return _edges.Count; }
        }

        public int RegionCount
        {
            get { return Regions.Count(); }
        }

        /// <summary>
        /// False until islands exist; true when any island reports the edge as part of its contour.
        /// </summary>
        public bool IsContourEdge(IEdge2 edge)
        {
            return _islands.Any(
                i => ((IPlanarGeometricGraphExt)i).IsContourEdge(edge)
            );
        }
        #endregion

        /// <summary>
        /// Orders islands by bounding-box area, using the shared tolerance so nearly equal areas
        /// compare as equal.
        /// </summary>
        class IslandSizeComparer : IComparer<CSIsland>
        {
            ApproximateComparer _apx;
            public IslandSizeComparer(ApproximateComparer apx)
            {
                _apx = apx;
            }
            #region IComparer<CSIsland> Members

            public int Compare(CSIsland x, CSIsland y)
            {
                double xArea = x.BoundigBox.Area;
                double yArea = y.BoundigBox.Area;
                return _apx.Compare(xArea, yArea);
            }

            #endregion
        }
    }
}
