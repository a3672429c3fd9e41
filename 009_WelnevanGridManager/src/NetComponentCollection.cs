/*
 * Stores net components along one axis by position and creates new ones for the owner polygon
 * through that polygon's object factory. Neighbour lookups walk the stored values in order to find
 * the nearest components on each side of a position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Geometry;
using Welnevan.ProductModeling;

namespace Welnevan.GridManager
{
    public class NetComponentCollection : OneDimPositionObjectCollection<NetComponent>
    {
        protected GridPolygon _ownerPolygon;

        public NetComponentCollection()
        {
        }

        public NetComponentCollection(Orientation orientation, GridPolygon pOwnerPolygon)
            : base(orientation, pOwnerPolygon.ObjectFactory)
        {
            this._ownerPolygon = pOwnerPolygon;
        }

        protected override NetComponent CreateObject(double pPosition)
        {
            return ObjectFactory.CreateNetComponent(this._ownerPolygon, this.Orientation, pPosition);
        }

        public GridPolygon OwnerPolygon
        {
            get { return _ownerPolygon; }
        }

        /// <summary>
        /// Each qualifying component below from overwrites prev, and the scan stops at the first
        /// qualifying one above it. A component exactly at from is skipped on both sides, and a
        /// side with no match stays null.
        /// </summary>
        public void GetNearestNetComponents(double from, bool onlyNecessery, out NetComponent prev, out NetComponent next)
        {
            prev = null;
            next = null;

            foreach (NetComponent nc in _coordCollection.Values)
            {
                if (nc.Position < from)
                {
                    if (nc.NeedShowHandle || !onlyNecessery)
                        prev = nc;
                }
                if (nc.Position > from)
                {
                    if (nc.NeedShowHandle || !onlyNecessery)
                    {
                        next = nc;
                        break;
                    }
                }
            }
        }

        public void GetNeighbours(NetComponent nc, bool onlyNecessery, out NetComponent prev, out NetComponent next)
        {
            // Since matches at nc.Position are excluded, nc never comes back as its own neighbour.
            GetNearestNetComponents(nc.Position, onlyNecessery, out prev, out next);
        }

        public override void CopyTo(object oneDimPosCollection, DuplicationContext ctx)
        {
            base.CopyTo(oneDimPosCollection, ctx);
            ((NetComponentCollection)oneDimPosCollection)._ownerPolygon = ctx.Duplicate<GridPolygon>(_ownerPolygon);
        }
    }
}
