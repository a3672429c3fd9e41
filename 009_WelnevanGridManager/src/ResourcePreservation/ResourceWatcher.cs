using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.ResourcePreservation
{
    /// <summary>
    /// Keeps the resources of a grid polygon group's objects across edits: the group takes a
    /// snapshot when an operation begins and restores the resources onto the changed grid when it
    /// ends. It also gives the profile thickness expected for new lines.
    /// </summary>
    public abstract class ResourceWatcher
    {
        /// <summary>
        /// Set by the group this watcher is assigned to.
        /// </summary>
        public GridPolygonGroup GpGroup { get; internal set; }

        /// <summary>
        /// Records the current resources of the group.
        /// </summary>
        public abstract void MakeSnapshot();

        /// <summary>
        /// Maps the last snapshot onto the group as it is now and gives the matched objects their
        /// former resources.
        /// </summary>
        public abstract void RestoreResources();

        /// <summary>
        /// Gives every object of the group that has no valid resource its default one.
        /// </summary>
        public abstract void ValidateResources();

        /// <summary>
        /// The profile thickness on both sides of a new line of the given orientation in the target
        /// polygon, for the given dimension targets.
        /// </summary>
        protected internal abstract ProfileThickness GetProfileThicknessHint(Orientation orientation, XDimensionTargets dimensionTargets, GridPolygon targetPolygon);
    }
}
