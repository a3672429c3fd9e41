/*
 * Builds an editable grid polygon group over the covering planes of an unfolding and keeps one
 * CPData per plane in _cpData, in the order the unfolding yields them. Create works in a fixed
 * order: it sets up the factory and optional profiled setup, adds one CPData per plane, runs an
 * empty operation, then imports infills, takes a snapshot, updates drawings, recalculates the
 * extended model and adds skeleton connections. Single-position queries such as FindVertex,
 * Get2DPosition and the 2D-to-3D transform use only the first CPData. Wireframe write-back methods
 * loop over all of them. Cloning goes through CreateClone and then CopyTo, which fills in the
 * remaining state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.GridManager;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ResourcePreservation;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Math.Utils;
using Welnevan.ProductConfigurator;
using Welnevan.ProductModeling;
using Welnevan.Wireframe;
using RenviRen.Structure.GridManager;
using RenviRen.Tools.GridManager.CPMultiselection;
using RenviRen.Structure.GridManager.Commands;
using RenviRen.Common;

namespace RenviRen.Tools.GridManager
{
    public class CPEditingGridPolygonGroup : RenviRenGridPolygonGroup
    {
        public ViewManager ViewManager { get; private set; }
        public WireframeGroup WireframeGroup { get; private set; }
        public IEnumerable<CoveringPlane> CoveringPlanes
        {
            get
            {
                // Lazily projects _cpData, so enumeration reflects whatever list the group holds
                // at that moment.
                return _cpData.Select(cpd => cpd.CoveringPlane);
            }
        }

        /// <summary>
        /// Returns the first plane's polygon even when the unfolding has several planes, and
        /// indexing throws when _cpData is empty.
        /// </summary>
        public GridPolygon SingleGridPolygon { get { return _cpData[0].GridPolygon; } }

        public GridPolygonGroupSnapshot Snapshot { get; private set; }

        /// <summary>
        /// A clone made by CreateClone gets WireframeGroup only in CopyTo, so this property is
        /// usable on a clone only after CopyTo.
        /// </summary>
        public WireframeModel WireframeModel { get {return WireframeGroup.Wireframe;} }

        /// <summary>
        /// Decides whether AddSegmentsToWireframeAndRemoveExistingFaces restores the snapshot, and
        /// is also handed to every CPData at creation.
        /// </summary>
        private bool _keepExistingEdges;

        public bool DoNotSynchronizeLegacyStuff { get; set; }
        
        protected override void SynchronizeObjects(GMEntities pObjectsToSynchronize)
        {
            // Clears only the eventWallObject bit and passes every other requested bit on, e.g.
            // objectWF | eventWallObject reaches the base as objectWF.
            if(DoNotSynchronizeLegacyStuff)
            {
                // Remove the GMEntities.eventWallObject flag
                pObjectsToSynchronize = pObjectsToSynchronize & ~GMEntities.eventWallObject;
            }
            base.SynchronizeObjects(pObjectsToSynchronize);
        }

        private List<CPData> _cpData = new List<CPData>();

        /// <summary>
        /// First() throws InvalidOperationException when the unfolding has no covering planes or
        /// the first plane has no faces, before the null check below.
        /// </summary>
        private CPEditingGridPolygonGroup(RenviRenGridObjectFactory factory, IUnfolding unfolding) : base(factory)
        {
            // Wireframe group belongs to any CoveringPlane in cpData.
            WireframeGroup = unfolding.CoveringPlanes.First().Faces.First().Group;
            if (WireframeGroup == null) throw new Exception("Faces.Group == null for a WireframeFace!");
        }
        /// <summary>
        /// Used only for cloning: WireframeGroup and _cpData stay unset here and are filled by
        /// CopyTo.
        /// </summary>
        private CPEditingGridPolygonGroup(RenviRenGridObjectFactory factory) : base(factory) { }

        protected override ProjectElement CreateClone(DuplicationContext ctx)
        {
            // Reuses this group's object configurator as the clone's factory, and the rest of the
            // state is copied in CopyTo.
            return new CPEditingGridPolygonGroup((RenviRenGridObjectFactory)GridObjectConfigurator);
        }

        public override void CopyTo(ProjectElement other, DuplicationContext ctx)
        {
            base.CopyTo(other, ctx);
            CPEditingGridPolygonGroup o = (CPEditingGridPolygonGroup) other;
            o.WireframeGroup = ctx.FindClone(WireframeGroup);
            o._keepExistingEdges = _keepExistingEdges;
            // The CPData list is duplicated through the context instead of the clone holding this
            // group's list.
            o._cpData = ctx.Duplicate(_cpData);
            o.DoNotSynchronizeLegacyStuff = DoNotSynchronizeLegacyStuff;
        }

        public static CPEditingGridPolygonGroup Create(IUnfolding unfolding, bool keepExistingEdges = true,
                                                       RenviRenViewFactory viewConfiguratorFactory = null,
                                                       bool createInitialSnapshot = true,
                                                       Func<WireframeVertex, WireframeResourceCollection> vertexResourceLookup = null,
                                                       ExtendedGridManagerConfiguration profiledConfig = null,
                                                       WireframeSkeleton skeleton = null)
        {
            // The last factory flag, AutoCalculateInfills, the view manager, the resource watcher
            // and the dimension targets all depend on whether profiledConfig is given. Without it
            // ViewManager stays null.
            RenviRenGridObjectFactory factory = new RenviRenGridObjectFactory(viewConfiguratorFactory, false, profiledConfig != null);
            CPEditingGridPolygonGroup cgpg = new CPEditingGridPolygonGroup(factory, unfolding);
            cgpg.AutoCalculateInfills = profiledConfig != null;
            if(profiledConfig!=null)
            {
                cgpg.ViewManager = profiledConfig.CreateViewManager(cgpg);
                cgpg.ResourceWatcher = profiledConfig.ResourceWatcher;
                cgpg.Dimensions2Calculate = XDimensionTargets.Boundaries | XDimensionTargets.Divisions;
            }
            cgpg._keepExistingEdges = keepExistingEdges;
            if (vertexResourceLookup == null)
            {
                // By default each vertex's resources are read from its own ResourceCollection.
                vertexResourceLookup = v => v.ResourceCollection;
            }
            foreach (var coveringPlane in unfolding.CoveringPlanes)
            {
                // CPData objects are added in the unfolding's plane order, so FirstCPData, and
                // with it every single-position query, refers to the first plane listed.
                var cpd = new CPData(coveringPlane, cgpg, unfolding, keepExistingEdges, vertexResourceLookup);
                cgpg._cpData.Add(cpd);
            }
            // Turned on once every contour is whole: a grid polygon registers its contour segments
            // one by one, and the extended model cannot be built over a half-made contour.
            cgpg.AutoCalculateExtendedModel = profiledConfig != null;
          
            // Wrap everything into a command -> fill
            // grid structure with info from wireframe
            cgpg.BeginOperation();
            cgpg.EndOperation();
            // Call import infills for all objects once all coveringplanes are in this group
            foreach (var cpData in cgpg._cpData)
            {
                cpData.ImportInfillsIntoGridPolygon();
            }
            if(keepExistingEdges && createInitialSnapshot)
            {
                // Snapshot stays null unless existing edges are kept, and
                // AddSegmentsToWireframeAndRemoveExistingFaces then skips the resource restore.
                cgpg.CreateOwnSnapshot();
            }
            // Synchronize the objects
            cgpg.UpdateDrawingElements(GMEntities.objectWF | GMEntities.displayFacesAll | GMEntities.decorationObject);
            
            // For extended model:
            // Infills might already have analytic/extended resource representations due to
            // their 'ExtendedSegments' being recreated form Wireframe/Segments.
            if(profiledConfig!=null)
            {
                // Resources are validated before the extended model is recalculated from them, and
                // the views are invalidated last.
                cgpg.ResourceWatcher.ValidateResources();
                cgpg.RecalculateExtendedModel();
                cgpg.InvalidateViews();
            }

            if (skeleton != null)
            {
                // External connections are added after the grid is fully built, and each one is
                // routed to the CPData of its own covering plane.
                var xcData = skeleton.GetExternalConnections(cgpg);
                cgpg.AddExternalConnections(xcData);
            }

            return cgpg;
        }
        
        public void CreateOwnSnapshot()
        {
            // Replaces any earlier snapshot with the group's current state.
            Snapshot = new GridPolygonGroupSnapshot(this);
        }

        private void AddExternalConnections(ExternalConnectionData[] xcData)
        {
            foreach (var xcDatum in xcData)
            {
                // FindCpData matches by reference and throws InvalidOperationException if the
                // connection names a plane that is not in this group.
                var cpData = FindCpData(xcDatum.CoveringPlane);
                cpData.AddExternalConnections(xcDatum);
            }
        }

        public static CPEditingGridPolygonGroup Create(CoveringPlane coveringPlane, bool keepExistingEdges = true,
                                                       RenviRenViewFactory viewConfiguratorFactory = null,
                                                       bool createInitialSnapshot = true,
                                                       Func<WireframeVertex, WireframeResourceCollection> vertexResourceLookup = null)
        {
            // No profiled configuration or skeleton is passed, so a single-plane group gets no
            // view manager, no automatic infills and no external connections.
            return Create(new SingleCpUnfolding(coveringPlane), keepExistingEdges, viewConfiguratorFactory, createInitialSnapshot, vertexResourceLookup);
        }

        public void AddSegmentsToWireframeAndRemoveExistingFaces()
        {
            // New wireframe model is created inside CoveringPlanes -> 
            // old references are invalidated.
            InvalidateInfills();
            // Infills are rebuilt before the snapshot restore, so the restored resources go into
            // fresh infills rather than invalidated ones.
            CalculateInfills();
            if (_keepExistingEdges && Snapshot!=null)
            {
                Snapshot.RestoreResourcesInto(this, false);
            }
            foreach (var cpd in _cpData)
            {
                cpd.AddSegmentsToWireframeAndRemoveExistingFaces();

            }
        }

        public void AddRegionsToWireframe()
        {
            foreach (var cpd in _cpData)
            {
                cpd.AddRegionsToWireframe();
            }
        }

        internal CPData FirstCPData { get { return _cpData[0]; } }
        internal IEnumerable<CPData> CpData { get { return _cpData; } }

        internal CPData FindCpData(CoveringPlane cp)
        {
            // Matches by reference and throws when no CPData holds the plane.
            return _cpData.First(d => d.CoveringPlane == cp);
        }

        internal CPData FindCpData(CoveringPlane cp, Func<CoveringPlane, object> identifyCp)
        {
            // Matches by the key identifyCp returns, compared with Equals, and returns null when
            // nothing matches. A null key for a group plane would throw.
            return _cpData.FirstOrDefault(d => identifyCp(d.CoveringPlane).Equals(identifyCp(cp)));
        }

        public bool OnlyRoofFacesActive
        {
            get
            {
                // Returns true when there are no active grid polygons, because All is true on an
                // empty sequence.
                return ActiveGridPolygons.All(gp => RenviRenGridManagerUtils.GetClassifiaction(gp) == CPClassification.Roof);
            }
        }

        public WireframeVertex FindVertex(Vect2 pos2)
        {
            return FirstCPData.FindVertex(pos2);
        }

        public WireframeVertex FindVertex(IVertex2 vertex)
        {
            return FirstCPData.FindVertex(vertex);
        }

        public Vect2 Get2DPosition(Vect3 pos3)
        {
            return FirstCPData.Get2DPosition(pos3, true);
        }

        public Matrix4x4 Get2Dto3DTransform()
        {
            Matrix3x3 uInvMtx = FirstCPData.UnfoldingInverseMtx;
            Matrix4x4 uInvMtx4 = Matrix4x4.CreateTransform(uInvMtx.Row1, uInvMtx.Row2, uInvMtx.Row3);
            Matrix4x4 toProjectMtx = Matrix4x4.CreateTransform(Vect3.UnitX, Vect3.UnitY, Vect3.Zero);
            // Uses only the first covering plane's unfolding and plane matrices, so with several
            // planes the result describes that plane alone.
            return uInvMtx4 * toProjectMtx * FirstCPData.CpTransformMtx;
        }

        public Vect3 Get3DPosition(Vect2 pos2)
        {
            return FirstCPData.Get3DPosition(pos2);
        }

        public NetNode FindNetNode(WireframeVertex vertex)
        {
            // Asks each CPData in order, stops at the first non-null node and returns null if none
            // knows the vertex.
            return CpData.Select(cpData => cpData.FindNetNode(vertex)).FirstOrDefault(nn => nn != null);
        }

        public void UpdateResourcesFromWireframeModel()
        {
            // OfType keeps only straight segments, so arc segments returned by the mask are
            // dropped here.
            foreach (var seg in GetObjects(GMEntities.segmentObject | GMEntities.arcSegment).OfType<StraightSegment>())
            {
                // Both end vertices are looked up through the first CPData only.
                var start = FindVertex(seg.StartNetNode);
                var end = FindVertex(seg.EndVertex);
                var edge = TopologyUtils.EdgeTowards(start, end) as WireframeEdge;
                // A segment with no wireframe edge between its end vertices keeps its current
                // resource. Otherwise it receives a clone of the edge's valid resource.
                if (edge == null)
                {
                    continue;
                }
                seg.WireframeResourceCollection.SetValidResource(edge.ResourceCollection.ValidResource.Clone());
            }
        }

        /// <summary>
        /// Wraps one covering plane as an unfolding, and Duplicate maps that plane through the
        /// duplication context.
        /// </summary>
        private class SingleCpUnfolding : IUnfolding, IDuplicatable
        {
            private readonly CoveringPlane[] _arr;

            public SingleCpUnfolding(CoveringPlane coveringPlane)
            {
                _arr = new[] { coveringPlane };
            }

            public IEnumerable<CoveringPlane> CoveringPlanes { get { return _arr; } }

            public object Duplicate(DuplicationContext ctx)
            {
                return new SingleCpUnfolding(ctx.FindClone(_arr[0]));
            }

            public Matrix3x3 GetTransform(CoveringPlane coveringPlane)
            {
                // Returns the identity for any plane passed, including one that is not the wrapped
                // plane.
                return Matrix3x3.Identity;
            }
        }
    }
}
