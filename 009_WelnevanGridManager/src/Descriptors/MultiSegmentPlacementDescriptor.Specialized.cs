/*
 * Supplies real profile thickness to the placement so that lines leave room for profiles. At a
 * position that has a grid handle, the offset comes from the thickest half-profile dimensions of
 * the chains attached to it. It uses either the profile width or the glass offset, chosen by
 * GMUtils.InfillsDominate. Without a handle, it falls back to the resource watcher's thickness
 * hint for the grid polygon nearest the start point.
 */
using System;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.GridObjects;

namespace Welnevan.GridManager.Descriptors
{
    public class MultiSegmentPlacementDescriptorX : MultiSegmentPlacementDescriptor
    {
        private double _snapEps;
        private XDimensionTargets _dimensionTargets;

		public MultiSegmentPlacementDescriptorX(GridPolygonGroup gpGroup, PlacementType placementType,
			XDimensionTargets dimensionTargets, Vect2 fromPos, double value, Orientation? orientation, double snapEps)
			: base(gpGroup, 0, placementType, fromPos, value, orientation)
		{
	        _dimensionTargets = dimensionTargets;
		    _snapEps = snapEps;
		}

        protected override double GetDefaultProfileOffset(Side side)
        {
            var pg = GpGroup.GetNearestGridPolygon(FromPos, gridPolygonIndex: -1, snapEps: _snapEps);
            // Negative hints are clamped to zero so that a default offset never pulls lines closer
            // together.
            return System.Math.Max(GpGroup.ResourceWatcher.GetProfileThicknessHint(Orientation, _dimensionTargets, pg).AtSide(side), 0.0);
        }

        protected override double GetProfileOffsetAt(Side side, double position)
        {
            var nch = GpGroup.GetHandle(Orientation, position);
            if (nch != null)
            {
                var dimensions = FindThickest(side, nch);
                if (!GMUtils.InfillsDominate(_dimensionTargets))
                {
                    return dimensions.ProfileWidth;
                }
                return dimensions.GlassOffset;
            }
            return GetDefaultProfileOffset(side);
        }

        private HalfprofileDimensions FindThickest(Side side, NetComponentHandle nch)
        {
            // Components whose node chain cannot be found are skipped, and only sections on the
            // requested side are considered.
            var allDims = nch.AttachedActiveNetComponents
                .Select(nc => GpGroup.ExtendedModel.TryGetChainOfNodes(nc.FirstNetNode, nc.LastNetNode))
                .Where(chain => chain != null)
                .SelectMany(chain => chain.GetChainSections(side))
                .Select(c => c.Dimensions);
            // With no dimensions at all, both the width and the glass offset are zero, so that end
            // adds no offset.
            if (!allDims.Any())
            {
                return new HalfprofileDimensions(0, 0);
            }
            return HalfprofileDimensions.Max(allDims);
        }
    }
}
