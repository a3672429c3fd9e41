/*
 * Maps one covering plane of a 3D wireframe to a flat 2D grid polygon and back again. The
 * constructor computes the plane's transforms and an unfolding transform, flattens the plane's
 * outline into a new grid polygon, and can import existing edges, arcs and vertex resources into
 * it. After editing, AddSegmentsToWireframeAndRemoveExistingFaces replaces the plane's faces,
 * inner edges and arcs with the grid polygon's segments and records the new edges' vertices.
 * AddRegionsToWireframe must run after it, because it uses those vertices to find ghost vertices
 * before it builds faces from infills. The snapshot methods match grid objects back to wireframe
 * vertices, edges and faces by position through Get2DPosition and Get3DPosition.
 */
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
using Welnevan.Wireframe.Commands;
using Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection;
using Presentation.Winforms.Framework.Tools.GridManager.ResourcePreservation;
using System;
using System.Collections.Generic;
using System.Linq;
using RenviRen.Structure.GridManager;

namespace Presentation.Winforms.Framework.Tools.GridManager
{
    /// <summary>
    /// Datensatz, der die Zuordnungen von WireframeObjekten (inklusive der Resource-Verknüpfung) zwischen 3D- und 2D-Welt enthält.
    /// </summary>
    class CPData : IDuplicatable
    {
        /// <summary>
        /// Parameterless constructor used only by Duplicate, whose object initializer sets the
        /// fields directly.
        /// </summary>
        CPData() { }
        /// <summary>
        /// Order matters here: the transforms must exist before the outline is flattened, and
        /// GridPolygon must exist before the imports, because they reach the group through
        /// GridPolygon.OwnerGroup.
        /// </summary>
        public CPData(CoveringPlane coveringPlane, CPEditingGridPolygonGroup gpGroup, IUnfolding unfolding, 
            bool keepExistingElements, Func<WireframeVertex, WireframeResourceCollection> vertexResourceLookup)
        {
            CoveringPlane = coveringPlane;
            _apx = gpGroup.Apx;
            _wireframeGroup = gpGroup.WireframeGroup;
            _wireframe = gpGroup.WireframeModel;
            _cpTransform = CoveringPlane.Transform;
            _cpInverse = CoveringPlane.InverseTransform;
            _unfoldingTransform = unfolding.GetTransform(CoveringPlane);
            _unfoldingInverse = _unfoldingTransform.Inverse;

            // Each 2D vertex of the plane's polygon is passed through the unfolding transform to
            // give the outline in grid space.
            var flattenedPolygon = new SimplePolygon2(from v in coveringPlane.Polygon2D.Vertices select _unfoldingTransform.HomogeneTransform(v));
            // _apx is passed by ref, so the simplification can replace the comparer stored in this
            // instance.
            flattenedPolygon.SimplifyInplace(ref _apx);
            GridPolygon = gpGroup.AddGridPolygon(flattenedPolygon.GetVerticesFirstNotRepeated()); 

            // RenviRen: umgebende Polygonfarbe wird der Abdeckungsebene zugeordnet.
            var classification = RenviRenGridManagerUtils.GetClassificaiton(coveringPlane);
            RenviRenGridManagerUtils.SetClassification(GridPolygon, classification);

            _keepPrevElements = keepExistingElements;
            // When false, the grid polygon starts with only its outline, and no edges, arcs or
            // vertex resources are carried over.
            if (keepExistingElements)
            {
                ImportEdgesIntoGridPolygon();
                ImportVertexResourcesIntoGridPolygon(vertexResourceLookup);
            }
        }


        #region Member
        WireframeModel _wireframe;
        WireframeGroup _wireframeGroup;
        Matrix4x4 _cpTransform;
        Matrix4x4 _cpInverse;
        Matrix3x3 _unfoldingTransform;
        Matrix3x3 _unfoldingInverse;
        bool _keepPrevElements;
        ApproximateComparer _apx;
        /// <summary>
        /// Wireframe vertices of the group that lie on the grid polygon's contour but have no net
        /// node there, each paired with its flattened position. FindGhostVertices fills this list
        /// and FindGhostVerticesBetween reads it.
        /// </summary>
        List<Tuple<WireframeVertex, Vect2>> _ghostVertices = new List<Tuple<WireframeVertex, Vect2>>();
        /// <summary>
        /// Endpoints of the edges added by AddSegmentsToWireframeAndRemoveExistingFaces.
        /// FindGhostVertices excludes them from its search.
        /// </summary>
        HashSet<WireframeVertex> _innerEdgeVertices = new HashSet<WireframeVertex>();
        #endregion

        #region Properties
        public CoveringPlane CoveringPlane { get; private set; }
        public GridPolygon GridPolygon { get; private set; }

        public Matrix4x4 CpTransformMtx { get { return _cpTransform; } }
        public Matrix3x3 UnfoldingInverseMtx { get { return _unfoldingInverse; } }

        /// <summary>
        /// The cast holds for polygons created by the constructor, since it adds them through a
        /// CPEditingGridPolygonGroup.
        /// </summary>
        CPEditingGridPolygonGroup GridPolygonGroup { get { return (CPEditingGridPolygonGroup)GridPolygon.OwnerGroup; } }
        #endregion
        

        /// <summary>
        /// References are resolved through ctx.FindClone, so the copy points at the cloned plane,
        /// polygon, model and group and not at the originals.
        /// </summary>
        public object Duplicate(DuplicationContext ctx) // Die Transformationsdaten müssen nicht dupliziert werden, da sie sich mit der CoveringPlane nicht ändern.
        {
            return new CPData
            {
                CoveringPlane = ctx.FindClone(CoveringPlane),
                GridPolygon = ctx.FindClone(GridPolygon),

                _wireframe = ctx.FindClone(_wireframe),
                _wireframeGroup = ctx.FindClone(_wireframeGroup),
                _innerEdgeVertices = ctx.Duplicate(_innerEdgeVertices),

                _cpTransform = _cpTransform,
                _cpInverse = _cpInverse,
                _unfoldingTransform = _unfoldingTransform,
                _unfoldingInverse = _unfoldingInverse,
                _keepPrevElements = _keepPrevElements
            };
        }

        /// <summary>
        /// Returns its argument unchanged, so the "rounded" path of Get2DPosition gives the same
        /// values as the unrounded one.
        /// </summary>
        double R(double x) { return x; }
        /// <summary>
        /// A negative dot product means the segment and its source edge point more than 90° apart.
        /// For example, dir (1,0) and origdir (-1,0) give -1, so a flip is needed.
        /// </summary>
        static bool NeedFlip(StraightSegment s, LineSegment2 original)
        {
            var dir = TopologyUtils.Direction(s);
            var origdir = original.DirectionVector;

            return Vect2.Dot(dir, origdir) < 0;
        }

        static void OrientContourEdgeResourceInfo(StraightSegment s, LineSegment2 original)
        {
            // Flipping is only tracked when the setting is on, the segment lies on the contour,
            // and the model is profiled.
            if (RenviRenGridManagerSettings.TrackContourEdgeFlipping && s.IsContourSegment && s.OwnerGroup.GridObjectConfigurator.IsModelProfiled)
            {
                var coll = s.WireframeResourceCollection;
                if (coll != null && NeedFlip(s, original))
                    foreach (var pr in coll.OfType<IProfileResource>())
                    {
                        Console.WriteLine("FLIPPED! " + s);
                        pr.FlippedContourEdge = !pr.FlippedContourEdge;
                    }
            }
        }

        void ImportEdgesIntoGridPolygon()
        {
            // AddProjection overwrites by key, so an edge that is seen twice keeps its last
            // projection.
            var edgeProjections = new Dictionary<WireframeEdge, LineSegment2>();

            // add New GridObjects
            foreach (var ie in CoveringPlane.InternalStraightEdges)
                AddProjection(edgeProjections, ie);
            // Only the internal edges become new segments, because the contour already exists as
            // the polygon outline. Contour edges are added to the dictionary afterwards only to
            // match their resources.
            new GAddStraightSegmentGroupCommand(GridPolygonGroup, -1, edgeProjections.Values).Execute(); //...to trigger the OnCreated event which sets the sizeType of the segments.

            foreach (var ce in CoveringPlane.ContourEdges)
                AddProjection(edgeProjections, ce);

            // move ResourceCollections from WireframeElements to GridObjects
            foreach (var kv in edgeProjections)
            {
                // The first segment that coincides with the projection is used. If none matches,
                // that edge's resources are not carried over.
                var ss = GridPolygon.StraightSegments.FirstOrDefault(s => s.Intersect(kv.Value).IntersectionType == IntersectionType.Coincident);// only 1 possibility to check since the edgeProjections are splitted based on the internal edges
                var rc = kv.Key.ResourceCollection;
                if (ss != null && rc != null)
                {
                    // The collection is cloned, so edits on the grid segment do not change the
                    // wireframe edge's collection.
                    ss.WireframeResourceCollection = rc.Clone();

                    OrientContourEdgeResourceInfo(ss, kv.Value);
                }
            }

            // arcs
            if (CoveringPlane.Arcs.Any())
            {
                // Overlapping arcs are merged first, and each result is then moved into grid space
                // with the unfolding transform.
                var overlapFreeArcs = ArcMerger.GetMergedArcs(CoveringPlane.Arcs.Select(ca => ca.Arc));
                foreach (var arc in overlapFreeArcs) arc.Transform(ref _unfoldingTransform);
                new AddArcSegmentGroupAction(GridPolygon, overlapFreeArcs).Execute();
            }
        }

        internal void ImportInfillsIntoGridPolygon()
        {
            // FindNetNode is handed over as the lookup from 3D positions to net nodes.
            RenviRenGridPolygonGroup.ImportInfills(GridPolygon, CoveringPlane, FindNetNode);
        }

        void AddProjection(Dictionary<WireframeEdge, LineSegment2> projections, WireframeEdge edge)
        {
            var v0 = Get2DPosition(edge.StartVertex);
            var v1 = Get2DPosition(edge.EndVertex);

            projections[edge] = new LineSegment2(v0, v1);
        }

        IEnumerable<WireframeVertex> GetCoveringPlaneVertices()
        {
            var vertices = new HashSet<WireframeVertex>();
            // The HashSet removes the duplicates that arise because neighbouring edges share
            // endpoints.
            foreach (var edge in CoveringPlane.AllInternalEdges.Concat(CoveringPlane.ContourEdges))
            {
                vertices.Add(edge.StartVertex); // Note, die Edges der CP sind direktional.
                vertices.Add(edge.EndVertex);
            }
            return vertices;
        }

        void ImportVertexResourcesIntoGridPolygon(Func<WireframeVertex, WireframeResourceCollection> vertexResourceLookup)
        {
            var coveringPlaneVertices = GetCoveringPlaneVertices();

            foreach (var vertex in coveringPlaneVertices)
            {
                var netnode = FindNetNode(vertex);
                // Vertices that have no net node at their flattened position get no resources.
                if (netnode != null)
                {
                    var coll = vertexResourceLookup(vertex);
                    netnode.WireframeResourceCollection = coll.Clone(); // wird sonst bei ResourcesEditor (bestätigung o. abbruch) unter Umständen überschrieben
                }
            }
        }

        // Note, dies müssen die Segmente im WireframeModell sein, so dass es möglich ist deren ResourceCollections zu ändern.
        public void AddSegmentsToWireframeAndRemoveExistingFaces()
        {
            // remove existing faces on the plane
            // problem: only the outer edges of the covering plane are preserved. the inner edges need to be removed manually
            foreach (var face in CoveringPlane.Faces)
            {
                // The ContainsFace check skips faces that are no longer in the model.
                if (_wireframe.ContainsFace(face))
                    _wireframe.RemoveFace(face);
            }

            // remove existing inner edges on plane
            foreach (var edge in CoveringPlane.InternalStraightEdges)
            {
                _wireframe.RemoveEdge(edge);
            }
            foreach (var arc in CoveringPlane.Arcs)
            {
                _wireframe.RemoveSegmentedArc(arc);
            }

            // add new contour set
            foreach (var segment in GridPolygon.InnerStraightSegments)
            {
                // Segment endpoints are mapped back to 3D, and each new edge is assigned to this
                // plane's wireframe group.
                var v0 = Get3DPosition(segment.Start);
                var v1 = Get3DPosition(segment.End);
                var resultEdge = _wireframe.AddEdge(v0, v1);
                resultEdge.Group = _wireframeGroup;

                if (!_innerEdgeVertices.Contains(resultEdge.StartVertex)) _innerEdgeVertices.Add(resultEdge.StartVertex);
                if (!_innerEdgeVertices.Contains(resultEdge.EndVertex)) _innerEdgeVertices.Add(resultEdge.EndVertex);
            }

            foreach (var arcseg in GridPolygon.ArcSegments)
            {
                var a = arcseg.Arc;
                a.Transform(ref _unfoldingInverse); // zurücktransformieren
                // Each subdivision segment of the arc is converted to a 3D line segment and passed
                // along with the arc.
                _wireframe.AddSegmentedArc(a, arcseg.SubdivisionSegments.Select(s => new LineSegment3(Get3DPosition(s.Start), Get3DPosition(s.End))));
            }
        }


        // requires: AddSegmentsToWireFrame
        public void AddRegionsToWireframe()
        {
            // Ghost vertices are computed here because the search depends on _innerEdgeVertices,
            // which AddSegmentsToWireframeAndRemoveExistingFaces fills.
            FindGhostVertices();
            foreach (var infill in GridPolygon.Infills)
            {
                var infillVertices = GetInfillVertices(infill);
                WireframeFace resultFace = _wireframe.AddFace(infillVertices);
                // Face resources are copied only when the instance was built with
                // keepExistingElements.
                if (_keepPrevElements && infill.WireframeResourceCollection != null)
                    resultFace.ResourceCollection = infill.WireframeResourceCollection.Clone();
            }
        }

        private List<WireframeVertex> GetInfillVertices(GridPolygonInfill infill)
        {
            // FindVertex resolves infill corners, and FindGhostVerticesBetween supplies extra
            // vertices lying along each edge.
            return RenviRenGridPolygonGroup.GetInfillVertices(infill, FindVertex, FindGhostVerticesBetween);
        }

        /// <summary>
        /// Returns the ghosts on the segment from start to end, ordered by their distance from
        /// start. For example, with start (0,0), end (10,0) and ghosts at (7,0) and (3,0), the
        /// squared distances are 49 and 9, so (3,0) comes first.
        /// </summary>
        private WireframeVertex[] FindGhostVerticesBetween(Vect2 start, Vect2 end)
        {
            var behind = new List<WireframeVertex>();
            var distances = new List<double>();
            foreach (var ghost in _ghostVertices)
                if (LineSegment2.ContainsPoint(start, end, ghost.Item2))
                {
                    behind.Add(ghost.Item1);
                    distances.Add(Vect2.SquaredDistance(ghost.Item2, start));
                }

            var array = behind.ToArray();
            // Array.Sort(keys, items) reorders the vertex array by the parallel distance keys.
            Array.Sort(distances.ToArray(), array);

            return array;
        }

        private void FindGhostVertices()
        {
            // Vertices of newly added inner edges are skipped, so only the group's remaining
            // vertices are tested.
            foreach (var v in _wireframeGroup.Verts.Except(_innerEdgeVertices))
            {
                var local = _cpInverse.HomogeneTransform(v.Coords);
                // A local z near zero means the vertex lies in the plane. This check uses
                // ApproximateComparer.Default, not _apx.
                if (ApproximateComparer.Default.IsZero(local.z))
                {
                    var flattened = _unfoldingTransform.HomogeneTransform(local.XY);
                    // A vertex counts as a ghost only if it lies on the contour and no net node
                    // exists at that point.
                    if (GridPolygon.IsOnContour(flattened))
                        if (GridPolygon.FindNetNode(flattened) == null)
                            _ghostVertices.Add(new Tuple<WireframeVertex,Vect2>(v, flattened));
                }
            }
        }

        // only called in multiselection
        public void CopyVertexResourcesIntoSnapshot(WireframeGroupResourceSnapshot snapshot)
        {
            var comp = this.GridPolygon.Apx;
            var defaultPosition = new Vect3(0, 0, 3000);

            foreach (var v2 in GridPolygon.NetNodes)
            {
                // Net nodes without a matching wireframe vertex are skipped, as in the later methods.
                var v3 = FindVertex(v2);
                if (v3 == null) continue;

                var v3Temp = v3.Coords;
                comp.Equals(ref v3Temp, ref defaultPosition); // round
                // Vertices already mapped in the snapshot, and nodes without resources, are left
                // out.
                if (!snapshot.VertexMementos2FinalObjects.Contains(v3) && v2.WireframeResourceCollection != null)
                {
                    // fix for proxy objects
                    var proxy = RenviRenGridManagerUtils.TryGetPVR(v2.WireframeResourceCollection);
                    if (proxy == null)
                    {
                        // If the node's own collection holds no proxy, the snapshot's memento for
                        // the vertex is searched instead.
                        var m = snapshot.TryGetVertexMemento(v3);
                        if (m != null)
                            proxy = RenviRenGridManagerUtils.TryGetPVR(m.WireframeResourceCollection);
                    }
                    if (proxy != null)
                    {
                        // With a proxy, the memento is mapped to the vertex and its original
                        // resources are recorded. Otherwise a clone of the node's collection is
                        // stored.
                        snapshot.VertexMementos2FinalObjects.Add(proxy.VertexMemento, v3);
                        snapshot.AddFinalResourceData(v3, proxy.OriginalResources);
                    }
                    else
                        snapshot.AddFinalResourceData(v3, v2.WireframeResourceCollection.Clone());
                }
            }
        }

        // only called in multiselection
        public void CopyInnerEdgeResourcesIntoSnapshot(WireframeGroupResourceSnapshot snapshot)
        {
            foreach (var segment in GridPolygon.InnerStraightSegments)
            {
                var vs = FindVertex(segment.Start);
                var ve = FindVertex(segment.End);

                if (vs != null && ve != null)
                {
                    // Every wireframe edge on the path between the two vertices receives the
                    // segment's collection.
                    foreach (var we in FindEdgesBetween(vs, ve))
                        if (segment.WireframeResourceCollection != null)
                            snapshot.AddFinalResourceData(we, segment.WireframeResourceCollection);
                }
            }
        }
        // only called in multiselection
        public void CopyFaceResourcesIntoSnapshot(WireframeGroupResourceSnapshot snapshot)
        {
            foreach (var infill in GridPolygon.Infills)
            {
                var vertexSet = new HashSet<WireframeVertex>(infill.Vertices.Select(FindVertex).Where(v => v != null));
                

                WireframeFace bestFace = null;
                // Starting at Int32.MinValue means the first face is always taken, ties keep the
                // earlier face, and a face with zero shared vertices is still chosen if the group
                // has any faces.
                var bestMatch = Int32.MinValue;
                foreach (var face in _wireframeGroup.Faces)
                {
                    var match = vertexSet.Intersect(face.Verts).Count();
                    if (match > bestMatch)
                    {
                        bestFace = face;
                        bestMatch = match;
                    }
                }

                if (bestFace != null && infill.WireframeResourceCollection != null)
                    snapshot.AddFinalResourceData(bestFace, infill.WireframeResourceCollection);
            }
        }

        IEnumerable<WireframeEdge> FindEdgesBetween(WireframeVertex start, WireframeVertex end)
        {
            // Vertices outside this plane's group yield no edges.
            if (start.Group != _wireframeGroup || end.Group != _wireframeGroup) return Enumerable.Empty<WireframeEdge>();

            // A direct edge in either direction is returned alone.
            var res = _wireframe.FindEdgeUndirected(start, end);
            if (res != null) return Enumerable.Repeat(res, 1);

            var segment = new LineSegment3(start.Coords, end.Coords);
            var result = new List<WireframeEdge>();
            WireframeEdge prevEdge = null;

            // Walks from start along visible edges whose far vertex lies on the 3D segment from
            // start to end, never stepping back over the previous edge. A dead end yields nothing.
            // For example, with collinear A, B and C and no edge A-C, the walk gives [AB, BC].
            while (start != end)
            {
                WireframeVertex next = null;
                foreach (var edge in start.EdgesVisible)
                {
                    if (edge != prevEdge)
                    {
                        next = edge.OppositeVertex(start);
                        if (segment.ContainsPoint(next.Coords))
                        {
                            result.Add(edge);
                            prevEdge = edge;
                            break;
                        }
                        next = null;
                    }
                }
                if (next != null) start = next;
                else return Enumerable.Empty<WireframeEdge>();

            }
            return result;
        }


        public Vect3 Get3DPosition(Vect2 pos2)
        {
            // The inverse unfolding gives plane-local 2D coordinates, and the point is lifted with
            // z = 0 and moved to world space by the plane transform.
            pos2 = _unfoldingInverse.HomogeneTransform(pos2);
            return _cpTransform.HomogeneTransform(new Vect3(pos2, 0));
        }

        public Vect2 Get2DPosition(Vect3 pos3d, bool round = true)
        {
            // The inverse plane transform gives plane-local coordinates, and dropping z followed
            // by the unfolding gives grid coordinates.
            var local = _cpInverse.HomogeneTransform(pos3d);
            var flattened = _unfoldingTransform.HomogeneTransform(local.XY);
            if (!round) return flattened; // needed for duplication

            return new Vect2(R(flattened.x), R(flattened.y));
        }
        public Vect2 Get2DPosition(WireframeVertex v)
        {// keine rundung, deswegen als gelatestet gilt die 3d coords
            return Get2DPosition(v.Coords, true);
        }

        public NetNode FindNetNode(Vect3 pos3d)
        {
            // The net node is looked up at the flattened position in the grid polygon.
            var flattened = Get2DPosition(pos3d);
            return GridPolygon.FindNetNode(flattened);
        }
        public NetNode FindNetNode(WireframeVertex vertex)
        {
            return FindNetNode(vertex.Coords);
        }

        public WireframeVertex FindVertex(Vect2 pos2)
        {
            var pos3 = Get3DPosition(pos2);
            // The vertex search is restricted to this plane's wireframe group.
            return _wireframe.FindVertex(pos3, _wireframeGroup);
        }
        public WireframeVertex FindVertex(IVertex2 vertex)
        {
            return FindVertex(vertex.Position);
        }


        // requires AddSegmentsToWireframeAndRemoveExistingFaces
        internal void AddExternalConnections(ExternalConnectionData xcd)
        {
            // Each external connection vertex is converted to grid coordinates before it is handed
            // to the polygon.
            var pos2 = from v in xcd.Vertices select Get2DPosition(v);
            GridPolygon.SetExternConnections(pos2);
        }
    }
}
