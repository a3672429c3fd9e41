/*
 * Contract for a profile resource that reports mirroring and contour-edge flipping, compares with
 * another resource ignoring mirroring, and gives half-profile dimensions per segment side.
 */
using System;
using Welnevan.GridManager.GridObjects;
using Geom = Welnevan.Math.Geometry;

namespace Welnevan.GridManager.CalculatedObjects{
	public interface IProfileResource {
		bool FlippedContourEdge { get; set; }

		bool Mirrored { get; set; }

		bool EqualsExceptMirroring (IProfileResource other);
		
		HalfprofileDimensions GetHalfprofileDimensions(Segment segment, Geom.Side side);
	}
}
