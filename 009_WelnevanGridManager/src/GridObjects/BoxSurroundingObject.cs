using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.GridManager.Configuration;
using Welnevan.Math.Geometry;
using Welnevan.ProductModeling;

namespace Welnevan.GridManager.GridObjects
{
    /// <summary>
    /// A grid object drawn outside the group's bounding box along one orientation, such as a net
    /// component handle or a dimension. Its side of the box follows the handle placement that the
    /// view configurator gives for that orientation.
    /// </summary>
    public abstract class BoxSurroundingObject : GridObject
    {
        private Orientation _orientation;

        protected BoxSurroundingObject()
        {
        }

        protected BoxSurroundingObject(GridPolygonGroup pOwnerGroup, Orientation pOrientation)
            : base(pOwnerGroup)
        {
            _orientation = pOrientation;
        }

        public Orientation Orientation
        {
            get { return _orientation; }
        }

        /// <summary>
        /// The box the object is placed around: the bounding box of the whole group.
        /// </summary>
        public AABB2 LeadingBoundingBox
        {
            get { return OwnerGroup.BoundingBox; }
        }

        /// <summary>
        /// Without a view configurator the handle parameters' own defaults apply: vertical handles
        /// below, horizontal ones to the right.
        /// </summary>
        public BoxPlacementType PlacementType
        {
            get
            {
                var parameters = ViewConfigurator != null ? ViewConfigurator.GraphicNCHandleParameters : null;
                BoxPlacementType nchPlacement;
                if (_orientation == Orientation.Vertical)
                    nchPlacement = parameters != null ? parameters.VerticalNCHPlacement : BoxPlacementType.LeftOrBottom;
                else
                    nchPlacement = parameters != null ? parameters.HorizontalNCHPlacement : BoxPlacementType.RightOrTop;
                return DeterminePlacementType(nchPlacement);
            }
        }

        /// <summary>
        /// Maps the handle placement of this orientation to the object's own side.
        /// </summary>
        protected abstract BoxPlacementType DeterminePlacementType(BoxPlacementType pNCHPlacementType);

        public override void CopyTo(ProjectElement other, DuplicationContext ctx)
        {
            base.CopyTo(other, ctx);
            ((BoxSurroundingObject)other)._orientation = _orientation;
        }
    }
}
