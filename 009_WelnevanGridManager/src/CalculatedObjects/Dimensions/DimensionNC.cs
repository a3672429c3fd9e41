/*
 * Describes a dimension bound to a grid polygon group: what it measures, its orientation, its two
 * terminations and its length. A flags enum selects the kinds of target a dimension may measure.
 */
using System;
using System.Drawing;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ViewManagement.Views;
using Welnevan.Math.Geometry;
using Rectangle = Welnevan.Math.Geometry.Rectangle;

namespace Welnevan.GridManager.CalculatedObjects.Dimensions {
	public interface INCBoundDimension : IProjectElement, ICoreProjectElement {

		GridPolygonGroup OwnerGroup { get; }
		/// <summary>
		/// Several flags can be combined here, e.g. CenterLines | Profiles gives 3.
		/// </summary>
		XDimensionTargets Targets { get; }
		Orientation       Orientation { get; }
		int               PositionId  { get; }

		DimensionTermination Start { get; }
		DimensionTermination End   { get; }

		double Length { get; }
	}

	[Flags]
	public enum XDimensionTargets {
		None        = 0,
		CenterLines = 1,
		Profiles    = 2,
		Infills     = 4,
		Overall     = 8,
		Custom      = 16,
		/// <summary>
		/// FIXED has its own bit, 32, so it can be combined with any other target.
		/// </summary>
		FIXED       = 32,

		// The names other parts use for the same targets.
		GridPolygon     = CenterLines,
		/// <summary>
		/// Each alias shares the bit of the target it names. Testing for InnerDimensions is
		/// therefore the same as testing for CenterLines.
		/// </summary>
		InnerDimensions = CenterLines,
		Divisions       = CenterLines,
		Boundaries      = Overall,
		equal_distributed_segments               = CenterLines,
		profile_below_beams_limitations          = Profiles,
		equal_distributed_segments_within_infills = Infills,
	}

}
