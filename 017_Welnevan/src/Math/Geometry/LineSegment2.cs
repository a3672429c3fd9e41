/*
 * Represents a directed 2D line segment between two mutable endpoints and answers the queries its
 * curve base class requires: distance and closest point by clamped projection, containment by a
 * distance-sum test, side tests by a cross product, offsets and transformation. Tolerances come
 * either from ApproximateComparer.Default or from a comparer passed by ref, so the same query can
 * run at different precisions. The static helpers SubtractDisjunct and Union project segments onto
 * one axis, work on the resulting intervals and map the results back onto the line of a reference
 * segment. Approximate and exact Equals ignore direction, while EqualsExactly, which backs
 * ExactComparer, requires matching start and end. Intersections are delegated to IntersectionUtil,
 * and ICurve2 arguments are routed back through the other curve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
namespace Welnevan.Math.Geometry
{
    public class LineSegment2 : LineBase2, IEquatable<LineSegment2>, IBoundedCurve2
    {
        /// <summary>
        /// Direction-sensitive exact comparer for hash-based collections; it hashes with the
        /// direction-insensitive GetHashCode, which stays consistent because segments that are
        /// exactly equal also share that hash.
        /// </summary>
        public static IEqualityComparer<LineSegment2> ExactComparer { get; } = new ExactEqualityComparer();

        private class ExactEqualityComparer : IEqualityComparer<LineSegment2>
        {
            public bool Equals(LineSegment2 x, LineSegment2 y)
            {
                return x.EqualsExactly(y);
            }

            public int GetHashCode(LineSegment2 obj)
            {
                return obj.GetHashCode();
            }
        }

        /// <summary>
        /// The two endpoints are the only state; every derived property is recomputed from them on
        /// each access, and setters, Transform, Offset(Vect2) and Revert change the segment in
        /// place.
        /// </summary>
        private Vect2 mStart;
        private Vect2 mEnd;

        public Vect2 Start { get { return mStart; } set { mStart = value; } }
        public Vect2 End { get { return mEnd; } set { mEnd = value; } }
        /// <summary>
        /// Middle and Center yield the same point, one by averaging components and the other by
        /// vector arithmetic.
        /// </summary>
        public Vect2 Middle { get { return new Vect2((mStart.x + mEnd.x) / 2, (mStart.y + mEnd.y) / 2); } }
        public double Length { get { return Vect2.Distance(mStart, mEnd); } }
        /// <summary>
        /// Squared length avoids the square root; GetClosesPointTo uses it as the projection
        /// denominator.
        /// </summary>
        internal double SquaredLength { get { return Vect2.SquaredDistance(mStart, mEnd); } }

        public Line2 Line { get { return new Line2(this); } }

        /// <summary>
        /// Zero-length test with the default tolerance; SubtractDisjunct uses it to return an empty
        /// list early.
        /// </summary>
        public bool IsNullSegmentByDefaultApx
        {
            get { return ApproximateComparer.Default.Equals(ref mStart, ref mEnd); }
        }

        public bool IsNullSegment(ref ApproximateComparer apx)
        {
            return apx.Equals(ref mStart, ref mEnd);
        }

        public Vect2 Center { get { return (mStart + mEnd) * 0.5; } }

        ICurve2 IBoundedCurve2.UnboundedCurve
        {
            get { return new Line2(this); }
        }

        public LineSegment2(Vect2 start, Vect2 end)
        {
            mStart = start;
            mEnd = end;
        }

        /// <summary>
        /// Every constructor form reduces to the two-point constructor by reading the start and end
        /// positions of its argument.
        /// </summary>
        public LineSegment2(IEdge2 edge) : this(edge.StartVertex.Position, edge.EndVertex.Position) { }

        public LineSegment2(IVertex2 start, IVertex2 end) : this(start.Position, end.Position) { }

        public LineSegment2(IBoundedCurve2 other) : this(other.Start, other.End) { }

        public LineSegment2(double x1, double y1, double x2, double y2) : this(new Vect2(x1, y1), new Vect2(x2, y2)) { }

        /// <summary>
        /// Slope is dy/dx, so a vertical segment gives an infinite or NaN value by double
        /// arithmetic; RevSlope is dx/dy and behaves the same way for horizontal segments.
        /// </summary>
        public override double Slope => (mEnd.y - mStart.y) / (mEnd.x - mStart.x);

        public override double RevSlope => (mEnd.x - mStart.x) / (mEnd.y - mStart.y);

        public override Vect2 DirectionVector => mEnd - mStart;

        public Vect2 NormalizedDirectionVector => Vect2.Normalize(mEnd - mStart);

        /// <summary>
        /// Rotates the direction a quarter turn counter-clockwise to (-y, x), so the normal points
        /// to the left of start→end; for (0,0)-&gt;(3,0) it is (0,1).
        /// </summary>
        public override Vect2 NormalVector
        {
            get
            {
                Vect2 dir = mEnd - mStart;
                return Vect2.Normalize(new Vect2(-dir.y, dir.x));
            }
        }

        /// <summary>
        /// Takes the component-wise min and max, so the box is the same whichever way the segment
        /// points.
        /// </summary>
        public override AABB2 BoundingBox
        {
            get
            {
                double minX = System.Math.Min(mStart.x, mEnd.x);
                double minY = System.Math.Min(mStart.y, mEnd.y);
                double maxX = System.Math.Max(mStart.x, mEnd.x);
                double maxY = System.Math.Max(mStart.y, mEnd.y);
                return new AABB2(new Vect2(minX, minY), new Vect2(maxX, maxY));
            }
        }

        /// <summary>
        /// Both distance queries measure to the clamped closest point, so a point beyond an end is
        /// measured to that endpoint, not to the infinite line.
        /// </summary>
        public override double Distance(Vect2 pPoint)
        {
            return Vect2.Distance(GetClosesPointTo(pPoint), pPoint);
        }

        public override double SquaredDistance(Vect2 pPoint)
        {
            return Vect2.SquaredDistance(GetClosesPointTo(pPoint), pPoint);
        }

        /// <summary>
        /// snapPoint is always set to the closest point, even when the method returns false.
        /// </summary>
        public override bool Snap(Vect2 pPoint, double eps, out Vect2 snapPoint)
        {
            snapPoint = GetClosesPointTo(pPoint);
            return BaseMath.NearZero(snapPoint - pPoint, eps);
        }

        /// <summary>
        /// Horizontal tests whether Slope is near zero; any other orientation tests RevSlope, which
        /// is near zero for vertical segments.
        /// </summary>
        public bool OrientationNear(Orientation orientation, ref ApproximateComparer apx)
        {
            return apx.IsZero(orientation == Orientation.Horizontal ? Slope : RevSlope);
        }

        public bool ContainsPoint(Vect2 pPoint, double eps)
        {
            return ContainsPoint(pPoint, eps, false);
        }

        /// <summary>
        /// The distance is checked against eps, but excluding the endpoints always uses the default
        /// comparer, whatever eps is.
        /// </summary>
        public bool ContainsPoint(Vect2 pPoint, double eps, bool pWithoutBorders)
        {
            if (pWithoutBorders)
            {
                return Distance(pPoint) <= eps &&
                       !ApproximateComparer.Default.Equals(ref pPoint, ref mStart) &&
                       !ApproximateComparer.Default.Equals(ref pPoint, ref mEnd);
            }
            return Distance(pPoint) <= eps;
        }

        public static bool ContainsPoint(Vect2 start, Vect2 end, Vect2 point)
        {
            return ContainsPoint(start, end, point, false);
        }

        public static bool ContainsPoint(Vect2 start, Vect2 end, Vect2 p, bool withoutEndpoints)
        {
            return ContainsPoint(start, end, p, withoutEndpoints, ref ApproximateComparer.Default);
        }

        /// <summary>
        /// Uses the triangle inequality: p lies on the segment exactly when |p-start| + |p-end|
        /// equals the length. For start (0,0), end (4,0) and p (1,0), the sum is 1+3=4, so the
        /// difference is 0 and the result is true; for p (1,1), the sum is about 4.576 and the
        /// result is false unless the tolerance is large.
        /// </summary>
        public static bool ContainsPoint(Vect2 start, Vect2 end, Vect2 p, bool withoutEndpoints, ref ApproximateComparer apx)
        {
            double ps = Vect2.Distance(p, start);
            double pe = Vect2.Distance(p, end);
            double l = Vect2.Distance(start, end);

            if (withoutEndpoints)
            {
                if (apx.Equals(ref p, ref start) || apx.Equals(ref p, ref end))
                {
                    return false;
                }
            }

            return apx.IsZero(l - (ps + pe));
        }

        public override bool ContainsPoint(Vect2 pPoint)
        {
            return ContainsPoint(pPoint, false, ref ApproximateComparer.Default);
        }

        public override bool CurveContainsPoint(Vect2 pPoint, ref ApproximateComparer apx)
        {
            return ContainsPoint(pPoint, false, ref apx);
        }

        /// <summary>
        /// Same distance-sum test against this segment's Length; the tolerance comes only from apx,
        /// not from an eps value.
        /// </summary>
        public bool ContainsPoint(Vect2 p, bool withoutBorders, ref ApproximateComparer apx)
        {
            double ps = Vect2.Distance(p, mStart);
            double pe = Vect2.Distance(p, mEnd);

            if (withoutBorders)
            {
                return apx.Equals(Length, ps + pe) && !apx.Equals(ref p, ref mStart) && !apx.Equals(ref p, ref mEnd);
            }
            else
            {
                return apx.Equals(Length, ps + pe);
            }
        }

        /// <summary>
        /// Replaces both endpoints with their homogeneous transforms, so rotation, scale and
        /// translation in the matrix all apply to the stored segment.
        /// </summary>
        public override void Transform(ref Matrix3x3 trans)
        {
            mStart = trans.HomogeneTransform(mStart);
            mEnd = trans.HomogeneTransform(mEnd);
        }

        public override string ToString()
        {
            return string.Format("[Segment2: {0} -> {1}]", mStart, mEnd);
        }

        /// <summary>
        /// Determines whether the LineSegment2 is horizontal.
        /// </summary>
        /// <remarks>
        /// A LineSegment is said to be horizontal when the difference of the Y-Components is zero.
        /// </remarks>
        /// <returns>
        /// <c>true</c> if this instance is horizontal; otherwise, <c>false</c>.
        /// </returns>
        public bool IsHorizontal()
        {
            return IsHorizontal(ref SlopeApx);
        }

        /// <summary>
        /// Determines whether the LineSegment2 is horizontal.
        /// </summary>
        /// <remarks>
        /// A LineSegment is said to be horizontal when the difference of the Y-Components is zero.
        /// </remarks>
        /// <returns>
        /// <c>true</c> if this instance is horizontal; otherwise, <c>false</c>.
        /// </returns>
        public bool IsHorizontal(ref ApproximateComparer apx)
        {
            return apx.Equals(mStart.y, mEnd.y);
        }

        /// <summary>
        /// Determines whether the LineSegment2 is vertical.
        /// </summary>
        /// <remarks>
        /// A LineSegment is said to be vertical when the difference of the X-Components is zero.
        /// </remarks>
        /// <returns>
        /// <c>true</c> if this instance is vertical; otherwise, <c>false</c>.
        /// </returns>
        public bool IsVertical()
        {
            return IsVertical(ref SlopeApx);
        }

        /// <summary>
        /// Determines whether the LineSegment2 is vertical.
        /// </summary>
        /// <remarks>
        /// A LineSegment is said to be vertical when the difference of the X-Components is zero.
        /// </remarks>
        /// <returns>
        /// <c>true</c> if this instance is vertical; otherwise, <c>false</c>.
        /// </returns>
        public bool IsVertical(ref ApproximateComparer apx)
        {
            return apx.Equals(mStart.x, mEnd.x);
        }

        /// <summary>
        /// The value is the cross product of (start-p0) and (end-p0), which is positive when p0
        /// lies to the left of start→end. For (0,0)-&gt;(1,0) and p0 (0,1): 0·(-1) - 1·(-1) = 1, so
        /// the point is on the left.
        /// </summary>
        public bool IsLeft(Vect2 p0)
        {
            double bla = (mStart.x - p0.x) * (mEnd.y - p0.y) - (mEnd.x - p0.x) * (mStart.y - p0.y);
            return ApproximateComparer.Default.IsPositive(bla);
        }

        public bool IsRight(Vect2 p0)
        {
            double bla = (mStart.x - p0.x) * (mEnd.y - p0.y) - (mEnd.x - p0.x) * (mStart.y - p0.y);
            return ApproximateComparer.Default.IsNegative(bla);
        }

        public bool IsLeft(Vect2 p0, ref ApproximateComparer apx)
        {
            double bla = (mStart.x - p0.x) * (mEnd.y - p0.y) - (mEnd.x - p0.x) * (mStart.y - p0.y);
            return apx.IsPositive(bla);
        }

        public bool IsRight(Vect2 p0, ref ApproximateComparer apx)
        {
            double bla = (mStart.x - p0.x) * (mEnd.y - p0.y) - (mEnd.x - p0.x) * (mStart.y - p0.y);
            return apx.IsNegative(bla);
        }

        /// <summary>
        /// The exclusive test reports a point near the line as on neither side; the inclusive test
        /// at 283 counts it as on both sides.
        /// </summary>
        public bool IsOnSideExclusive(Vect2 p0, Side side, ref ApproximateComparer apx)
        {
            double bla = (mStart.x - p0.x) * (mEnd.y - p0.y) - (mEnd.x - p0.x) * (mStart.y - p0.y);
            return side == Side.Left ? apx.IsPositive(bla) : apx.IsNegative(bla);
        }

        public bool IsOnSideInclusive(Vect2 p0, Side side, ref ApproximateComparer apx)
        {
            double bla = (mStart.x - p0.x) * (mEnd.y - p0.y) - (mEnd.x - p0.x) * (mStart.y - p0.y);
            return side == Side.Left ? apx.IsPositiveOrZero(bla) : apx.IsNegativeOrZero(bla);
        }

        /// <summary>
        /// Builds the interval from the start and end coordinates in segment order; the overload at
        /// 299 also returns, through swapStartEndOrder, what Interval.Create reports about that
        /// order.
        /// </summary>
        public Interval IntervalOnAxis(Axis axis)
        {
            switch (axis)
            {
                case Axis.X: return new Interval(this.Start.x, this.End.x);
                case Axis.Y: return new Interval(this.Start.y, this.End.y);
                default: throw new ArgumentOutOfRangeException("axis", axis, null);
            }            
        }

        public Interval IntervalOnAxis(Axis axis, out bool swapStartEndOrder)
        {
            switch (axis)
            {
                case Axis.X: return Interval.Create(this.Start.x, this.End.x, out swapStartEndOrder);
                case Axis.Y: return Interval.Create(this.Start.y, this.End.y, out swapStartEndOrder);
                default: throw new ArgumentOutOfRangeException("axis", axis, null);
            }
        }

        /// <summary>
        /// Uses the axis given by DirectionVector.MajorAxis, so the choice changes as the segment's
        /// direction changes.
        /// </summary>
        public Interval IntervalOnMajorAxis => IntervalOnAxis(this.DirectionVector.MajorAxis);

        /// <summary>
        /// Swapping the endpoints flips DirectionVector and NormalVector and swaps the results of
        /// the left/right tests.
        /// </summary>
        public void Revert()
        {
            Vect2 tmp = mStart;
            mStart = mEnd;
            mEnd = tmp;
        }

        #region Offset

        /// <summary>
        /// Unlike Offset(Vect2), this returns a new segment from Offseted and leaves this one
        /// unchanged.
        /// </summary>
        [Obsolete("This method exists only for compatibility reasons! Use LineSegment2.Offseted(double) instead!")]
        public LineSegment2 Offset(double offset)
        {
            return Offseted(offset);
        }

        public void Offset(Vect2 offset)
        {
            mStart += offset;
            mEnd += offset;
        }

        /// <summary>
        /// Copies through the IBoundedCurve2 constructor and translates only the copy.
        /// </summary>
        public LineSegment2 Offseted(Vect2 offset)
        {
            LineSegment2 result = new LineSegment2(this);
            result.Offset(offset);
            return result;
        }        

        /// <summary>
        /// Moves both endpoints by the unit direction rotated to (-y, x) and scaled by offset, so a
        /// positive offset shifts to the left. For (0,0)-&gt;(2,0) with offset 1, the shift is
        /// (0,1) and the result is (0,1)-&gt;(2,1).
        /// </summary>
        public LineSegment2 Offseted(double offset)
        {
            Vect2 normal = DirectionVector.Normalized * offset;
            normal = new Vect2(-normal.y, normal.x);
            return new LineSegment2(mStart + normal, mEnd + normal);
        }

        #endregion

        internal override Vect2 GetAPoint()
        {
            return mStart;
        }

        /// <summary>
        /// Projects the point onto the direction, t = dot(point-start, dir)/|dir|², and clamps t to
        /// [0,1]. For (0,0)-&gt;(4,0) and point (6,3): t = 24/16 = 1.5, clamped to 1, giving (4,0).
        /// A near-zero length returns Start to avoid dividing by zero.
        /// </summary>
        public Vect2 GetClosesPointTo(Vect2 point)
        {
            double l2 = SquaredLength;
            if (ApproximateComparer.Default.IsZero2(l2))
            {
                return mStart;   // p0 == p1
            }

            Vect2 dir = DirectionVector;
            double t = Vect2.Dot(point - mStart, dir) / l2;
            t = System.Math.Max(0, System.Math.Min(1, t));
            return mStart + t * dir;
        }

        /// <summary>
        /// The parameter is a distance from Start rather than a fraction of the length, matching
        /// GetPointFromParameter, which steps t units along the unit direction; for
        /// (0,0)-&gt;(4,0), t=1 gives (1,0).
        /// </summary>
        public double GetParameterFromPoint(Vect2 p)
        {
            return (p - Start).Length;
        }

        public Vect2 GetPointFromParameter(double t)
        {
            return Start + t * NormalizedDirectionVector;
        }

        /// <summary>
        /// Builds the translation by rotating (offset, 0) by segment.Angle minus a quarter turn and
        /// adds it to both endpoints of a new segment.
        /// </summary>
        public static LineSegment2 Offseted(LineSegment2 segment, double offset)
        {
            Vect2 p0 = new Vect2(offset, 0);

            Vect2 tp0 = Vect2.Rotate(p0, segment.Angle - System.Math.PI / 2);

            LineSegment2 result = new LineSegment2(segment.Start + tp0, segment.End + tp0);

            return result;
        }

        /// <summary>
        /// Projects the subject and every subtrahend onto one axis, subtracts the intervals, and
        /// maps each remaining interval back onto the subject's line; subtrahends are not checked
        /// to lie on that line.
        /// </summary>
        public static List<LineSegment2> SubtractDisjunct(LineSegment2 subject, IEnumerable<LineSegment2> substrahend,
                                                            ref ApproximateComparer apx)
        {
            List<LineSegment2> list = new List<LineSegment2>();

            if (subject.IsNullSegmentByDefaultApx)
            {
                return list;
            }

            Line2 line = new Line2(subject);

            // The vertical check uses the default comparer, while the interval subtraction uses
            // apx. X works for any non-vertical line because distinct points on it have distinct x
            // values. For subject (0,0)->(10,5) minus (2,1)->(4,2), the X remainders [0,2] and
            // [4,10] give (0,0)->(2,1) and (4,2)->(10,5).
            if (!subject.IsVertical(ref ApproximateComparer.Default))
            {
                Interval subjectInterval = subject.IntervalOnAxis(Axis.X);
                List<Interval> subtrahendIntervals = substrahend.Select(s => s.IntervalOnAxis(Axis.X)).ToList();
                
                List<Interval> intervals = Interval.SubtractDisjuncts(subjectInterval, subtrahendIntervals, ref apx);

                list.AddRange(intervals.Select(iv => new LineSegment2(line.PointAtX(iv.Min), line.PointAtX(iv.Max))));
                return list;    
            }
            else // subject is vertical line
            {
                Interval subjectInterval = subject.IntervalOnAxis(Axis.Y);
                List<Interval> subtrahendIntervals = substrahend.Select(s => s.IntervalOnAxis(Axis.Y)).ToList();

                List<Interval> intervals = Interval.SubtractDisjuncts(subjectInterval, subtrahendIntervals, ref apx);

                list.AddRange(intervals.Select(iv => new LineSegment2(line.PointAtY(iv.Min), line.PointAtY(iv.Max))));
                return list; 
            }
        }

        /// <summary>
        /// The first segment fixes the line and the axis for all the others, so the inputs are
        /// expected to be collinear with it. The sequence is enumerated again by Select, so it must
        /// yield the same items on a second pass.
        /// </summary>
        public static List<LineSegment2> Union(IEnumerable<LineSegment2> segments)
        {
            var ret = new List<LineSegment2>();

            var segEnumerator = segments.GetEnumerator();
            if (!segEnumerator.MoveNext())
            {
                return ret;
            }
            Line2 line = new Line2(segEnumerator.Current);

            // A horizontal first segment is projected on X and any other on Y; a near-vertical one
            // thus still has distinct y values along its line.
            if (segEnumerator.Current.IsHorizontal(ref ApproximateComparer.Default))
            {
                Interval[] invs = Interval.Union(segments.Select(s => s.IntervalOnAxis(Axis.X)).ToList());
                ret.AddRange(invs.Select(iv => new LineSegment2(line.PointAtX(iv.Min), line.PointAtX(iv.Max))));
                return ret;
            }
            else
            {
                Interval[] invs = Interval.Union(segments.Select(s => s.IntervalOnAxis(Axis.Y)).ToList());
                ret.AddRange(invs.Select(iv => new LineSegment2(line.PointAtY(iv.Min), line.PointAtY(iv.Max))));
                return ret;
            }
        }

        /// <summary>
        /// Returns null for a non-segment or a non-collinear result; otherwise the merge spans the
        /// outermost of the four endpoints.
        /// </summary>
        IBoundedCurve2 IBoundedCurve2.TryMerge(IBoundedCurve2 other, ref ApproximateComparer apx)
        {
            LineSegment2 seg = other as LineSegment2;
            if (seg == null)
            {
                return null;
            }
            Intersection intersect = Intersect(seg, ref apx);
            // For (0,0)->(3,0) and (2,0)->(5,0), which overlap, sorting the endpoints along the
            // line gives 0,2,3,5, and the merge is (0,0)->(5,0).
            if (intersect.IsPointOnCommonLine() || intersect.IntersectionType == IntersectionType.LineSegment)
            {
                Vect2[] verts = new Vect2[] { Start, End, other.Start, other.End };
                Vect2.SortOnLine(verts);
                return new LineSegment2(verts.First(), verts.Last());
            }
            return null;
        }

        #region Approx/Exact equals

        /// <summary>
        /// Matches endpoints in the same or reversed order, so a reversed segment counts as equal.
        /// </summary>
        public override bool ApproximateEquals(ICurve2 other)
        {
            LineSegment2 octnt = other as LineSegment2;

            return octnt != null &&
                   ((ApproximateComparer.Default.Equals(ref mStart, ref octnt.mStart) &&
                     ApproximateComparer.Default.Equals(ref mEnd, ref octnt.mEnd)) ||
                    (ApproximateComparer.Default.Equals(ref mStart, ref octnt.mEnd) &&
                     ApproximateComparer.Default.Equals(ref mEnd, ref octnt.mStart)));
        }

        public override bool ApproximateEquals(ICurve2 other, ref ApproximateComparer apx)
        {
            LineSegment2 octnt = other as LineSegment2;

            return octnt != null &&
                   ((apx.Equals(ref mStart, ref octnt.mStart) &&
                     apx.Equals(ref mEnd, ref octnt.mEnd)) ||
                    (apx.Equals(ref mStart, ref octnt.mEnd) &&
                     apx.Equals(ref mEnd, ref octnt.mStart)));
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the result is true for an exact match in the same
        /// order or in reversed order.
        /// </summary>
        public bool Equals(LineSegment2 other)
        {
            return mStart.EqualsExactly(ref other.mStart) &&
                   mEnd.EqualsExactly(ref other.mEnd) ||
                   mStart.EqualsExactly(ref other.mEnd) &&
                   mEnd.EqualsExactly(ref other.mStart);
        }

        /// <summary>
        /// Any object that is not a LineSegment2, null included, returns false before the typed
        /// Equals is called.
        /// </summary>
        public override bool Equals(object obj)
        {
            LineSegment2 other = obj as LineSegment2;
            return other != null && other.Equals(this);
        }

        /// <summary>
        /// Puts the endpoints in lexicographic order before hashing so that reversed segments hash
        /// alike, as Equals requires. For (3,1)-&gt;(0,0), ordered is false, so a=(0,0) and
        /// b=(3,1).
        /// </summary>
        public override int GetHashCode()
        {
            bool ordered = mStart.x < mEnd.x || (mStart.x == mEnd.x && mStart.y <= mEnd.y);
            Vect2 a = ordered ? mStart : mEnd;
            Vect2 b = ordered ? mEnd : mStart;
            return HashCodeUtil.Hash(a.x, b.x, a.y, b.y);
        }

        /// <summary>
        /// Unlike Equals, this requires the same direction, so (0,0)-&gt;(1,0) and (1,0)-&gt;(0,0)
        /// differ here.
        /// </summary>
        public bool EqualsExactly(LineSegment2 other)
        {
            return mStart.EqualsExactly(other.mStart) &&
                   mEnd.EqualsExactly(other.mEnd);
        }

        #endregion

        /// <summary>
        /// The clone gets the same endpoints, and because the in-place operations reassign fields,
        /// changing one instance does not move the other.
        /// </summary>
        public override GeometricObject2 Clone()
        {
            return new LineSegment2(mStart, mEnd);
        }

        public override Intersection Intersect(Arc arc, ref ApproximateComparer apx)
        {
            return IntersectionUtil.Intersect(this, arc, ref apx);
        }

        public override Intersection Intersect(LineSegment2 segment, ref ApproximateComparer apx)
        {
            return IntersectionUtil.Intersect(this, segment, ref apx);
        }

        public override Intersection Intersect(Line2 line, ref ApproximateComparer apx)
        {
            return IntersectionUtil.Intersect(this, line, ref apx);
        }

        /// <summary>
        /// The ray goes through an explicit conversion to LineSegment2, so the segment-segment
        /// routine handles it.
        /// </summary>
        public override Intersection Intersect(Ray2 ray, ref ApproximateComparer apx)
        {
            return IntersectionUtil.Intersect(this, (LineSegment2)ray, ref apx);
        }

        public override Intersection Intersect(Circle circle, ref ApproximateComparer apx)
        {
            return IntersectionUtil.Intersect(this, circle, ref apx);
        }

        /// <summary>
        /// Double dispatch: the other curve's Intersect overload for LineSegment2 is chosen by its
        /// own runtime type.
        /// </summary>
        public override Intersection Intersect(ICurve2 other, ref ApproximateComparer apx)
        {
            return other.Intersect(this, ref apx);
        }
    }
}
