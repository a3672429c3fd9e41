using System;

namespace Welnevan.Wireframe.Queries
{
    /// <summary>
    /// Filter used together with the ElementKind filter for certain queries
    /// </summary>
    [Flags]
    public enum GiveMeAnInformativeNamePlease
    {
        None = 0,

        // Specifies: coords lies on inside of an edge.
        PointOnEdgeInside = 1,

        // Specifies: coords lies on the start vertex of an edge.
        PointOnEdgeStart = 2,

        // Specifies: coords lies on the end vertex of an edge.
        PointOnEdgeEnd = 4,

        // Specifies: coords lies on the start or the end vertex of an edge.
        PointOnEdgeEnds = PointOnEdgeStart | PointOnEdgeEnd,

        // Specifies: coords lies on an edge.
        PointOnEdge = PointOnEdgeInside | PointOnEdgeStart | PointOnEdgeEnd,

        // Specifies: coords lies inside face.
        PointOnFaceInside = 8,

        // Specifies: coords lies on inside of a face edge.
        PointOnFaceEdgeInside = PointOnEdgeInside,

        // Specifies: coords lies on corner of a face.
        PointOnFaceCorner = PointOnEdgeEnds,

        // Specifies: coords lies on contour line. Edge or corner.
        PointOnFaceContour = PointOnFaceCorner | PointOnFaceEdgeInside,

        // Specifies: coords lies on face. Inside or edge.
        PointOnFace =
            PointOnFaceInside |
            PointOnFaceEdgeInside,

        // Specifies: Point is contained within segment.
        SegmentInsideOnVertex = 1 << 4,

        // Specifies: Point is segment start.
        SegmentStartOnVertex = 1 << 5,

        // Specifies: Point is segment end.
        SegmentEndOnVertex = 1 << 6,

        // Specifies: Point is segment start or end.
        SegmentEndsOnVertex = SegmentStartOnVertex | SegmentEndOnVertex,

        // Specifies: Point is contained within, is segment start or is segment end.
        SegmentOnVertex = SegmentInsideOnVertex | SegmentEndsOnVertex,

        // Specifies: Segments are crossing one another in one point.
        SegmentXCrossEdge = 1 << 7,

        // Specifies: One of the provided segment ends contacts the edge within its confines and they do not cross at all.
        SegmentTCrossEdge = 1 << 8,

        // Specifies: Edge starts or ends at either end or start of segment and edge do not cross at all.
        SegmentLCrossEdge = 1 << 9,

        // Specifies: one or both of the provided segment's ends are contained inside of the edge and the edge do not contain any segment ends.
        SegmentInsideEdge = 1 << 10,

        // Specifies: edge is contained inside the provided segment and segment do not contain any edge ends.
        EdgeInsideSegment = 1 << 11,

        // Specifies: one or both of the provided segment ends lie within edge and one or both of the edge ends lie inside the provided segment.
        SegmentHooksInEdge = 1 << 12,

        // Specifies: segments lie in the same line and/or have at least one common end.
        SegmentParallelToEdge =
            SegmentInsideEdge
            | EdgeInsideSegment
            | SegmentHooksInEdge,

        // Specifies: segments meet in one point.
        SegmentMeetsEdgeInVertex = SegmentXCrossEdge
                                   | SegmentTCrossEdge
                                   | SegmentLCrossEdge,

        // Specifies: segments lie in the same line.
        SegmentOnEdge = SegmentXCrossEdge
                        | SegmentTCrossEdge
                        | SegmentLCrossEdge
                        | SegmentParallelToEdge,

        // Specifies: segment ends do not lie within face boundary and the edges cross the face boundary twice.
        SegmentPierceFace = 1 << 13,

        // Specifies: segment ends lie within face boundary and none of the edges cross the face boundary in result.
        SegmentPlanarInsideFace = 1 << 14,

        // Specifies: segment starts on the face boundary; one or both of a segment ends lies inside the boundary
        //        and edges cross the face boundary once.
        SegmentPlanarEnterFace = 1 << 15,

        // Specifies: segment ends on the face boundary; one or both of a segment starts lies inside the boundary
        //        and edges cross the face boundary once.
        SegmentPlanarLeaveFace = 1 << 16,

        // Specifies: edges cross the face boundary twice; one segment is on boundary line; and the remaining segment end lies within boundary line.
        SegmentPlanarPierceFace = 1 << 17,

        // SegmentPierceFace specifies a special case for the Polygons needed to be checked for. The user needs to check neither of the segment ends lies within polygon.
        SegmentPlanarFace = SegmentPlanarInsideFace
                            | SegmentPlanarEnterFace
                            | SegmentPlanarLeaveFace
                            | SegmentPlanarPierceFace,

        // Specifies: combines SegmentPlanarFace and SegmentPierceFace.
        SegmentOnFace = SegmentPierceFace | SegmentPlanarFace,

        /// <summary>
        /// 262143 is 2^18 - 1, setting bits 0 through 17 and so every flag above; a new bit needs
        /// this raised.
        /// </summary>
        All = 262143
    }
}
