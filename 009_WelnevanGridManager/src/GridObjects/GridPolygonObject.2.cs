/*
 * Base for grid objects that belong to one GridPolygon: the owner group comes from that polygon,
 * and each object gets its own wireframe resource collection bound to the polygon's view context.
 * IsActiveGridPolygonObject checks whether the owning polygon is among the group's active
 * polygons. CopyTo points the copy at the polygon duplicated in the context and gives it a clone
 * of the resource collection.
 */
namespace Welnevan.GridManager.GridObjects
{
    using Welnevan.AppFwExt.ProjectFramework;
    using Welnevan.ProductModeling;
    using Welnevan.Wireframe;
    using System.Linq;

    public abstract class GridPolygonObject : GridObject, IWireframeResourceOwner
    {
        protected GridPolygon mOwnerPolygon;

        public WireframeResourceCollection WireframeResourceCollection { get; set; }

        protected GridPolygonObject() { }

        protected GridPolygonObject(GridPolygon pOwnerPolygon)
            : base(pOwnerPolygon.OwnerGroup)
        {
            this.mOwnerPolygon = pOwnerPolygon;
            WireframeResourceCollection = new WireframeResourceCollection(pOwnerPolygon.ViewContext);
        }

        public GridPolygon OwnerPolygon { get { return this.mOwnerPolygon; } }

        public bool IsActiveGridPolygonObject { get { return OwnerGroup.ActiveGridPolygons.Contains(OwnerPolygon); } }

        public override void CopyTo(ProjectElement other, DuplicationContext ctx)
        {
            base.CopyTo(other, ctx);
            GridPolygonObject o = (GridPolygonObject)other;

            o.mOwnerPolygon = this.mOwnerPolygon.DuplicateMe(ctx);
            o.WireframeResourceCollection = WireframeResourceCollection.Clone();
        }
    }
}
