using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ResourcePreservation;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.ProductModeling;
using Welnevan.Wireframe;
using Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection;
using System;
using System.Collections.Generic;
using System.Linq;
using RenviRen.Structure.GridManager;

namespace Presentation.Winforms.Framework.Tools.GridManager
{
    /// <summary>
    /// A grid polygon group that operates on covering planes.
    /// </summary>
    public class CPEditingGridPolygonGroup : RenviRenGridPolygonGroup
    {
        private bool _keepExistingEdges;

        public ViewManager ViewManager { get; private set; }

        public WireframeGroup WireframeGroup { get; private set; }

        /// <summary>
        /// The covering planes associated with this grid polygon group.
        /// </summary>
        public IEnumerable<CoveringPlane> CoveringPlanes => _cpData.Select(cpd => cpd.CoveringPlane);

        private List<CPData> _cpData = new List<CPData>();

        public GridPolygon SingleGridPolygon => _cpData[0].GridPolygon;

        /// <summary>
        /// A snapshot of the grid polygon group state when this instance was created.
        /// </summary>
        public GridPolygonGroupSnapshot Snapshot { get; private set; }

        /// <summary>
        /// Gets the wireframe model of this covering plane. There is only one model
        /// for all covering planes in this grid polygon group
        /// </summary>
        public WireframeModel WireframeModel => WireframeGroup.Wireframe;

        /// <summary>
        /// Do not synchronize the legacy stuff before and after a command 
        /// instead use AddRegionsToWireframe and AddSegmentsToWireframeAndRemoveExistingFaces 
        /// to commit changes
        /// </summary>
        public bool DoNotSynchronizeLegacyStuff { get; set; }

        private CPEditingGridPolygonGroup(RenviRenGridObjectFactory factory, IUnfolding unfolding) : base(factory)
        {
            // The wireframe group is taken from the first face of the first covering plane, so the
            // unfolding must hold at least one plane with at least one face; all planes are
            // expected to share this group.
            WireframeGroup = unfolding.CoveringPlanes.First().Faces.First().Group;

            if (WireframeGroup is null)
            {
                throw new Exception("Faces.Group == null for a WireframeFace!");
            }
        }

        private CPEditingGridPolygonGroup(RenviRenGridObjectFactory factory) : base(factory)
        {
        }

        protected override ProjectElement CreateClone(DuplicationContext ctx)   
        {
            // Only the factory is passed on; the remaining state, including the wireframe group,
            // is filled in by CopyTo.
            return new CPEditingGridPolygonGroup((RenviRenGridObjectFactory)(object)GridObjectConfigurator);
        }

        public override void CopyTo(ProjectElement other, DuplicationContext ctx)
        {
            base.CopyTo(other, ctx);

            CPEditingGridPolygonGroup specific = (CPEditingGridPolygonGroup)other;
            // The wireframe group must already be cloned in the context, otherwise the copy would
            // point at the source model.
            specific.WireframeGroup = ctx.FindClone(WireframeGroup);
            specific._keepExistingEdges = this._keepExistingEdges;
            specific._cpData = ctx.Duplicate(_cpData);
            specific.DoNotSynchronizeLegacyStuff = DoNotSynchronizeLegacyStuff;
        }
        
        protected override void SynchronizeObjects(GMEntities pObjectsToSynchronize)
        {
            // Masking out the grid polygon flags leaves those objects unsynchronized; changes then
            // reach the wireframe only through AddRegionsToWireframe or
            // AddSegmentsToWireframeAndRemoveExistingFaces.
            if(DoNotSynchronizeLegacyStuff)
                pObjectsToSynchronize &= ~(GMEntities.OBJECT_COVERINGGRIDPOLYGON | GMEntities.OBJECT_GRIDPOLYGON);
            
            base.SynchronizeObjects(pObjectsToSynchronize);
        }


        /// <summary>
        /// Create a grid polygon group that is based on covering planes and uses the extended or profiled grid manager configuration (if not <c>null</c>)
        /// </summary>
        /// <param name="unfolding">The unfolding that pairs 2D <see cref="WireframeFace"/>s with 3D <see cref="CoveringPlane"/>s</param>
        /// <param name="keepExistingEdges">Indicates whether existing wireframe edges should be kept and transformed</param>
        /// <param name="viewConfiguratorFactory">The factory for various kinds of gridpolygon views</param>
        /// <param name="createInitialSnapshot">Indicates whether a <see cref="GridPolygonGroupSnapshot"/> should be created after everything is set up (i.e. the user inputted sketches are not included)</param>
        /// <param name="vertexResourceLookup">Delegates the creation of vertex resources if the grid manager does not hold a set of resources. The default is to find the wireframe vertex resource.</param>
        /// <param name="profiledConfig">Indicates whether to use the profiled or the extended grid manager configuration (requires a non-null value)</param>
        /// <param name="skeleton"><see cref="WireframeSkeleton"/> instance holding information on the 2D outline of the planes/polygons</param>
        /// <returns>A newly created <see cref="CPEditingGridPolygonGroup"/></returns>
        public static CPEditingGridPolygonGroup Create(
            IUnfolding unfolding,
            bool keepExistingEdges = true,
            RenviRenViewFactory viewConfiguratorFactory = null,
            bool createInitialSnapshot = true,
            Func<WireframeVertex, WireframeResourceCollection> vertexResourceLookup = null,
            ExtendedGridManagerConfiguration profiledConfig = null,
            WireframeSkeleton skeleton = null)
        {


            // The third factory argument selects the profiled configuration whenever a profiled
            // config is given.
            var newGpGroup = new CPEditingGridPolygonGroup(new RenviRenGridObjectFactory(viewConfiguratorFactory, false, profiledConfig is object), unfolding);

            newGpGroup.AutoCalculateInfills = profiledConfig is object;
            if (profiledConfig is object)
            {
                newGpGroup.ViewManager = profiledConfig.CreateViewManager(newGpGroup);
                newGpGroup.ResourceWatcher = profiledConfig.ResourceWatcher;
                newGpGroup.Dimensions2Calculate = Welnevan.GridManager.CalculatedObjects.Dimensions.XDimensionTargets.equal_distributed_segments | Welnevan.GridManager.CalculatedObjects.Dimensions.XDimensionTargets.profile_below_beams_limitations | Welnevan.GridManager.CalculatedObjects.Dimensions.XDimensionTargets.equal_distributed_segments_within_infills;
            }

            newGpGroup._keepExistingEdges = keepExistingEdges;

            // Without a lookup, each vertex resource comes straight from the wireframe vertex.
            vertexResourceLookup ??= v => v.ResourceCollection;

            foreach (var cp in unfolding.CoveringPlanes)
            {
                var cpData = new CPData(cp, newGpGroup, unfolding, keepExistingEdges, vertexResourceLookup);

                newGpGroup._cpData.Add(cpData);
            }
            // Turned on once every contour is whole: a grid polygon registers its contour segments
            // one by one, and the extended model cannot be built over a half-made contour.
            newGpGroup.AutoCalculateExtendedModel = profiledConfig is object;

            // An empty operation pair runs the base synchronization once, so the grid polygons
            // exist before infills are imported into them.
            newGpGroup.BeginOperation();
            newGpGroup.EndOperation();

            foreach (var cpData in newGpGroup._cpData)
            {
                cpData.ImportInfillsIntoGridPolygon();
            }

            // edges need to be synchronized with the new gridpolygon, so do not create the snapshot before doing the sync
            // If not done before: Transform of gridpolgons after being moved in the tree will create incorrect results.
            if (keepExistingEdges & createInitialSnapshot)
            {
                newGpGroup.CreateOwnSnapshot();
            }

            // A call to UpdateDrawingElements would synchronize grid objects (which is not intended in this method),
            // so we only update drawing elements here.
            newGpGroup.UpdateDrawingElements(GMEntities.OBJECTS_VIEW | GMEntities.OBJECT_COVERING_3D_POLYGON_GROUP);

            if (profiledConfig is object)
            {
                // Resources are validated before the extended model is recalculated, so the
                // calculation sees valid resources.
                newGpGroup.ResourceWatcher.ValidateResources();
                newGpGroup.RecalculateExtendedModel();

                newGpGroup.InvalidateViews();
            }

            // External connections are added last, after the snapshot, so they are not part of the
            // initial state that the snapshot restores.
            if (skeleton != null)
            {
                var newConnectionDatas = skeleton.GetExternalConnections(newGpGroup);
                newGpGroup.AddExternalConnections(newConnectionDatas);
            }

            return newGpGroup;
        }

        public void CreateOwnSnapshot()
        {
            Snapshot = new GridPolygonGroupSnapshot(this);
        }

        void AddExternalConnections(ExternalConnectionData[] xcData)
        {
            foreach (var connection in xcData)
            {
                FindCpData(connection.CoveringPlane).AddExternalConnections(connection);
            }
        }


        /// <summary>
        /// Create a grid polygon group that is based on a covering plane and uses the extended or profiled grid manager configuration (if not <c>null</c>)
        /// </summary>
        /// <param name="coveringPlane">the plane</param>
        /// <param name="keepExistingEdges">Indicates whether existing wireframe edges should be kept and transformed</param>
        /// <param name="viewConfiguratorFactory">The factory for various kinds of gridpolygon views</param>
        /// <param name="createInitialSnapshot">Indicates whether a <see cref="GridPolygonGroupSnapshot"/> should be created after everything is set up (i.e. the user inputted sketches are not included)</param>
        /// <param name="vertexResourceLookup">Delegates the creation of vertex resources if the grid manager does not hold a set of resources. The default is to find the wireframe vertex resource.</param>
        /// <returns>A newly created <see cref="CPEditingGridPolygonGroup"/></returns>
        public static CPEditingGridPolygonGroup Create(
            CoveringPlane coveringPlane,
            bool keepExistingEdges = true,
            RenviRenViewFactory viewConfiguratorFactory = null,
            bool createInitialSnapshot = true,
            Func<WireframeVertex, WireframeResourceCollection> vertexResourceLookup = null)
        {
            return Create(new SingleCpUnfolding(coveringPlane), keepExistingEdges, viewConfiguratorFactory, createInitialSnapshot, vertexResourceLookup);
        }


        /// <summary>
        /// Wraps one covering plane as an unfolding with an identity transform, so the single-plane
        /// overload shares the multi-plane setup.
        /// </summary>
        private class SingleCpUnfolding : IUnfolding, IDuplicatable
        {
            private readonly CoveringPlane[] _arr;

            public SingleCpUnfolding(CoveringPlane coveringPlane)
            {
                _arr = new[]{ coveringPlane };
            }

            public IEnumerable<CoveringPlane> CoveringPlanes => _arr;

            public object Duplicate(DuplicationContext ctx) => new SingleCpUnfolding(ctx.FindClone(_arr[0]));

            public Matrix3x3 GetTransform(CoveringPlane coveringPlane) => Matrix3x3.Identity;
        }
        

        public void AddSegmentsToWireframeAndRemoveExistingFaces()
        {
            // Infills are recalculated before writing back, so the wireframe receives the current
            // regions.
            InvalidateInfills();
            CalculateInfills();

            // Restoring the snapshot resources returns the kept edges to their original resources
            // before segments are written.
            if (_keepExistingEdges && Snapshot != null)
                Snapshot.RestoreResourcesInto(this, false);

            foreach (var data in _cpData)
            {
                data.AddSegmentsToWireframeAndRemoveExistingFaces();
            }
        }

        public void AddRegionsToWireframe()
        {
            foreach (var data in _cpData)
            {
                data.AddRegionsToWireframe();
            }
        }

        internal CPData FirstCPData => _cpData[0];

        internal IEnumerable<CPData> CpData => _cpData;

        /// <summary>
        /// Throws if the plane does not belong to this group.
        /// </summary>
        internal CPData FindCpData(CoveringPlane cp) => _cpData.First(d => d.CoveringPlane == cp);

        internal CPData FindCpData(CoveringPlane cp, Func<CoveringPlane, object> identifyCp)
        {
            // Matches planes by an identity key instead of by reference; returns null when none
            // matches.
            return _cpData.FirstOrDefault(d => identifyCp(d.CoveringPlane).Equals(identifyCp(cp)));
        }
        
        public bool OnlyRoofFacesActive => ActiveGridPolygons.All(gp => gp.GetClassifiaction() == CPClassification.Roof);

        /// <summary>
        /// The single-position helpers below work only on the first covering plane.
        /// </summary>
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
            Matrix3x3 transform = FirstCPData.UnfoldingInverseMtx;
            var unfoldingMatrix = Matrix4x4.CreateTransform(transform.Row1, transform.Row2, transform.Row3);
            // The zero third row drops the z component of the unfolded position before the
            // covering plane transform places it in 3D.
            var swapMatrix = Matrix4x4.CreateTransform(new Vect3(1d, 0d, 0d), new Vect3(0d, 1d, 0d), new Vect3(0d, 0d, 0d));
            var cpMatrix = FirstCPData.CpTransformMtx;
            return unfoldingMatrix * swapMatrix * cpMatrix;
        }

        public Vect3 Get3DPosition(Vect2 pos2)
        {
            return FirstCPData.Get3DPosition(pos2);
        }

        public NetNode FindNetNode(WireframeVertex vertex)
        {
            return CpData.Select(cpData => cpData.FindNetNode(vertex)).FirstOrDefault(nn => nn != null);
        }

        public void UpdateResourcesFromWireframeModel()
        {
            var straightSegments = GetObjects(GMEntities.OBJECT_SEGMENT).OfType<StraightSegment>();
            foreach (var item in straightSegments)
            {
                var startVertex = FindVertex(item.StartNetNode);
                var endVertex = FindVertex(item.EndVertex);

                // Segments whose end vertices are not joined by a wireframe edge keep their
                // current resource.
                var edge = TopologyUtils.EdgeTowards(startVertex, endVertex) as WireframeEdge;
                if (edge != null)
                    item.WireframeResourceCollection.SetValidResource(edge.ResourceCollection.ValidResource.Clone(), null);
            }
        }
    }
}
