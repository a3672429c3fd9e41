using System.Linq;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Geometry;
using Welnevan.Wireframe;

namespace Welnevan.GridManager.ResourcePreservation
{
    /// <summary>
    /// Keeps the resources of a grid polygon group's objects across edits: the group takes a
    /// snapshot when an operation begins and restores the resources onto the changed grid when it
    /// ends. Objects the snapshot does not map, such as new segments, get their default resource.
    /// It also gives the profile thickness expected for new lines.
    /// </summary>
    public abstract class ResourceWatcher
    {
        private GridPolygonGroupSnapshot _snapshot;

        protected ResourceWatcher(ResourcePrototypeCollection resourcePrototypes)
        {
            ResourcePrototypes = resourcePrototypes;
        }

        /// <summary>
        /// The resources the objects may have.
        /// </summary>
        public ResourcePrototypeCollection ResourcePrototypes { get; }

        /// <summary>
        /// Set by the group this watcher is assigned to.
        /// </summary>
        public GridPolygonGroup GpGroup { get; internal set; }

        /// <summary>
        /// Records the current resources of the group.
        /// </summary>
        public void MakeSnapshot()
        {
            _snapshot = GpGroup == null ? null : new GridPolygonGroupSnapshot(GpGroup);
        }

        /// <summary>
        /// Maps the last snapshot onto the group as it is now, gives the matched objects their
        /// former resources and the others their default one.
        /// </summary>
        public void RestoreResources()
        {
            if (GpGroup == null)
                return;
            _snapshot?.RestoreResourcesInto(GpGroup);
            ValidateResources();
        }

        /// <summary>
        /// Gives every net node, segment and infill of the group that has no valid resource its
        /// default one.
        /// </summary>
        public void ValidateResources()
        {
            foreach (GridPolygonObject obj in GpGroup.GetObjects(GMEntities.NetNodes | GMEntities.Segments | GMEntities.Infills).OfType<GridPolygonObject>().ToList())
            {
                if (obj.WireframeResourceCollection.ValidResource != null)
                    continue;
                WireframeResource resource = obj is Segment segment ? GetDefaultEdgeResource(segment)
                    : obj is GridPolygonInfill infill ? GetDefaultInfillResource(infill)
                    : GetDefaultVertexResource((NetNode)obj);
                obj.WireframeResourceCollection.SetValidResource(resource, obj);
            }
        }

        protected internal abstract WireframeResource GetDefaultEdgeResource(Segment segment);

        protected internal abstract WireframeResource GetDefaultInfillResource(GridPolygonInfill infill);

        protected internal abstract WireframeResource GetDefaultVertexResource(NetNode node);

        /// <summary>
        /// The profile thickness on both sides of a new line of the given orientation in the target
        /// polygon, for the given dimension targets.
        /// </summary>
        protected internal abstract ProfileThickness GetProfileThicknessHint(Orientation orientation, XDimensionTargets dimensionTargets, GridPolygon targetPolygon);
    }

    /// <summary>
    /// A resource watcher whose prototypes are of known vertex, edge and infill resource types.
    /// </summary>
    public abstract class ResourceWatcher<TVertexResource, TEdgeResource, TInfillResource> : ResourceWatcher
        where TVertexResource : WireframeResource
        where TEdgeResource : WireframeResource
        where TInfillResource : WireframeResource
    {
        protected ResourceWatcher(ResourcePrototypeCollection<TVertexResource, TEdgeResource, TInfillResource> resourcePrototypes)
            : base(resourcePrototypes)
        {
            ResourcePrototypes = resourcePrototypes;
        }

        public new ResourcePrototypeCollection<TVertexResource, TEdgeResource, TInfillResource> ResourcePrototypes { get; }
    }
}
