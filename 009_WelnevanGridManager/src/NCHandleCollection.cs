/*
 * Specialises the position-keyed collection for NetComponentHandle objects that belong to one
 * GridPolygonGroup. New handles for an empty position come from the group's GridObjectConfigurator
 * with this collection's orientation. Duplication also carries the owning group over to the copy.
 */
namespace Welnevan.GridManager
{
    using System.Collections.Generic;
    using Welnevan.ProductModeling;
    using Welnevan.GridManager.Configuration;
    using Welnevan.GridManager.GridObjects;
    using Welnevan.Math;
    using Welnevan.Math.Geometry;

    public class NCHandleCollection : OneDimPositionObjectCollection<NetComponentHandle>
    {
        private GridPolygonGroup _gpGroup;

        /// <summary>
        /// Activator.CreateInstance in the base class's CreateClone needs this public parameterless
        /// constructor; it leaves the group and the keyed dictionary unset until CopyTo runs.
        /// </summary>
        public NCHandleCollection()
        {

        }
        public NCHandleCollection(Orientation orientation, GridPolygonGroup gpGroup)
            : base(orientation, gpGroup.GridObjectConfigurator)
        {
            _gpGroup = gpGroup;
        }

        protected override NetComponentHandle CreateObject(double pPosition)
        {
            // The handle is created for the stored group at the requested position, and
            // FindOrAddNew then files it under that position.
            NetComponentHandle handle = ObjectFactory.CreateNetComponentHandle(_gpGroup, Orientation, pPosition, false);
            return handle;
        }

        public override void CopyTo(object oneDimPosCollection, DuplicationContext ctx)
        {
            base.CopyTo(oneDimPosCollection, ctx);

            NCHandleCollection o = (NCHandleCollection)oneDimPosCollection;
            // After the base copy, the group, factory and both collections are fetched from the
            // context again, so the copy refers to what the context returns for the group rather
            // than to the original.
            o._gpGroup = ctx.Duplicate(this._gpGroup);
            o._coordCollection = ctx.Duplicate(this._coordCollection);
            o.Orientation = this.Orientation;
            o.ObjectFactory = ctx.Duplicate(this.ObjectFactory);
            o._objectCollection = ctx.Duplicate(this._objectCollection);
        }
    }
}
