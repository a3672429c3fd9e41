namespace Welnevan.Math.Geometry
{
	using System;

	using Welnevan.Math.LinearAlgebra;

	public enum IntersectionType
	{
		/// <summary>
		/// Undefined is -1, so None is 0, the default value.
		/// </summary>
		Undefined = -1,
		None,
		Point,
		Line,
		LineSegment,
		Ray,
		Circle,
		Arc,
		Plane,

		// Names the drawing tools use.
		No = None,
		NoIntersection = None,
		Intersecting = Point,
		Single = Point,
		SingleIntersection = Point,
		PointExists = Point,
		ExactlyOne = Point,
		LineLine = Line,

		// Names the grid manager uses.
		Vect2 = Point,
		Existing = Point,
		LineSegment2 = LineSegment,
		Segment = LineSegment,
		Duplicate = Arc,
		Intersection = Point,
		Intersects = Point,
		PointIntersection = Point,
		Unambiguous = Point,
		IntersectionWithZero = Point,
		VECT3 = Point,
		// The name the RenviRen division tools use for two segments overlapping on one line.
		ColinearOverlapping = LineSegment,
		Coincident = LineSegment,
	}

	[Flags]
	public enum IntersectionInfo
	{
		Nothing = 0,
		None = Nothing,
		EndPointOnInnerPoint = 1,
		InnerPointOnEndPoint = 2,
		EndPointOnEndPoint = 4,
		CommonLine = 8,
		CommonCircle = 16,
		Tangent = 32, // a tangential touch, only for circles and arcs
		
		/// <summary>
		/// Any is 63, the union of all six info bits (1 + 2 + 4 + 8 + 16 + 32).
		/// </summary>
		Any = EndPointOnInnerPoint | InnerPointOnEndPoint | EndPointOnEndPoint | CommonLine | CommonCircle | Tangent,

		/// <summary>
		/// A point lies on a line (not one of the six bits of Any).
		/// </summary>
		PointOnLine = 64,

		/// <summary>
		/// For a ray meeting a segment or a point: the hit is at an end of the segment
		/// (OnBounds), at the start of the ray (FromStart), at the start of the ray inside the
		/// segment (Internal), or ray and segment run along one line (Parallel).
		/// </summary>
		OnBounds = 128,
		FromStart = 256,
		Internal = 512,
		Parallel = 1024,

		/// <summary>
		/// Names the grid manager uses: two arcs of one circle that meet at an end (CommonCircle), and
		/// a tangential touch.
		/// </summary>
		Truncated = CommonCircle,
		IllDefined = CommonCircle,
		ComIsOnTheArc_One = CommonCircle,
		TangentAtFirst = Tangent
	}
}
