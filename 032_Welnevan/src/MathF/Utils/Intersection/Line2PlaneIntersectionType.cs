/*
 * Encodes line-plane intersection outcomes as single bits 1, 2, 4, 8 and 16. NoIntersection (3)
 * and Point (24) are masks that combine two of them, so a test such as (value & NoIntersection) !=
 * 0 matches either side.
 */
namespace Welnevan.MathF.Utils.Intersection
{
   /// <summary>
   /// Defines the type of intersection between a line and a plane.
   /// </summary>
   public enum Line2PlaneIntersectionType
   {
      /// <summary>
      /// No intersection due to the line being totally behind the plane.
      /// </summary>
      NoIntersectionLineBehind = 1 << 0,
      /// <summary>
      /// No intersection due to the line being totally in front of the plane.
      /// </summary>
      NoIntersectionLineInFront = 1 << 1,
      /// <summary>
      /// No intersection.
      /// </summary>
      NoIntersection = NoIntersectionLineBehind | NoIntersectionLineInFront,
      /// <summary>
      /// Exact intersection.
      /// </summary>
      LineOnPlane = 1 << 2,
      /// <summary>
      /// Point laying on the plane.
      /// </summary>
      PointApex0Behind = 1 << 3,
      /// <summary>
      /// Value 16; together with PointApex0Behind (8) it forms Point (24), so masking with Point
      /// catches both apex cases.
      /// </summary>
      PointApex1Behind = 1 << 4,
      /// <summary>
      /// Point laying on the edge between two triangle apexes.
      /// </summary>
      Point = PointApex0Behind | PointApex1Behind
   }
}
