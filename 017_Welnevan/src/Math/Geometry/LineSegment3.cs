/*
 * Models a mutable 3D line segment by its two endpoints, from which the center, length, bounding
 * box, per-axis intervals and direction (End minus Start) are derived on every read. Containment
 * tests compare the segment length with the sum of the distances from a point to both ends, under
 * an ApproximateComparer. The L, T and X pose tests and HooksInSegment build on the perpendicular
 * or parallel checks plus the interior-point test, which excludes endpoints. Equality accepts
 * either endpoint order, and Subtract, CutByPlane and Transform return new segments except where
 * they hand back this instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.Math.Geometry
{
    public class LineSegment3 : LineBase3, IEquatable<LineSegment3>
    {
        /// <summary>
        /// Endpoints are plain fields so they can be passed by ref to Vect3 and comparer helpers;
        /// the setters and Revert change them in place, so any shared reference sees the change.
        /// </summary>
        private Vect3 mStart;
        private Vect3 mEnd;

        #region Public properties

        public Vect3 Start
        {
            get { return mStart; }
            set { mStart = value; }
        }

        public Vect3 Center
        {
            // Midpoint by averaging, e.g. (0,0,0) and (4,2,0) give (2,1,0).
            get { return (mStart + mEnd)*0.5; }
        }

        public Vect3 End
        {
            get { return mEnd; }
            set { mEnd = value; }
        }

        public double Length
        {
            get { return Vect3.Distance(ref mStart, ref mEnd); }
        }

        public double SquaredLength
        {
            get { return Vect3.SquaredDistance(ref mStart, ref mEnd); }
        }

        public bool IsNullSegment
        {
            // True when both endpoints coincide within the default tolerance, i.e. the segment has
            // no usable direction.
            get { return ApproximateComparer.Default.Equals(ref mStart, ref mEnd); }
        }

        public override Vect3 PointOnLine
        {
            // Start serves as the anchor point for LineBase3, paired with DirectionVector below.
            get { return Start; }
        }

        #endregion

        #region Constructors

        public LineSegment3(Vect3 start, Vect3 end)
        {
            mStart = start;
            mEnd = end;
        }

        public LineSegment3(IBoundedCurve2 ls2, ref Matrix4x4 transform)
        {
            // The 2D endpoints are lifted to z = 0 before the homogeneous transform places them in
            // 3D space.
            mStart = transform.HomogeneTransform(new Vect3(ls2.Start, 0));
            mEnd = transform.HomogeneTransform(new Vect3(ls2.End, 0));
        }

        public LineSegment3(IEdge3 edge)
            : this(edge.StartVertex.Coords, edge.EndVertex.Coords)
        {
        }

        /// <summary>
        /// Creates the line segment from the two endpoints
        /// </summary>
        public LineSegment3(IVertex3 start, IVertex3 end)
            : this(start.Coords, end.Coords)
        {
        }

        public LineSegment3(double x1, double y1, double z1, double x2, double y2, double z2) :
            this(new Vect3(x1, y1, z1), new Vect3(x2, y2, z2))
        {
        }

        #endregion

        #region Overridden properties

        public override Vect3 DirectionVector
        {
            // Not normalized: its length equals the segment length, and it flips when Revert swaps
            // the endpoints.
            get { return mEnd - mStart; }
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "double", Justification = "Valid MathNet typename")]
        public override AABB3 BoundingBox
        {
            get
            {
                // Componentwise min and max so the box is valid whatever the endpoint order, e.g.
                // (3,1,5) to (0,2,-1) gives min (0,1,-1) and max (3,2,5).
                double minX = System.Math.Min(mStart.x, mEnd.x);
                double minY = System.Math.Min(mStart.y, mEnd.y);
                double minZ = System.Math.Min(mStart.z, mEnd.z);
                double maxX = System.Math.Max(mStart.x, mEnd.x);
                double maxY = System.Math.Max(mStart.y, mEnd.y);
                double maxZ = System.Math.Max(mStart.z, mEnd.z);
                return new AABB3(new Vect3(minX, minY, minZ), new Vect3(maxX, maxY, maxZ));
            }
        }

        #endregion

        #region Specific methods

        /// <summary>
        /// Returns the interval of begin...end along the given axis.
        /// </summary>
        public Interval IntervalOnAxis(Axis axis)
        {
            // Picks the coordinate pair of the requested axis from Start and End; any value
            // outside X, Y and Z throws.
            switch (axis)
            {
                case Axis.X:
                    return new Interval(Start.x, End.x);

                case Axis.Y:
                    return new Interval(Start.y, End.y);

                case Axis.Z:
                    return new Interval(Start.z, End.z);

                default:
                    throw new ArgumentOutOfRangeException("axis", axis, null);
            }
        }

        /// <summary>
        /// Returns the interval of begin...end along the given axis.
        /// </summary>
        public Interval IntervalOnAxis(Axis axis, out bool swapStartEndOrder)
        {
            // Same axis selection, but the interval comes from Interval.Create, which also reports
            // through swapStartEndOrder whether the start and end values were swapped.
            switch (axis)
            {
                case Axis.X:
                    return Interval.Create(Start.x, End.x, out swapStartEndOrder);

                case Axis.Y:
                    return Interval.Create(Start.y, End.y, out swapStartEndOrder);

                case Axis.Z:
                    return Interval.Create(Start.z, End.z, out swapStartEndOrder);

                default:
                    throw new ArgumentOutOfRangeException("axis", axis, null);
            }
        }

        /// <summary>
        /// Gets the interval of the wider axis in length.
        /// </summary>
        public Interval IntervalOnMajorAxis
        {
            get
            {
                // The axis comes from DirectionVector.MajorAxis, so it changes only with the
                // segment's direction, not its position.
                return IntervalOnAxis(DirectionVector.MajorAxis);
            }
        }

        #endregion

        #region Implementation of ILine3

        public override bool ContainsPoint(Vect3 point)
        {
            return ContainsPoint(point, ref ApproximateComparer.Default);
        }

        #endregion

        #region Intersecting methods


        /// <summary>
        /// Determines whether 'this' segment and the other 3d line segment are in L-pose.
        /// Post-condition: 'this' and 'other' are perpendicular to eachother.
        /// </summary>
        public bool MeetInLPose(LineSegment3 other, ref ApproximateComparer apx)
        {
            // Needs perpendicular segments plus at least one shared endpoint among the four
            // start/end pairings.
            return IsPerpendicularTo(other) && (apx.Equals(ref other.mStart, ref mEnd) || apx.Equals(ref other.mStart, ref mStart) || apx.Equals(ref other.mEnd, ref mEnd) || apx.Equals(ref other.mEnd, ref mStart));
        }

        /// <summary>
        /// Determines whether 'this' segment is in T-pose with the other 3d line segment.
        /// Pre-condition: 'this' is perpendicular to 'other'
        /// </summary>
        public bool MeetInTPose(LineSegment3 other, ref ApproximateComparer apx)
        {
            // Pre-condition
            return IsPerpendicularTo(other) &&
                (ContainsPointInside(other.mStart, ref apx) ||
                 ContainsPointInside(other.mEnd, ref apx) ||
                   other.ContainsPointInside(mStart, ref apx) ||
                   other.ContainsPointInside(mEnd, ref apx));
        }

        /// <summary>
        /// Determines whether 'this' segment is in T-pose with the other 3d line segment and of which segment is the stem and which is the bar.
        /// Pre-condition: 'this' is perpendicular to 'other'
        /// </summary>
        /// <param name="other">The other 3d line segment</param>
        /// <param name="apx">The approximate comparison values</param>
        /// <param name="isStem">True when this segment is the stem in the T-pose</param>
        /// <returns>True when they form a T-pose</returns>
        public bool MeetInTPose(LineSegment3 other, ref ApproximateComparer apx, out bool isStem)
        {
            // Perpendicularity is checked first; without it isStem is false and no containment
            // test runs.
            if (!IsPerpendicularTo(other))
            {
                isStem = false;
                return false;
            }
            // An endpoint of other lying strictly inside this makes this the bar; this case is
            // tested first, so when both segments qualify isStem stays false.
            if (ContainsPointInside(other.mStart, ref apx) || ContainsPointInside(other.mEnd, ref apx))
            {
                isStem = false;
                return true;
            }
            if (other.ContainsPointInside(mStart, ref apx) || other.ContainsPointInside(mEnd, ref apx))
            {
                isStem = true;
                return true;
            }
            isStem = false;
            return false;
        }

        /// <summary>
        /// Return true when this and the other segment intersect (given with approximate comparer)
        /// </summary>
        public bool MeetInXPose(LineSegment3 other, ref ApproximateComparer apx)
        {
            // The line intersection must give a single point, and that point must lie strictly
            // inside this segment; endpoints do not count.
            Intersection i = IntersectionUtil.Intersect(this, other);

            Vect3 intsPoint;
            return i.TryGetVect3(out intsPoint) && ContainsPointInside(intsPoint, ref apx);
        }

        #endregion

        #region Containment queries

        /// <summary>
        /// Returns true when 'this' contains the 'other' 3d line segment with the given approximate comparer
        /// </summary>
        public bool ContainsSegment(LineSegment3 other, ref ApproximateComparer apx)
        {
            // Both endpoints lying on this segment is enough, since the segment is convex.
            return ContainsPoint(other.mStart, ref apx) && ContainsPoint(other.mEnd, ref apx);
        }

        /// <summary>
        /// Returns true when 'this' is contained in the 'other' 3d line segment with the given approximate comparer
        /// </summary>
        public bool ContainedInSegment(LineSegment3 other, ref ApproximateComparer apx)
        {
            return other.ContainsPoint(mStart, ref apx) && other.ContainsPoint(mEnd, ref apx);
        }

        /// <summary>
        /// Detects a partial overlap of parallel segments: one segment's endpoint lies strictly
        /// inside the other while its other endpoint lies outside it. E.g. this (0,0,0)-(4,0,0) and
        /// other (2,0,0)-(6,0,0) gives true, but other (1,0,0)-(3,0,0), lying wholly within, gives
        /// false.
        /// </summary>
        public bool HooksInSegment(LineSegment3 other, ref ApproximateComparer apx)
        {
            if (!IsParallelTo(other)) return false;
            return ContainsPointInside(other.mStart, ref apx) && !ContainsPoint(other.mEnd, ref apx) ||
                   ContainsPointInside(other.mEnd, ref apx) && !ContainsPoint(other.mStart, ref apx) ||
                   other.ContainsPointInside(mStart, ref apx) && !other.ContainsPoint(mEnd, ref apx) ||
                   other.ContainsPointInside(mEnd, ref apx) && !other.ContainsPoint(mStart, ref apx);
        }

        /// <summary>
        /// Returns true when 'this' 3d line segment contains the given 3d point with the given approximate comparer
        /// </summary>
        public bool ContainsPoint(Vect3 point, ref ApproximateComparer apx)
        {
            // A point lies on the segment when the distances to both ends add up to the length.
            // E.g. for (0,0,0)-(4,0,0), the point (1,0,0) gives 1+3 = 4 and true. The tolerance
            // applies to this sum, not to the distance off the line: a point 0.1 off the midpoint
            // gives about 4.005.
            double fullLength = Length;
            double l1 = Vect3.Distance(ref mStart, ref point);
            double l2 = Vect3.Distance(ref mEnd, ref point);
            double combinedLength = l1 + l2;
            return apx.Equals(fullLength, combinedLength);
        }

        public bool ContainsPointInside(Vect3 point, ref ApproximateComparer apx)
        {
            // Endpoints are excluded first, so only interior points give true.
            if (apx.Equals(ref point, ref mStart) || apx.Equals(ref point, ref mEnd))
            {
                return false;
            }
            return ContainsPoint(point, ref apx);
        }

        public bool ContainsPoint(Vect3 point, ref ApproximateComparer apx, out IntersectionInfo intersectionInfo)
        {
            // An endpoint match is reported as EndPointOnEndPoint before the length test runs, so
            // endpoints never get the PointOnLine result.
            if (apx.Equals(ref point, ref mStart) || apx.Equals(ref point, ref mEnd))
            {
                intersectionInfo = IntersectionInfo.EndPointOnEndPoint;
                return true;
            }
            bool retVal = ContainsPoint(point, ref apx);
            intersectionInfo = retVal ? IntersectionInfo.PointOnLine : IntersectionInfo.None;
            return retVal;
        }

        #endregion

        #region Cutting etc

        /// <summary>
        /// Clips this segment along the given plane.
        /// </summary>
        public bool CutByPlane(Plane3 pPlane, out LineSegment3 pCutLine)
        {
            // The normalized direction decides which side of the cut is kept.
            Vect3 creasVector = Vect3.Normalize(mEnd - mStart);
            Intersection intersection = IntersectionUtil.Intersect(pPlane, this);
            if (intersection.IntersectionType == IntersectionType.Point)
            {
                Vect3 intsPoint = intersection.GetVect3();
                // Keeps the piece on the plane normal's side. E.g. for plane z = 0 with normal +Z,
                // (0,0,-1)-(0,0,1) yields (0,0,0)-(0,0,1), and the reversed segment yields
                // (0,0,1)-(0,0,0).
                pCutLine = (pPlane.Normal * creasVector) >= 0 ? new LineSegment3(intsPoint, mEnd) : new LineSegment3(mStart, intsPoint);
                return true;
            }
            // Without a single intersection point, the start's side of the plane decides. The
            // offset from the plane's nearest point to the origin, dotted with the normal, gives
            // that side.
            bool startOnto = (this.mStart - pPlane.NearestPointToOrigo) * pPlane.Normal >= 0;
            if (startOnto)
            {
                // This instance itself is returned, not a copy, with false, meaning the segment
                // was not cut.
                pCutLine = this;
                return false;
            }
            // A segment entirely on the far side becomes a zero-length segment at the origin, with
            // true.
            pCutLine = new LineSegment3(Vect3.Zero, Vect3.Zero);
            return true;
        }

        /// <summary>
        /// Subtracts the overlap (length) of this segment with the given parallel segment.
        /// </summary>
        public LineSegment3 Subtract(LineSegment3 parallelSegment)
        {
            return Subtract(parallelSegment, ref ApproximateComparer.Default);
        }

        public LineSegment3 Transform(Matrix4x4 transform)
        {
            // The by-value and by-ref overloads compute the same result; both build a new segment
            // and leave this one unchanged.
            return new LineSegment3(transform.HomogeneTransform(Start), transform.HomogeneTransform(End));
        }

        public LineSegment3 Transform(ref Matrix4x4 transform)
        {
            return new LineSegment3(transform.HomogeneTransform(Start), transform.HomogeneTransform(End));
        }


        public LineSegment3 Subtract(LineSegment3 parallelSegment, ref ApproximateComparer apx)
        {
            // Non-parallel input throws before any endpoint is compared.
            if (!IsParallelTo(parallelSegment))
            {
                throw new ArgumentException("The specified 3D segment is not parallel to 'this segment'.",
                                            "parallelSegment");
            }
            // The first matching endpoint pair wins, in this order. The result runs from this
            // segment's unmatched end to the other's unmatched end. E.g. this (0,0,0)-(4,0,0)
            // minus (0,0,0)-(1,0,0) gives (4,0,0)-(1,0,0), length 3.
            if (apx.Equals(Start, parallelSegment.Start))
            {
                return new LineSegment3(End, parallelSegment.End);
            }
            if (apx.Equals(End, parallelSegment.Start))
            {
                return new LineSegment3(Start, parallelSegment.End);
            }
            if (apx.Equals(End, parallelSegment.End))
            {
                return new LineSegment3(Start, parallelSegment.Start);
            }
            if (apx.Equals(Start, parallelSegment.End))
            {
                return new LineSegment3(End, parallelSegment.Start);
            }
            // With no shared endpoint this same instance is returned unchanged.
            return this;
        }

        public void Revert()
        {
            // Swaps the endpoints in place, reversing DirectionVector while leaving Length, Center
            // and BoundingBox the same.
            Vect3 t = mStart;
            mStart = mEnd;
            mEnd = t;
        }

        #endregion

        #region Equals-like

        public bool Equals(LineSegment3 other)
        {
            return ApproximateEquals(other, ref ApproximateComparer.Default);
        }

        public bool ApproximateEquals(LineSegment3 other, ref ApproximateComparer apx)
        {
            // Either endpoint order counts as equal, so a segment equals its reversed copy.
            return apx.Equals(ref mStart, ref other.mStart) && apx.Equals(ref mEnd, ref other.mEnd) ||
                   apx.Equals(ref mEnd, ref other.mStart) && apx.Equals(ref mStart, ref other.mEnd);
        }

        public override bool Equals(object obj)
        {
            LineSegment3 ls = obj as LineSegment3;
            if (ls == null)
            {
                return false;
            }
            // Delegates to the approximate Equals with the default comparer.
            return ls.Equals(this);
        }

        public override int GetHashCode()
        {
            // XOR does not depend on operand order, so a segment and its reversed copy get the
            // same hash, matching Equals.
            return mStart.GetHashCode() ^ mEnd.GetHashCode();
        }

        #endregion

        #region Cloning and string conversion

        public override GeometricObject3 Clone()
        {
            // A new instance is built from the current endpoint values, so a later Revert or
            // setter call on either object does not affect the other.
            return new LineSegment3(mStart, mEnd);
        }

        public override String ToString()
        {
            return String.Format("[LineSegment3 {0} -> {1}]", mStart, mEnd);
        }

        #endregion
    }
}
