/*
 * Records moves of net component handles from one position to another along one orientation, then
 * applies them to a GridPolygonGroup. ExecuteOn moves each handle, refreshes every polygon's net
 * component collections and runs the group's default update.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager
{
    public class NetComponentArrangementUtil
    {
        public Orientation NchOrientation { get; }

        /// <summary>
        /// Maps source position to destination position using exact double equality on the keys, so
        /// MoveNch(10, 12) followed by MoveNch(10, 15) leaves one move, from 10 to 15.
        /// </summary>
        private Dictionary<double, double> _ncMap = new Dictionary<double, double>();

        public NetComponentArrangementUtil(Orientation nchOrientation)
        {
            NchOrientation = nchOrientation;
        }
        public void MoveNch(double sourcePositon, double destPosition)
        {
            _ncMap[sourcePositon] = destPosition;            
        }

        public void ExecuteOn(GridPolygonGroup gpg)
        {
            NCHandleCollection ncHandleCollection = gpg.GetHandleCollectionByOrientation(NchOrientation);

            foreach (var k in _ncMap)
            {
                var sourcePosition = k.Key;
                var destPosition = k.Value;
                // Uses the collection's tolerant indexer, which returns null when no handle lies
                // at the source position.
                var nch = ncHandleCollection[sourcePosition];
                if (nch == null)
                    throw new Exception($"NetComponentArrangementMap: NetComponentHandle not found on position {sourcePosition}!");
                nch.Position = destPosition;
            }

            // The polygons' collections are refreshed only after all moves are done, and the
            // group-wide update runs last.
            foreach (GridPolygon gridPolygon in gpg)
            {
                gridPolygon.UpdateNetComponentCollections();
            }

            gpg.ExecuteDefaultUpdate();
        }
    }
}
