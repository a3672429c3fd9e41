/*
 * Declares the shared grid manager types: a root template query for fixed divisions, the infill
 * import modes and the GMEntities flag set. GMEntities has one bit per entity kind, composite
 * values that combine them, and many alias names that map onto those same values so that different
 * callers can use their own vocabulary.
 */
using System;

namespace Welnevan.GridManager{
	public interface IRootTemplateProxy {
		bool IsFixedDivision (double position);
	}
	
	/// <summary>
	/// The four modes are ordered from dropping every existing infill to keeping all of them.
	/// </summary>
	public enum InfillImportMode{
		DropAllExisting = 0,
		DropSimilar = 1,
		KeepSimilar = 2,
		KeepAllExisting = 3,
		// Infills brought in from a wireframe replace the similar ones already there.
		FromOutside = DropSimilar
	}
	
	/// <summary>
	/// A value can hold several entity kinds at once, so test membership with a bitwise AND or
	/// HasFlag.
	/// </summary>
	[Flags]
	public enum GMEntities:uint{
		/// <summary>
		/// HasFlag(None) is true for every value, so None and its aliases cannot be tested that
		/// way.
		/// </summary>
		None			  = 0b_0000_0000_0000_0000_0000_0000_0000_0000,
		NetNodes 		  = 0b_0000_0000_0000_0000_0000_0000_0000_0001,
		VerticalNetComponents= 0b_0000_0000_0000_0000_0000_0000_0000_0010,
		HorizontalNetComponents= 0b_0000_0000_0000_0000_0000_0000_0000_0100,
		/// <summary>
		/// Composites such as this one set several bits; a HasFlag test on them needs every bit to
		/// be present.
		/// </summary>
		NetComponents		=VerticalNetComponents | HorizontalNetComponents,
		/// <summary>
		/// This bit stands apart from the entity kinds and is not part of All.
		/// </summary>
		OnlyVisibleNc		  =0b_0000_0000_0000_0000_0000_0000_0000_1000,
		Contour			  =0b_0000_0000_0000_0000_0000_0000_0001_0000,
		InnerStraightSegments=0b_0000_0000_0000_0000_0000_0000_0010_0000,
		/// <summary>
		/// Contour and InnerStraightSegments together, which with ArcSegments make up Segments.
		/// </summary>
		StraightSegments      =Contour | InnerStraightSegments,
		Intersections		  =0b_0000_0000_0000_0000_0000_0000_0100_0000,
		ArcSegments		  =0b_0000_0000_0000_0000_0000_0000_1000_0000,
		Segments			  =StraightSegments | ArcSegments,
		VerticalXCPositions	  =0b_0000_0000_0000_0000_0000_0001_0000_0000,
		HorizontalXCPositions = 0b_0000_0000_0000_0000_0000_0010_0000_0000,
		ExternConnections	   =VerticalXCPositions | HorizontalXCPositions,

		ArcSubdivisionSegments = 0b_0000_0000_0000_0000_0000_0100_0000_0000,
		ArcSubdivisionNodes	  =0b_0000_0000_0000_0000_0000_1000_0000_0000,
		VerticalArcTangents	  =0b_0000_0000_0000_0000_0001_0000_0000_0000,
		HorizontalArcTangents =0b_0000_0000_0000_0000_0010_0000_0000_0000,
		PolygonShape          =0b_0000_0000_0000_0000_0100_0000_0000_0000,
		OverallDimensions	  =0b_0000_0000_0000_0000_1000_0000_0000_0000,
		DetailedDimensions	  =0b_0000_0000_0000_0001_0000_0000_0000_0000,
		Dimensions			  = OverallDimensions | DetailedDimensions,
		Infills				  = 0b_0000_0000_0000_0010_0000_0000_0000_0000,
		HorizontalBayHandles  = 0b_0000_0000_0000_0100_0000_0000_0000_0000,
		VerticalBayHandles	  = 0b_0000_0000_0000_1000_0000_0000_0000_0000,
		BayHandles = HorizontalBayHandles | VerticalBayHandles,
		SegmentChains		  = 0b_0000_0000_0001_0000_0000_0000_0000_0000,
		SegmentChainSections  = 0b_0000_0000_0010_0000_0000_0000_0000_0000,
		SCSideCuttings		  = 0b_0000_0000_0100_0000_0000_0000_0000_0000,
		XDimensions			  = 0b_0000_0000_1000_0000_0000_0000_0000_0000,
		UserEntity4 = 0b_0000_1000_0000_0000_0000_0000_0000_0000,
		UserEntity3 = 0b_0001_0000_0000_0000_0000_0000_0000_0000,
		UserEntity2 = 0b_0010_0000_0000_0000_0000_0000_0000_0000,
		UserEntity1 = 0b_0100_0000_0000_0000_0000_0000_0000_0000,
		/// <summary>
		/// All sets every bit except OnlyVisibleNc and the two arc tangent flags, and also sets the
		/// unnamed bits 24 to 26 and 31.
		/// </summary>
		All	 = 0b_1111_1111_1111_1111_1100_1111_1111_0111,

		// The names the grid manager tools use, mapped onto the entities above. Objects this grid
		// manager does not have (rulers, hint texts, text fields, sides, profile handles) are None.
		NetNode = NetNodes,
		/// <summary>
		/// From here on, names repeat existing values; ToString or Enum.GetName on such a value may
		/// return any of the names that share it.
		/// </summary>
		Point = NetNodes,
		GridPolygonVertex = NetNodes,
		GpContourCorner = NetNodes,
		XSsEndPoint = NetNodes,
		YSsEndPoint = NetNodes,
		NetComponent = NetComponents,
		NetComponentHandle = NetComponents,
		NetLineEdge = NetComponents,
		HNetComponentHandle = HorizontalNetComponents,
		HNetLineEdge = HorizontalNetComponents,
		HGridHandle = HorizontalNetComponents,
		HGridLine = HorizontalNetComponents,
		HmNetFeatures = HorizontalNetComponents,
		HorizontalNetSegment = HorizontalNetComponents,
		TRACE_HORIZONTAL = HorizontalNetComponents,
		XCoordinate = HorizontalNetComponents,
		VNetComponentHandle = VerticalNetComponents,
		VNetLineEdge = VerticalNetComponents,
		VGridHandle = VerticalNetComponents,
		VGridLine = VerticalNetComponents,
		VmNetFeatures = VerticalNetComponents,
		VerticalNetSegment = VerticalNetComponents,
		TRACE_VERTICAL = VerticalNetComponents,
		YCoordinate = VerticalNetComponents,
		HmPolygonHandles = HorizontalXCPositions,
		VmPolygonHandles = VerticalXCPositions,
		StraightSegment = InnerStraightSegments,
		BaySegment = InnerStraightSegments,
		HBaySegment = InnerStraightSegments,
		VBaySegment = InnerStraightSegments,
		Segment = Segments,
		GridPolygonEdge = Segments,
		ArcSegment = ArcSegments,
		Arc = ArcSegments,
		GPContourSegment = Contour,
		HGPContourSegment = Contour,
		VGPContourSegment = Contour,
		GpContour = Contour,
		HGenericCornerLine = Contour,
		VGenericCornerLine = Contour,
		CHIPEDGE_TOP = Contour,
		CHIPEDGE_BOT = Contour,
		CHIPEDGE_LEFT = Contour,
		CHIPEDGE_RIGHT = Contour,
		GpVariableCorner = Intersections,
		GridPolygon = PolygonShape,
		GRIDPOLYGON = PolygonShape,
		BayHandle = BayHandles,
		NCBoundXDimension = XDimensions,
		AllObjects = All,
		/// <summary>
		/// These names are 0, so masking any value with them always gives 0.
		/// </summary>
		Identity = None,
		Side = None,
		Ruler = None,
		HintText = None,
		TextField = None,
		GridPolygonProfileHandle = None,

		// The names the RenviRen grid managers use (054, 055).
		ANGLEPICKER = UserEntity1,
		AnglePicker = UserEntity1,
		HANDLESUBOBJECT = UserEntity2,
		/// <summary>
		/// Combines external connections, bay handles and both dimension kinds.
		/// </summary>
		RenviRenExtensions = ExternConnections | BayHandles | Dimensions,
		Everything = All,
		/// <summary>
		/// Everything inside the contour: nodes, inner straight segments, arcs and infills, but not
		/// Contour.
		/// </summary>
		Inside = NetNodes | InnerStraightSegments | ArcSegments | Infills,
		ContourSegment = Contour,
		segmentObject = InnerStraightSegments,
		arcSegment = ArcSegments,
		CenterLine = Segments,
		Profile = Segments,
		InfillPlane = Infills,
		/// <summary>
		/// Composite aliases can be built from earlier aliases, as here from Segments and NetNodes.
		/// </summary>
		objectWF = Segments | NetNodes,
		displayFacesAll = Infills,
		decorationObject = Dimensions | BayHandles,
		eventWallObject = ExternConnections,

		// The names 039's covering-plane grid managers and the grid manager dialog use.
		OBJECT_COVERINGGRIDPOLYGON = ExternConnections,
		OBJECT_GRIDPOLYGON = ExternConnections,
		/// <summary>
		/// Evaluates to Segments, NetNodes and Infills.
		/// </summary>
		OBJECTS_VIEW = objectWF | displayFacesAll,
		OBJECT_COVERING_3D_POLYGON_GROUP = decorationObject,
		OBJECT_SEGMENT = Segments,
		SEGMENTS = Segments,
		ModelObjects = Segments | Infills,
		ProfileLine = Segments,
		GMCornerPoint = NetNodes,
		GMOutlineSegment = Contour,
		gOutlines = Contour,
		geOutlines = Contour,
		gMainBodyOutline = PolygonShape,
		/// <summary>
		/// The complement of Contour within Segments.
		/// </summary>
		NonOutline = InnerStraightSegments | ArcSegments,
		/// <summary>
		/// Same bit as UserEntity1, by way of AnglePicker.
		/// </summary>
		reserved_1 = AnglePicker,
		NonHandle = None,
		InternalVorteil = None,
	}
}
