/*
 * Builds a fan of lines through a center point of a triangular or four-edged grid polygon, each
 * line clipped to the polygon's contour. The constructor finds that center and rejects polygons
 * that have none. The center is the topmost triangle vertex, or the meeting point of two extended
 * opposite edges. PlaceFirst projects a first point onto the contour and makes its lines.
 * PlaceLast then spreads a given number of line positions evenly from the first to the last
 * projected point, reading First, so PlaceFirst has to run before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.Math;
using VisualDrawing.Elements;

namespace Welnevan.GridManager.Descriptors
{
    public class RadialMultisegmentDescriptor : ICommandDescriptor
    {
        public GridPolygon GridPolygon { get; private set; }
        public Vect2 Center { get; private set; }
        public Vect2 First { get; private set; }
        public Vect2 Last { get; private set; }
        public bool IsValid { get; private set; }

		private ApproximateComparer _apx;

        /// <summary>
        /// Casts a ray from the center through p and takes the last intersection
        /// ContourIntersecions returns. With no intersection, p is used unchanged.
        /// </summary>
        private Vect2 GetContourProjection(Vect2 p)
        {
            var r = new Ray2(Center, p);
            var xs = GridPolygon.ContourPolygon.ContourIntersecions(r, true, ref _apx);

            return (!xs.Any()) ? p : xs.Last();
        }

        private List<LineSegment2> _lines = new List<LineSegment2>();

        public IEnumerable<LineSegment2> Lines
        {
            get { return _lines; }
        }

        public RadialMultisegmentDescriptor(GridPolygon gp)
        {
            var c = TryGetRadialCenter(gp);
            if(!c.HasValue)
                throw new ArgumentException("RadialMultisegmentDescriptor.ctr: nonradial GridPolygon", "gp");

            GridPolygon = gp;
            Center = c.Value;
            _apx = GridPolygon.Apx;
        }

        public void PlaceFirst(Vect2 firstMouseposOnModel)
        {
            First = GetContourProjection(firstMouseposOnModel);
            // Last stays NaN until PlaceLast sets it.
            Last = Vect2.NaNValues;

            _lines.Clear();
            _lines.AddRange(GetLines(First));

            IsValid = true;
        }

        public void PlaceLast(Vect2 lastMouseposOnModel, int mulitSegmentCount)
        {
            Last = GetContourProjection(lastMouseposOnModel);

            LineSegment2 subdivider = new LineSegment2(First, Last);

            Vect2 inc = subdivider.DirectionVector.Normalized;
            // The step is the distance divided by count - 1, so the first and last positions land
            // on First and Last. For example, First (0,0), Last (4,0) and a count of 3 give a step
            // of (2,0) and positions (0,0), (2,0) and (4,0).
            inc *= subdivider.Length / (mulitSegmentCount - 1);

            var pos = First;

            _lines.Clear();
            // Each position can yield several clipped pieces, and all of them go into _lines.
            // IsValid keeps the value PlaceFirst gave it.
            for (int i = 0; i < mulitSegmentCount; i++)
            {
                _lines.AddRange(GetLines(pos));
                pos += inc;
            }
        }

        private IEnumerable<LineSegment2> GetLines(Vect2 dest)
        {
            // The segment from the center to dest only fixes a direction; the unbounded Line2
            // through both points is what gets cut.
            Line2 destLine = new Line2(new LineSegment2(Center,dest));
            return GridPolygon.ContourPolygon.CutByContour(destLine, false);
        }

        #region Static validation functions

        private static Nullable<Vect2> GetTrapezoidIntersection(LineSegment2[] edges, int idx,
            ref ApproximateComparer apx)
        {
            // Pairs edge idx with edge idx + 2, the opposite side of a four-edge contour. It
            // returns null unless the two lines have a single intersection, as when they are
            // parallel.
            Line2 l1 = new Line2(edges[idx]);
            Line2 l2 = new Line2(edges[idx + 2]);

            var i = l1.Intersect(l2, ref apx);

            return (i.IntersectionType == IntersectionType.SingleIntersection) ? i.GetVect2() : null;
        }

        public static bool IsRadialCapableGridPolygonGroup(GridPolygonGroup gpg)
        {
            GridPolygon gpCandidate;
            // Only a group whose active polygons give one element through TryGetOnlyElement can
            // qualify.
            if (!gpg.ActiveGridPolygons.TryGetOnlyElement(out gpCandidate))
                return false;

            return TryGetRadialCenter(gpCandidate) != null;
        }

        public static Nullable<Vect2> TryGetRadialCenter(GridPolygon gp)
        {
            SimplePolygon2 sp = gp.ContourPolygon;

            switch (sp.ContourLines.Count())
            {
                case 3: // Triangle, uses the topmost vertex as center
                    // Aggregate keeps the vertex with the greater y. On equal y the later vertex
                    // wins, because the comparison is strict.
                    return sp.Vertices.Aggregate(Vect2.MinValues, 
                        (a, b) => (a.y > b.y) ? a : b);

                case 4: // Trapezoid, uses intersection point of the non parealell edges ie leg extensions
                    var edges = sp.ContourLines.ToArray();

                    var apx = gp.Apx;

                    // Edges 0 and 2 are tried first, then edges 1 and 3. A parallelogram has both
                    // pairs parallel and gets null.
                    var ip = GetTrapezoidIntersection(edges, 0, ref apx);
                    if(ip != null)
                        return ip;

                    return GetTrapezoidIntersection(edges, 1, ref apx);
            }

            // Any other edge count has no center.
            return null;
        }
        #endregion
    }
}
