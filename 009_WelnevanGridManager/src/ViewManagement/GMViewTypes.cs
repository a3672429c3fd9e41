using System;

namespace Welnevan.GridManager.ViewManagement {
	[Flags]
	public enum GMViewTypes : ulong {

		None = 0,

		PolygonShape = 0x01,
		SegmentCenterLines = 0x02,
		SegmentProfiles = 0x04,

		Infills = 0x08,
		/// <summary>
		/// Combined mask of bits 0x01 to 0x08: 1 + 2 + 4 + 8 = 15.
		/// </summary>
		AllBasicViews = 0x0F,

		NetComponents = 0x10,
		Dims2CenterLines = 0x20,
		Dims2Profiles = 0x40,
		Dims2Infills = 0x80,
		OverallDims = 0x100,
		CustomDims = 0x200,
		/// <summary>
		/// Combined mask of the five dimension bits: 0x20 + 0x40 + 0x80 + 0x100 + 0x200 = 0x3E0.
		/// </summary>
		AllDims = 0x3E0,

		NetNodes = 0x00400,
		ExternConnections = 0x800,
		/// <summary>
		/// Covers every bit up to 0x800; a new layer above that must also be added here.
		/// </summary>
		All = 0xFFF,

		// The names the grid manager tools use.
		Drawing = SegmentCenterLines,
		Profile = SegmentProfiles,
		Quadrangle = SegmentCenterLines | SegmentProfiles,
		ResourceViews = AllBasicViews | NetNodes,
		Editing = All,

		// The names the RenviRen division tools use (055).
		CenterLines = SegmentCenterLines,
		Infill = Infills,
		DebugNetNode = NetNodes,
		Polygon_West_East_Northwards = PolygonShape,

		// The names 039's division managers use.
		GMNetComponentCenterLinesView = SegmentCenterLines,
		GMNetComponentProfilesView = SegmentProfiles,
		GMInfillsView = Infills,
		GMDebugNetNodesView = NetNodes,
		ModelObjects = SegmentCenterLines,
		Profiles = SegmentProfiles,
		Everything = All,
		AllResourceViews = ResourceViews
	}

	/// <summary>
	/// The view sets the grid manager tools name under this class.
	/// </summary>
	public static class GMGeomViewTypes {
		public const GMViewTypes All = GMViewTypes.All;

		/// <summary>
		/// The views shown while a net component is dragged: the basic views and the net
		/// components.
		/// </summary>
		public const GMViewTypes FGeomViews = GMViewTypes.AllBasicViews | GMViewTypes.NetComponents;
	}
}
