/*
 * Maps one covering plane of a 3D wireframe to a flat 2D grid polygon and writes the edited grid
 * back into the wireframe. Points go from 3D into the plane's local frame, drop z and pass through
 * the unfolding transform. Get3DPosition reverses those steps. The constructor builds the grid
 * polygon and can import existing edges, arcs and vertex resources. Callers then run
 * AddSegmentsToWireframeAndRemoveExistingFaces before AddRegionsToWireframe, because the first
 * fills _innerEdgeVertices, which ghost-vertex detection excludes. The Copy…IntoSnapshot methods
 * match grid objects back to wireframe vertices, edges and faces by position and record their
 * resources in a snapshot.
 */
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.GridObjects.Subdivision;
using Welnevan.Math;
using Welnevan.Math.Algorithms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.ProductModeling;
using Welnevan.Wireframe;
using System;
using System.Collections.Generic;
using System.Linq;
using RenviRen.Structure;
using RenviRen.Structure.GridManager;
using System.Security.AccessControl;
using RenviRen.Tools.GridManager.ResourcePreservation;
using RenviRen.Tools.GridManager.CPMultiselection;

namespace RenviRen.Tools.GridManager
{
    /// <summary>
    /// Holds the state linking one covering plane to its grid polygon: the shared wireframe and
    /// group, the plane and unfolding matrices with their inverses, and the vertex sets gathered
    /// while writing back.
    /// </summary>
    class CPData : IDuplicatable
    {
        private WireframeModel _wireframe;
        private WireframeGroup _wireframeGroup;

        public CoveringPlane CoveringPlane { get; private set; }
        public GridPolygon GridPolygon { get; private set; }

        private Matrix4x4 _cpTransform;
        private Matrix4x4 _cpInverse;
        private Matrix3x3 _unfoldingTransform;
        private Matrix3x3 _unfoldingInverse;
        private bool _keepPrevElements;
        private ApproximateComparer _apx;

        public Matrix4x4 CpTransformMtx { get { return _cpTransform; } }
        public Matrix3x3 UnfoldingInverseMtx { get { return _unfoldingInverse; } }

        /// <summary>
        /// Casts the polygon's owner group to the editing group type, so an owner of any other type
        /// throws InvalidCastException here.
        /// </summary>
        private CPEditingGridPolygonGroup GridPolygonGroup
        {
            get
            {
                return (CPEditingGridPolygonGroup)GridPolygon.OwnerGroup;
            }
        }

        /// <summary>
        /// References resolve through the duplication context, so the copy points at clones made in
        /// the same pass, and the matrix fields are assigned from the source.
        /// </summary>
        public object Duplicate(DuplicationContext ctx)
        {
            CPData c = new CPData();
            c.CoveringPlane = ctx.FindClone(CoveringPlane);
            c.GridPolygon = ctx.FindClone(GridPolygon);
            c._wireframe = ctx.FindClone(_wireframe);
            c._wireframeGroup = ctx.FindClone(_wireframeGroup);
            c._innerEdgeVertices = ctx.Duplicate(_innerEdgeVertices);
            c._cpTransform = _cpTransform;
            c._cpInverse = _cpInverse;
            c._unfoldingTransform = _unfoldingTransform;
            c._unfoldingInverse = _unfoldingInverse;
            c._keepPrevElements = _keepPrevElements;
            return c;
        }

        /// <summary>
        /// Pairs of contour vertices that have no grid net node with their unfolded 2D positions.
        /// FindGhostVertices fills the list and FindGhostVerticesBetween reads it.
        /// </summary>
        private List<Tuple<WireframeVertex, Vect2>> _ghostVertices = new List<Tuple<WireframeVertex, Vect2>>();
        /// <summary>
        /// Endpoints of the inner edges added to the wireframe. FindGhostVertices skips these
        /// vertices.
        /// </summary>
        private HashSet<WireframeVertex> _innerEdgeVertices = new HashSet<WireframeVertex>();

        private CPData() { }

        /// <summary>
        /// Order matters: the transforms must be set before the polygon is unfolded, and
        /// GridPolygon must exist before the imports, which project points and search its segments
        /// and net nodes.
        /// </summary>
        public CPData(CoveringPlane coveringPlane, CPEditingGridPolygonGroup gpGroup, IUnfolding unfolding, bool keepExistingElements, Func<WireframeVertex, WireframeResourceCollection> vertexResourceLookup)
        {
            CoveringPlane = coveringPlane;
            _apx = gpGroup.Apx;

            _wireframeGroup = gpGroup.WireframeGroup;
            _wireframe = gpGroup.WireframeModel;

            _cpTransform = CoveringPlane.Transform;
            _cpInverse = CoveringPlane.InverseTransform;

            _unfoldingTransform = unfolding.GetTransform(CoveringPlane);
            _unfoldingInverse = _unfoldingTransform.Inverse;

            // Maps each 2D vertex of the plane's polygon through the unfolding transform, so the
            // grid polygon lives in unfolded coordinates.
            var unfoldedVertices2D = from v in coveringPlane.Polygon2D.Vertices
                                     select _unfoldingTransform.HomogeneTransform(v);
            var poly = new SimplePolygon2(unfoldedVertices2D);
            // Simplifies the outline using the group's approximate comparer before it becomes the
            // grid polygon.
            poly.SimplifyInplace(ref _apx, false, false);
            GridPolygon = gpGroup.AddGridPolygon(poly.GetVerticesFirstNotRepeated());

            RenviRenGridManagerUtils.SetClassification(GridPolygon, RenviRenGridManagerUtils.GetClassificaiton(coveringPlane));

            _keepPrevElements = keepExistingElements;
            if (keepExistingElements)
            {
                ImportEdgesIntoGridPolygon();
                ImportVertexResourcesIntoGridPolygon(vertexResourceLookup);
            }
        }



        static double R(double x)
        {
            return x;
        }

        /// <summary>
        /// A negative dot product means the new segment runs opposite to the projected source edge.
        /// For example, a direction of (1,0) against (-1,0) gives -1, so the edge needs a flip.
        /// </summary>
        private static bool NeedFlip(StraightSegment s, LineSegment2 original)
        {
            Vect2 newLineDir = TopologyUtils.Direction(s);
            Vect2 originalLineDir = original.DirectionVector;
            double dot = Vect2.Dot(newLineDir, originalLineDir);
            return dot < 0;
        }

        /// <summary>
        /// If we moved a segment from one polygon onto the contour of another polygon, 
        /// the orientation in the new polygon could be a flip, since the orientation along contours
        /// can be chosen arbitrarily. We check here if the orientation has flipped, and reverse
        /// the flag that intruicts us to flip contour edges.
        /// </summary>
        private static void OrientContourEdgeResourceInfo(StraightSegment s, LineSegment2 original)
        {
            // Toggles the flag only when the setting is on, the segment lies on the contour, the
            // model is profiled and the segment has resources.
            if(RenviRenGridManagerSettings.TrackContourEdgeFlipping &&
                s.IsContourSegment && 
                s.OwnerGroup.GridObjectConfigurator.IsModelProfiled &&
                s.WireframeResourceCollection != null)
            {
                if(NeedFlip(s, original))
                    foreach (var profileData in s.WireframeResourceCollection.OfType<IProfileResource>())
                        { 
                            System.Console.WriteLine("FLIPPED! " + s); 
                        profileData.FlippedContourEdge = !profileData.FlippedContourEdge;
                        }
            }

        }

        /// <summary>
        /// Adds the inner straight edges as one segment group. The contour edges join the
        /// projection map only afterwards, so they are used to match resources and are not added
        /// again as segments.
        /// </summary>
        private void ImportEdgesIntoGridPolygon()
        {
            var projections = new Dictionary<WireframeEdge, LineSegment2>();
            foreach (var edge in CoveringPlane.InternalStraightEdges)
                AddProjection(projections, edge);
            var internalGroupCmd = new GAddStraightSegmentGroupCommand(GridPolygonGroup, -1, projections.Values);
            internalGroupCmd.Execute();
            foreach (var edge in CoveringPlane.ContourEdges)
                AddProjection(projections, edge);

            // copy relevant ProfileElementData "flip contour direction" from original edges
            foreach (var kv in projections)
            {
                // Picks the first polygon segment that overlaps the projected edge colinearly. The
                // segment can differ in length or direction, which is why the orientation check
                // follows.
                StraightSegment segment = GridPolygon.StraightSegments.FirstOrDefault(s => s.Intersect(kv.Value).IntersectionType == IntersectionType.ColinearOverlapping);
                WireframeResourceCollection resources = kv.Key.ResourceCollection;
                if (segment != null && resources != null)
                {
                    segment.WireframeResourceCollection = resources.Clone();
                    OrientContourEdgeResourceInfo(segment, kv.Value);
                }
            }

            // Merges the plane's arcs and moves them into unfolded coordinates before adding them,
            // so they sit in the same frame as the straight segments.
            if (CoveringPlane.Arcs.Any())
            {
                var arcs = CoveringPlane.Arcs.Select(ca => ca.Arc);
                var mergedArcs = ArcMerger.GetMergedArcs(arcs);
                foreach (var arc in mergedArcs)
                {
                    arc.Transform(ref _unfoldingTransform);
                }
                var addArcsCmd = new AddArcSegmentGroupAction(GridPolygon, mergedArcs);
                addArcsCmd.Execute();
            }
        }

        internal void ImportInfillsIntoGridPolygon()
        {
            // Passes FindNetNode so the infill import can find grid nodes from 3D positions.
            RenviRenGridPolygonGroup.ImportInfills(GridPolygon, CoveringPlane, FindNetNode);
        }

        /// <summary>
        /// A repeated edge overwrites its earlier entry, so each edge keeps one projected segment.
        /// </summary>
        private void AddProjection(Dictionary<WireframeEdge, LineSegment2> projections, WireframeEdge edge)
        {
            Vect2 v1 = Get2DPosition(edge.StartVertex);
            Vect2 v2 = Get2DPosition(edge.EndVertex);
            projections[edge] = new LineSegment2(v1, v2);
        }

        /// <summary>
        /// Gathers the endpoints of all internal and contour edges. The set keeps each shared
        /// endpoint once.
        /// </summary>
        private IEnumerable<WireframeVertex> GetCoveringPlaneVertices()
        {
            var result = new HashSet<WireframeVertex>();
            foreach (var edge in CoveringPlane.AllInternalEdges.Concat(CoveringPlane.ContourEdges))
            {
                result.Add(edge.StartVertex);
                result.Add(edge.EndVertex);
            }
            return result;
        }




        /// <summary>
        /// Only vertices whose projection hits an existing net node receive a clone of the
        /// resources that the lookup returns.
        /// </summary>
        private void ImportVertexResourcesIntoGridPolygon(Func<WireframeVertex, WireframeResourceCollection> vertexResourceLookup)
        {
            // copy vertex resources
            foreach (var v in GetCoveringPlaneVertices())
            {
                var netNode = FindNetNode(v);
                if (netNode != null)
                {
                    var res = vertexResourceLookup(v);
                    netNode.WireframeResourceCollection = res.Clone();
                }

            }
        }

        /// <summary>
        /// Old faces, internal edges and arcs are removed first. The grid's inner segments and arcs
        /// are then added back as new 3D geometry in the plane's wireframe group.
        /// </summary>
        public void AddSegmentsToWireframeAndRemoveExistingFaces()
        {
            // remove faces
            foreach (var wf in CoveringPlane.Faces)
            {
                if (_wireframe.ContainsFace(wf))
                    _wireframe.RemoveFace(wf);
            }


            // remove internal edges
            foreach (var edge in CoveringPlane.InternalStraightEdges)
            {
                _wireframe.RemoveEdge(edge);
            }

            // remove arcs
            foreach (var a in CoveringPlane.Arcs)
            {
                _wireframe.RemoveSegmentedArc(a);
            }



            // add straight edges
            foreach (var segment in GridPolygon.InnerStraightSegments)
            {
                Vect3 v1 = Get3DPosition(segment.Start);
                Vect3 v2 = Get3DPosition(segment.End);
                var edge = _wireframe.AddEdge(v1, v2);
                edge.Group = _wireframeGroup;

                // Records both endpoints so FindGhostVertices later treats them as already
                // connected and skips them.
                if (!_innerEdgeVertices.Contains(edge.StartVertex))
                {
                    _innerEdgeVertices.Add(edge.StartVertex);
                }

                if (!_innerEdgeVertices.Contains(edge.EndVertex))
                {
                    _innerEdgeVertices.Add(edge.EndVertex);
                }



            }


            // add arcs
            foreach (var arcSegment in GridPolygon.ArcSegments)
            {
                Arc arc = arcSegment.Arc;
                // Moves the arc from unfolded coordinates back into the plane frame, and the
                // subdivision segments are lifted point by point with Get3DPosition.
                arc.Transform(ref _unfoldingInverse);
                _wireframe.AddSegmentedArc(arc, from s in arcSegment.SubdivisionSegments
                                                select new LineSegment3(Get3DPosition(s.Start), Get3DPosition(s.End)));
            }
        }


        /// <summary>
        /// Ghost vertices are collected first because the infill vertex loops ask
        /// FindGhostVerticesBetween for them while each face is built.
        /// </summary>
        public void AddRegionsToWireframe()
        {
            FindGhostVertices();
            foreach (var infill in GridPolygon.Infills)
            {
                var vertices = GetInfillVertices(infill);
                var face = _wireframe.AddFace(vertices, null);
                // Face resources are copied only when existing elements were kept at construction
                // and the infill has resources.
                if (_keepPrevElements && infill.WireframeResourceCollection != null)
                {
                    face.ResourceCollection = infill.WireframeResourceCollection.Clone();
                }
            }
        }

        /// <summary>
        /// We need to add ghost vertices, that is vertices without associated wireframe edges, in between 
        /// the loop, since the covering plane grid polygons contour could be subdivided in some places 
        /// to include other covering planes. Wireframe however takes a wireframe element and makes them snap
        /// into the accociated grid polygon, including its contour. This means that we would get stuff like this:
        /// 
        ///  x --- x         x --- x
        ///  |     |         |     |
        ///  |  +--+---------+--+  |
        ///  |  |               |  |
        ///  |  |               |  |
        ///  |  |               |  |
        ///  |  |               |  |
        ///  |  |               |  |
        ///  |  |               |  |
        ///  |  +---------------+  |
        ///  |                     |
        ///  x-------------------- X
        ///  
        ///  
        /// So we bridge those gaps by adding the additional vertices. These are not added to the wireframe
        /// as vertices, they are just part of the polygon-loop of the produced wireframe face.
        /// </summary>
        private List<WireframeVertex> GetInfillVertices(GridPolygonInfill infill)
        {
            return RenviRenGridPolygonGroup.GetInfillVertices(infill, FindVertex, FindGhostVerticesBetween);
        }


        /// <summary>
        /// Returns the ghost vertices lying on the segment from start to end, ordered by distance
        /// from start. For start (0,0) and end (5,0), ghosts at (3,0) and (1,0) have squared
        /// distances 9 and 1, so the result is (1,0) then (3,0).
        /// </summary>
        private WireframeVertex[] FindGhostVerticesBetween(Vect2 start, Vect2 end)
        {

            var list = new List<WireframeVertex>();
            var indexes = new List<double>();
            foreach (var t in _ghostVertices)
            {
                if (LineSegment2.ContainsPoint(start, end, t.Item2, true))
                {
                    list.Add(t.Item1);
                    indexes.Add(Vect2.SquaredDistance(t.Item2, start));
                }

            }

            var arr = list.ToArray();
            var indices = indexes.ToArray();

            // Sorts the vertex array using the squared distances as keys, keeping each vertex
            // paired with its own distance.
            System.Array.Sort(indices, arr);

            return arr;
        }


        /// <summary>
        /// Checks each group vertex that is not an inner-edge endpoint. It must lie in the plane,
        /// fall on the polygon contour and have no net node there to count as a ghost.
        /// </summary>
        private void FindGhostVertices()
        {
            foreach (var vert in _wireframeGroup.Verts.Except(_innerEdgeVertices))
            {
                var v = _cpInverse.HomogeneTransform(vert.Coords);
                // A non-zero local z means the vertex lies off this covering plane.
                if (!ApproximateComparer.Default.IsZero(v.z))
                    continue;

                var v2 = _unfoldingTransform.HomogeneTransform(v.XY);

                if (GridPolygon.IsOnContour(v2))
                {
                    var narr = GridPolygon.FindNetNode(v2);
                    if (narr == null)
                        _ghostVertices.Add(new Tuple<WireframeVertex, Vect2>(vert, v2));
                }

            }
        }


        /// <summary>
        /// Gives each net node's wireframe vertex one entry in the snapshot. Vertices already
        /// mapped from a memento are skipped, as are nodes without resources.
        /// </summary>
        public void CopyVertexResourcesIntoSnapshot(WireframeGroupResourceSnapshot snapshot)
        {
            foreach (var v in GridPolygon.NetNodes)
            {
                var vert = FindVertex(v);

                if (snapshot.VertexMementos2FinalObjects.Contains(vert))
                    continue;
                if (v.WireframeResourceCollection == null)
                    continue;

                // find existing proxies:
                ProxyVertexResource pvr = RenviRenGridManagerUtils.TryGetPVR(v.WireframeResourceCollection);

                // When the node has no proxy, the code looks for one in the snapshot's memento of
                // the same vertex.
                if (pvr == null)
                {
                    var memento = snapshot.TryGetVertexMemento(vert);
                    if (memento != null)
                        pvr = RenviRenGridManagerUtils.TryGetPVR(memento.WireframeResourceCollection);
                }

                // With a proxy, the memento is mapped to the final vertex and the proxy's original
                // resources are recorded. Otherwise a clone of the node's own resources is
                // recorded.
                if (pvr != null)
                {

                    snapshot.VertexMementos2FinalObjects.Add(pvr.VertexMemento, vert);
                    snapshot.AddFinalResourceData(vert, pvr.OriginalResources);

                }
                else
                {
                    snapshot.AddFinalResourceData(vert, v.WireframeResourceCollection.Clone());
                }
            }
        }

        /// <summary>
        /// A grid segment can match several collinear wireframe edges after splitting, and each of
        /// them receives the segment's resources.
        /// </summary>
        public void CopyInnerEdgeResourcesIntoSnapshot(WireframeGroupResourceSnapshot snapshot)
        {
            foreach (var edge in GridPolygon.InnerStraightSegments)
            {
                var v1 = FindVertex(edge.Start);
                var v2 = FindVertex(edge.End);
                if (v1 == null || v2 == null)
                    continue;
                var edges = FindEdgesBetween(v1, v2);
                foreach (var wfedge in edges)
                {
                    if (edge.WireframeResourceCollection != null)
                    {
                        snapshot.AddFinalResourceData(wfedge, edge.WireframeResourceCollection);
                    }
                }
            }
        }

        /// <summary>
        /// Each infill gives its resources to the group face that shares the most vertices with it.
        /// Ties keep the first face found.
        /// </summary>
        public void CopyFaceResourcesIntoSnapshot(WireframeGroupResourceSnapshot snapshot)
        {
            foreach (var infill in GridPolygon.Infills)
            {
                var verts = new HashSet<WireframeVertex>(from v in infill.Vertices
                                                         select FindVertex(v) into v
                                                         where v != null
                                                         select v);

                WireframeFace bestFace = null;
                // Starting at int.MinValue means a face is chosen even with zero shared vertices
                // whenever the group has any faces.
                int bestCommon = int.MinValue;
                foreach (var wf in _wireframeGroup.Faces)
                {
                    int common = (from v in verts.Intersect(wf.Verts)
                                  select v).Count();
                    if (common > bestCommon)
                    {
                        bestFace = wf;
                        bestCommon = common;
                    }
                }

                if (bestFace != null)
                {
                    if (infill.WireframeResourceCollection != null)
                    {
                        snapshot.AddFinalResourceData(bestFace, infill.WireframeResourceCollection);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the direct edge if one exists. Otherwise it walks a chain of collinear edges
        /// from start to end. For collinear A, B and C with no A–C edge, the walk adds A–B and then
        /// B–C and stops at C.
        /// </summary>
        private IEnumerable<WireframeEdge> FindEdgesBetween(WireframeVertex start, WireframeVertex end)
        {

            // Vertices from other groups yield no edges.
            if (start.Group != _wireframeGroup || end.Group != _wireframeGroup)
                return Enumerable.Empty<WireframeEdge>();


            var direct = _wireframe.FindEdgeUndirected(start, end);
            if (direct != null)
                return (new WireframeEdge[] { direct });
                

            var ls = new LineSegment3(start.Coords, end.Coords);
            var edges = new List<WireframeEdge>();
            WireframeEdge previous = null;
            while (start != end)
            {


                WireframeVertex succ = null;

                foreach (var edge in start.EdgesVisible)
                {
                    // Skipping the edge just walked stops the search from stepping back toward the
                    // previous vertex.
                    if (edge == previous)
                        continue;

                    succ = edge.OppositeVertex(start);


                    // Steps along the first edge whose far vertex lies on the start–end segment.
                    if (ls.ContainsPoint(succ.Coords))
                    {
                        edges.Add(edge);
                        previous = edge;
                        break;
                    }
                    succ = null;
                }

                if (succ != null)
                    start = succ;
                else
                    return Enumerable.Empty<WireframeEdge>();

            }

            return edges;
        }


        /// <summary>
        /// Reverses Get2DPosition: it undoes the unfolding, sets local z to 0 and maps the point
        /// through the plane transform.
        /// </summary>
        public Vect3 Get3DPosition(Vect2 pos2)
        {
            pos2 = _unfoldingInverse.HomogeneTransform(pos2);
            return _cpTransform.HomogeneTransform(new Vect3(pos2, 0));
        }

        /// <summary>
        /// Maps the point into plane-local coordinates, drops z and applies the unfolding
        /// transform. The round flag selects whether the components pass through R.
        /// </summary>
        public Vect2 Get2DPosition(Vect3 pos3d, bool round = true)
        {
            var v = _cpInverse.HomogeneTransform(pos3d).XY;
            v = _unfoldingTransform.HomogeneTransform(v);
            return round ? new Vect2(R(v.x), R(v.y)) : v;
        }

        public Vect2 Get2DPosition(WireframeVertex v)
        {
            return Get2DPosition(v.Coords);
        }

        public NetNode FindNetNode(Vect3 pos3d)
        {
            var pos2d = Get2DPosition(pos3d);
            return GridPolygon.FindNetNode(pos2d);
        }

        public NetNode FindNetNode(WireframeVertex vertex)
        {
            return FindNetNode(vertex.Coords);
        }

        /// <summary>
        /// Lifts the 2D point to 3D and searches for a vertex only within this plane's wireframe
        /// group.
        /// </summary>
        public WireframeVertex FindVertex(Vect2 pos2)
        {
            var pos3d = Get3DPosition(pos2);
            return _wireframe.FindVertex(pos3d, _wireframeGroup);
        }

        public WireframeVertex FindVertex(IVertex2 vertex)
        {
            return FindVertex(vertex.Position);
        }

        /// <summary>
        /// Projects the external connection vertices into unfolded 2D before handing them to the
        /// grid polygon.
        /// </summary>
        internal void AddExternalConnections(ExternalConnectionData xcd)
        {
            var ec = xcd.Vertices.Select(Get2DPosition);
            GridPolygon.SetExternConnections(ec);
        }
    }
}
