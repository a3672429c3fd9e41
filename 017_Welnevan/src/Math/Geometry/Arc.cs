using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.DebugUtils;

namespace Welnevan.Math.Geometry
{
	/// <summary>
	/// Ein Kreisbogen.
	/// </summary>
	public class Arc : CircleBase, IEquatable<Arc>, IBoundedCurve2
	{				
		/// <summary>
		/// Anfangswinkel
		/// </summary>
		public double StartAngle { get; set; }
		
		/// <summary>
		/// Überstrichener Winkel.
		/// </summary>
		public double SweepAngle { get; set; }
		
		/// <summary>
		/// Gibt den Endwinkel zurück.
		/// </summary>
		public double EndAngle
		{
			get { return StartAngle + SweepAngle; }
		}

		/// <summary>
		/// Anfangswinkel in Grad.
		/// </summary>
		public double StartAngleDeg
		{
			get { return BaseMath.Rad2Deg(StartAngle); }
			set { StartAngle = BaseMath.Deg2Rad(value); }
		}
		
		/// <summary>
		/// Überstrichener Winkel in Grad.
		/// </summary>
		public double SweepAngleDeg
		{
			get { return BaseMath.Rad2Deg(SweepAngle); }
			set { SweepAngle = BaseMath.Deg2Rad(value); }
		}

        ICurve2 IBoundedCurve2.UnboundedCurve { get { return this.Circle; } }

        /// <summary>
        /// Gibt den referenzierten Kreis in Form eines Circle-Objekts zurueck.
        /// </summary>
        public Circle Circle
        {
            get
            {
                return new Circle(this.Center, this.Radius);
            }
        }

		/// <summary>
		/// Gibt das Winkelintervall zurück
		/// </summary>
		public Interval AngleInterval
		{
			get { return new Interval(this.StartAngle, this.StartAngle + this.SweepAngle); }
		}
		
		/// <summary>
		/// Startpunkt des Bogens.
		/// </summary>
		public Vect2 StartVect
		{
			get { return mCenter + new PolarCoords(StartAngle, mRadius).ToCartesian(); }
		}
		
		/// <summary>
		/// Endpunkt des Bogens.
		/// </summary>
		public Vect2 EndVect
		{
			get { return mCenter + new PolarCoords(EndAngle, mRadius).ToCartesian(); }
		}

		/// <summary>
		/// Drag (Wölbung) des Bogens.
		/// </summary>
		/// <remarks>
		/// Positive Wölbung -> Bogen nicht länger als Halbkreis. 
		/// Negative Wölbung -> Bogen Länger als Halbkreis. 
		///
		/// -!W! -> W
		/// -!W -> !W
		/// !W -> -!W
		/// !W! -> W
		/// </remarks>
		public double Drag
		{
			// Recovers the bulge height from the current geometry as the inverse of the
			// chord-and-drag constructor. The chord is built end to start, and the cross product
			// tells which side of it the center lies on. Center on that side: drag = distance + r.
			// Otherwise: drag = r - distance. Example: a half circle gives distance 0 and drag r.
			get 
            {
                LineSegment2 baseSeg = new LineSegment2(EndVect, StartVect);
                double baseSegDis = new Line2(baseSeg).Distance(mCenter);
                
                if (Vect2.Cross(baseSeg.DirectionVector, mCenter - baseSeg.End)>0d)
                {
                    return baseSegDis + mRadius;
                }
                else
                {
                    return mRadius - baseSegDis;
                }
            }
		}
		
		public override AABB2 BoundingBox
		{
			get 
			{
				throw new NotImplementedException();
			}
		}
		
		/// <summary>
		/// Basissegment
		/// </summary>
		public LineSegment2 BaseSegment
		{
			get 
			{
				return new LineSegment2(StartVect, EndVect);
			}
		}
		
		public Arc(Vect2 pCenter, double pRadius, double pStartAngle, double pSweepAngle) : base(pCenter, pRadius)
		{
			// Only a single turn is removed, so start angles of 4π or more, or negative ones, pass
			// through unnormalized.
			if (pStartAngle >= BaseMath.TwoPi)
			{
				pStartAngle -= BaseMath.TwoPi;
			}
			Expect.ShouldBeTrue(pSweepAngle >= 0.0, "Sweep angle must be >= 0");
			Expect.ShouldBeTrue(pSweepAngle <= BaseMath.TwoPi, "Sweep angle must be <= PI*2");
			StartAngle = pStartAngle;
			SweepAngle = pSweepAngle;
		}
		
		public Arc(CircleBase pCircle, double pStartAngle, double pSweepAngle) : this(pCircle.Center, pCircle.Radius, pStartAngle, pSweepAngle)
		{
		}
		
		public Arc(Arc pOther) : this(pOther.mCenter, pOther.mRadius, pOther.StartAngle, pOther.SweepAngle)
		{
		}
		
		/// <summary>
		/// Builds the arc from its chord and bulge height. A negative drag reverses the chord and
		/// uses the absolute value, so the sign picks which side of the chord the arc bulges to. A
		/// drag of zero divides by zero in the radius formula.
		/// </summary>
		public Arc(LineSegment2 baseSegment, double drag)
		{
			var seg = (LineSegment2)baseSegment.Clone();
			if (drag < 0.0)
			{
				seg.Revert();
				drag = -drag;
			}
			
			double halfLen = seg.Length / 2.0;
			
			// Radius from the sagitta relation r = (h² + c²) / (2h), where h is the drag and c is
			// half the chord. Example: chord length 4 and drag 2 give r = (4 + 4) / 4 = 2, which
			// is a half circle.
			mRadius = (drag*drag + halfLen*halfLen) * (1/2.0) / System.Math.Abs(drag);
			
			double dragOffset = mRadius - drag;
			Vect2 normal = seg.NormalVector;			
			// The center lies on the chord's perpendicular at distance r - drag from the chord
			// midpoint, on the side opposite the normal. With drag greater than r the offset turns
			// negative and the center crosses to the normal side.
			Vect2 center = (seg.Start + seg.End) * 0.5 - dragOffset * normal;
			mCenter = center;
			
			Vect2 p1 = seg.Start - mCenter;
			Vect2 p2 = seg.End - mCenter;
			// The arc runs counter-clockwise from the chord's end point to its start point, so the
			// start angle is taken from p2.
			StartAngle = p2.Angle;
	        SweepAngle = Vect2.EnclosingAngleCounterClockwise(p2, p1);					
		}
		
		public Arc(Vect2 baseSegStart, Vect2 baseSegEnd, double drag) : this(new LineSegment2(baseSegStart, baseSegEnd), drag)
		{
			
		}

		/// <summary>
		/// Keeps the end point that is not moved fixed, along with the line from it to the old
		/// center. A new circle is fitted through the fixed point and moveTo. The method returns
		/// null when no such circle exists, and throws if 'moved' is not an end point.
		/// </summary>
		public static Arc CreateByMovingPoint(Arc original, Vect2 moved, Vect2 moveTo)
		{
			Vect2 handlePoint;
			bool invertPolarity;
			if (original.StartVect.ApproximateEquals(ref moved))
			{
				handlePoint = original.EndVect;
				invertPolarity = false;
			}
			else if (original.EndVect.ApproximateEquals(ref moved))
			{
				handlePoint = original.StartVect;
				invertPolarity = true;
			}
            else
            {
                throw new ArgumentException("'moved' must be one of the edpoints of 'original' arc!");                
            }
		
			Line2 centerline = new Line2(handlePoint, original.Center - handlePoint);
			Vect2 centerlineNormal = centerline.NormalVector;
			
			Vect2 newTangentialLineDir = moveTo - handlePoint;
			// When the new point lies on the other side of the centerline normal, the arc's
			// orientation flips, so start and end swap roles below.
			if (Vect2.Cross(centerlineNormal, newTangentialLineDir) < 0d)
			{
				invertPolarity = !invertPolarity;
			}
			
			var newCircleQuery = Circle.FromCenterLineAndPoints(centerline, handlePoint, moveTo);
			if (newCircleQuery == null)
			{
				return null;
			}
			
			double startAng;
			double endAng;
			if (invertPolarity)
			{
				startAng = (handlePoint - newCircleQuery.Center).Angle;
				endAng = (moveTo - newCircleQuery.Center).Angle;
			}
			else
			{
				endAng = (handlePoint - newCircleQuery.Center).Angle;
				startAng = (moveTo - newCircleQuery.Center).Angle;
			}
			
			// Angles come back from Angle possibly in a different turn, so the end angle is raised
			// by one full turn to keep the sweep non-negative.
			if (endAng < startAng)
			{
				endAng += BaseMath.TwoPi;
			}
			double sweepAng = endAng - startAng;
			
			return new Arc(newCircleQuery.Center, newCircleQuery.Radius, startAng, sweepAng);
		}

        /// <summary>
        /// Creates a new Arc which has the same radius but different start and endpoints.
        /// </summary>
		public Arc Move(Vect2 startDest, Vect2 endDest)
		{
			Vect2 startMove = startDest - this.StartVect;
			Vect2 endMove = endDest - this.EndVect;
			
			Vect2 centerMove = (startMove+endMove) * 0.5; // center moves only as far as the average of start/end movements (so that the whole movement is minimal)
			Vect2 newCenter = mCenter + centerMove;
			
            var centerQuery = Circle.FromRadiusAndPoints(mRadius, startDest, endDest);
            if (centerQuery == null)
            {
                return null;
            }
            Circle centerForNewArc;
            // Two circles of the given radius pass through both destinations. The one whose center
            // is nearer the averaged center shift is kept, which keeps the arc on the same side as
            // before. Returns null when the points are more than two radii apart.
            if (Vect2.Distance(centerQuery[0].Center, newCenter) < Vect2.Distance(centerQuery[1].Center, newCenter))
            {
                centerForNewArc = centerQuery[0];
            }
            else
            {
                centerForNewArc = centerQuery[1];
            }
			Vect2 newStartVect = startDest - centerForNewArc.Center;
			Vect2 newEndVect = endDest - centerForNewArc.Center;
			
			double newStartAngle = newStartVect.Angle;
			double newEndAngle = newEndVect.Angle;
			
			if (newEndAngle < newStartAngle)
			{
				newEndAngle += BaseMath.TwoPi;
			}
			double newSweepAngle = newEndAngle - newStartAngle;
						
			return new Arc(centerForNewArc, newStartAngle, newSweepAngle);
		}
		
		/// <summary>
		/// Returns a copy of the other apex of the arc.
		/// </summary>
		public Vect2 OppositeApex(Vect2 pApex)
		{
			Vect2 os = this.StartVect;
			Vect2 oe = this.EndVect;
			if (os.ApproximateEquals(pApex))
			{
				return oe;
			}
			else if (oe.ApproximateEquals(pApex))
			{
				return os;
			}
			else
			{
				throw new ArgumentException("Not an apex of the arc!", "pApex");
			}
		}
		
		public override string ToString()
		{
			return string.Format("[Arc center={0} StartAngle={3} SweepAngle={4} StartVect={1} EndVect={2}]", this.mCenter, this.StartVect, this.EndVect, this.StartAngle, this.SweepAngle);
		}

		/// <summary>
		/// Returns true if pPoint is part of the Arc.
		/// </summary>
		/// <param name="pPoint">The point to be tested.</param>
		public override bool ContainsPoint(Vect2 pPoint)
		{
			if (this.IsInSweepAngle(pPoint))
			{
				return ApproximateComparer.Default.Equals(mRadius, (pPoint - mCenter).Length);
			}
			else
			{
				return false;
			}
		}
		
		public override bool CurveContainsPoint(Vect2 point, ref ApproximateComparer apx)
		{
			// End points are accepted before the sweep test so tolerance at the boundary never
			// rejects them.
			if (apx.Equals(ref point, this.StartVect) || apx.Equals(ref point, this.EndVect)) // Arc may be closed only in endpoints
			{
				return true;
			}
			if (!this.IsInSweepAngle(point))
			{
				return false;
			}
			return apx.Equals(mRadius, Vect2.Distance(point, mCenter));
		}

		/// <summary>
		/// Gibt den Abstand des Bogens von einem Punkt zurück. 
		/// </summary>
		/// <param name="pPoint">Der Punkt vom dem der Abstand bestimmt werden soll.</param>
		public override double Distance(Vect2 pPoint)
		{
			// Outside the sweep, the nearest point of the arc is one of its end points, not the
			// circle.
			if (!this.IsInSweepAngle(pPoint))
			{
				return System.Math.Min(Vect2.Distance(pPoint, StartVect), Vect2.Distance(pPoint, EndVect));
			}
			else
			{
				return this.Circle.Distance(pPoint);
			}
		}

		/// <summary>
		/// Gibt den quadratischen Abstand des Bogens von einem Punkt zurück.
		/// </summary>
		/// <param name="pPoint">Der Punkt vom dem der Abstand bestimmt werden soll.</param>
		public override double SquaredDistance(Vect2 pPoint)
		{
			if (!this.IsInSweepAngle(pPoint))
			{
				return System.Math.Min(Vect2.SquaredDistance(pPoint, StartVect), Vect2.SquaredDistance(pPoint, EndVect));
			}
			else
			{
				return this.Circle.SquaredDistance(pPoint);
			}
		}
		
		/// <summary>
		/// If the given point is projected onto the Arc using the center of the Arc as reference this function returns the projection point. 
		/// If the projection point isn't part of the Arc it returns false.
		/// </summary>
		/// <param name="pPoint">The point that should be projected onto Arc.</param>
		/// <param name="pProjectedPoint">Returns the projection of pPoint.</param>
		/// <returns>True if the projection of pPoint is part of the Arcs edges.</returns>
		public bool ProjectPoint(Vect2 pPoint, out Vect2 pProjectedPoint)
		{
			double ang = Vect2.GetAngle(pPoint - mCenter);
			pProjectedPoint = this.PointAtAngle(ang);
			return this.IsInSweepAngle(ang);
		}
		
		public override bool Snap(Vect2 pPoint, double eps, out Vect2 snapPoint)
		{
			// zu 3. Wenn Projektionspunkt in der Bogensegmentmenge liegt, dann gib ihn zurück.
			if (this.IsInSweepAngle(pPoint))
			{
				return this.Circle.Snap(pPoint, eps, out snapPoint);
			}
			// zu 4. sonst nach dem nächsten Endpunkt suchen.
			else
			{
				Vect2 sv = StartVect;
				Vect2 ev = EndVect;
				double sd = Vect2.Distance(pPoint, sv);
				double ed = Vect2.Distance(pPoint, ev);
				// Ties between both end points snap to neither.
				if (sd < eps && sd < ed)
				{
					snapPoint = sv;
					return true;
				}
				else if (ed < eps && ed < sd)
				{
					snapPoint = ev;
					return true;
				}
				else
				{
					snapPoint = default(Vect2);
					return false;
				}
			}
		}
		
		public override GeometricObject2 Clone()
		{
			return new Arc(mCenter, mRadius, StartAngle, SweepAngle);
		}
		
		public override void Transform(ref Matrix3x3 trans)
		{
			Vect2 transStart = trans.HomogeneTransform(this.Start);
			Vect2 transEnd = trans.HomogeneTransform(this.End);
			
			// Only the two end points are transformed and the arc is rebuilt from them with the
			// negated drag. That negation compensates for the reversed chord direction used in
			// Drag. The radius follows the transformed chord, so non-uniform scaling does not
			// yield an elliptical result.
			var arc = new Arc(transStart, transEnd, -this.Drag);
			
			this.mCenter = arc.mCenter;
			this.mRadius = arc.mRadius;
			this.StartAngle = arc.StartAngle;
			this.SweepAngle = arc.SweepAngle;
		}
		
		public List<Vect2> SortPointsOnArc(IEnumerable<Vect2> pPoints)
		{
			var l = new List<Vect2>(pPoints);
			// The comparer starts slightly before StartAngle so a point exactly at the start sorts
			// first instead of last after rounding.
			l.Sort(new Vect2.CounterClockwiseComparer(StartAngle-2e-05, mCenter));
			return l;
		}
		
		/// <summary>
		/// If the given point is projected onto the Arc the given projection point pPoint has to be part of the Arc!
		/// </summary>
		/// <param name="pPoint">Point that part of the Arc edges.</param>
		public void Subdivide(Vect2 pPoint, out Arc arc1, out Arc arc2)
		{
			// Ang ist der aktuelle Winkel zu pPoint.
			double ang = (pPoint - mCenter).Angle;
			
			if (ang < StartAngle)
			{
				ang += BaseMath.TwoPi;
			}
			
			// The comparison is strict, so a point at either end point throws instead of yielding
			// an empty sub-arc.
			if (StartAngle < ang && ang < StartAngle+SweepAngle)
			{
				// Erzeuge 2 neue Bögen.
				arc1 = new Arc(mCenter, mRadius, StartAngle, ang-StartAngle);
				arc2 = new Arc(mCenter, mRadius, ang, StartAngle+SweepAngle-ang);
			}
			else
			{
				throw new Exception("Point is not inside Arc!");
			}
		}
		
		/// <summary>
		/// The part of the arc between two of its points, in the arc's direction; the points may come
		/// in either order.
		/// </summary>
		public Arc SubArc(Vect2 pPoint1, Vect2 pPoint2)
		{
			double ang1 = AngleFromStart(pPoint1);
			double ang2 = AngleFromStart(pPoint2);
			if (ang2 < ang1)
			{
				double tmp = ang1;
				ang1 = ang2;
				ang2 = tmp;
			}
			return new Arc(mCenter, mRadius, StartAngle + ang1, ang2 - ang1);
		}

		private double AngleFromStart(Vect2 pPoint)
		{
			double ang = ((pPoint - mCenter).Angle - StartAngle) % BaseMath.TwoPi;
			return ang < 0 ? ang + BaseMath.TwoPi : ang;
		}

		public List<Arc> Subdivide(IEnumerable<Vect2> pPoints, bool pNeedSortPoints)
		{
			List<Vect2> points;
			if (pNeedSortPoints)
			{
				points = this.SortPointsOnArc(pPoints);
			}
			else
			{
				points = new List<Vect2>(pPoints);
			}
			
			var angs = new List<double>();
			
			double end = this.StartAngle + this.SweepAngle;
			
			foreach (Vect2 pt in points)
			{
				double ang = (pt - mCenter).Angle;
				if (ang < this.StartAngle)
				{
					ang += BaseMath.TwoPi;
				}
				if (ApproximateComparer.Default.IsLessOrEqual(this.StartAngle, ang) && ApproximateComparer.Default.IsLessOrEqual(ang, end))
				{
					angs.Add(ang);
				} 
			}
			
			// StartAngle and the end angle bracket the sorted cut angles. Pieces with
			// approximately zero sweep, for example from cut points at an end or duplicates, are
			// dropped. Points must already be in counter-clockwise order when pNeedSortPoints is
			// false.
			angs.Insert(0, StartAngle);
			angs.Add(end);
			
			var arcs = new List<Arc>(angs.Count);
			for (int i = 0; i < angs.Count-1; ++i)
			{
				double sweep = angs[i+1]-angs[i];
				if (!ApproximateComparer.Default.IsZero(sweep))
				{
					arcs.Add(new Arc(mCenter, mRadius, angs[i], sweep));
				}
			}
			
			return arcs;
		}
		
		/// <summary>
		/// Teil den Bogen in n Teilbögen.
		/// </summary>
		/// <param name="n">Anzahl der Teilbögen.</param>
		public List<Arc> Subdivide(int n)
		{
			// n must be positive. Zero yields an infinite step and an empty list.
			double equalLength = SweepAngle/n;
			var l = new List<Arc>();
			double angle = StartAngle;
			for (int i = 0; i < n; ++i)
			{
				l.Add(new Arc(mCenter, mRadius, angle, equalLength));
				angle += equalLength;
			}
			return l;
		}
		
		public int GetSegmentationCountByMinimalLength(double pMinimalSubdivisionSegmentLength)
		{
			int c = 1;
			double sweep = SweepAngle;
			double rad = mRadius;
			// Chord of the whole arc is 2r·sin(sweep/2). The loop raises c until each piece's
			// chord falls below the limit, then steps back one, so pieces stay at least that long.
			// Example: r = 1, half circle, limit 0.8 gives chords 2, 1.414, 1, 0.765, so c = 3.
			double maxSecLen = System.Math.Sin(sweep/2.0)*2*rad;
			while (maxSecLen > pMinimalSubdivisionSegmentLength)
			{
				++c;
				maxSecLen = System.Math.Sin((sweep/(2.0*c)))*2*rad;
			}
			if (c>1) --c;
			return c;
		}

		/// <summary>
		/// True wenn ang in SweepAngle.
		/// </summary>
		/// <param name="ang">Der zu testende Winkel.</param>
		public bool IsInSweepAngle(double ang)
		{
            // Tests a point on a unit circle around the center. Only its direction matters for the
            // sweep, apart from the end-point shortcut, which compares with the actual arc radius.
            return IsInSweepAngle(new Vect2(System.Math.Cos(ang), System.Math.Sin(ang)) + mCenter);
		}
		
		/// <summary>
		/// True wenn vec am Kreisbogen ist.
		/// </summary>
		/// <param name="vec">Der zu testende Punkt</param>
		public bool IsInSweepAngle(Vect2 vec)
		{
			if (StartVect.ApproximateEquals(ref vec) || EndVect.ApproximateEquals(ref vec))
			{
				return true;
			}
			// Winkel zu vec bestimmen
			double ang = (vec - mCenter).Angle;
            // Angles below StartAngle are lifted by one turn so arcs crossing angle zero compare
            // as one interval.
            if (ang < StartAngle)
            {
                ang += BaseMath.TwoPi;
            }
            return ApproximateComparer.Default.IsLessOrEqual(StartAngle, ang) && ApproximateComparer.Default.IsLessOrEqual(ang, StartAngle+SweepAngle);
		}
		
		public bool Equals(Arc other)
		{
			// Exact comparison, matching GetHashCode. Use ApproximateEquals for tolerance-based
			// checks.
			return other != null && mCenter.EqualsExactly(ref other.mCenter) && mRadius == other.mRadius && StartAngle == other.StartAngle && SweepAngle == other.SweepAngle;
		}
		
		public override bool Equals(object obj)
		{
			var a = obj as Arc;
			return a!=null && a.Equals(this);
		}
		
		public override int GetHashCode()
		{
			return HashCodeUtil.Hash(mRadius, StartAngle, SweepAngle, mCenter.x, mCenter.y);
		}
		
		public bool IsOnSameCircle(Arc other)
		{
			return ApproximateComparer.Default.Equals(ref mCenter, ref other.mCenter) && ApproximateComparer.Default.Equals(mRadius, other.mRadius);
		}
		
		public static Arc Union(Arc arc1, Arc arc2)
		{
			Arc start, end;
			
			double arc1EndAng = arc1.EndAngle;
			// End angles are folded into a single turn so an arc crossing zero can be compared
			// with the other arc's start. The arcs must overlap or touch, otherwise the method
			// throws.
			if (arc1EndAng >= BaseMath.TwoPi)
			{
				arc1EndAng-= BaseMath.TwoPi;
			}
			
			double arc2EndAng = arc2.EndAngle;
			if (arc2EndAng >= BaseMath.TwoPi)
			{
				arc2EndAng-= BaseMath.TwoPi;
			}
			
            if (!arc1.IsInSweepAngle(arc2.StartAngle) && !arc2.IsInSweepAngle(arc1.StartAngle))
            {
                throw new Exception("No intersection between arcs!");
            }
            if (ApproximateComparer.Default.IsLessOrEqual(arc2.StartAngle, arc1EndAng))
            {
                start = arc1;
                end = arc2;
            }
            else if (ApproximateComparer.Default.IsLessOrEqual(arc1.StartAngle, arc2EndAng))
            {
                start = arc2;
                end = arc1;
            }
            else
            {
                throw new Exception("No intersection between arcs!");
			}
			
            double endStart, endEnd;
            // If the first arc wraps past a full turn and the second starts below it, the second
            // is shifted one turn up so both lie on one continuous angle range.
            if (start.EndAngle >= BaseMath.TwoPi && end.StartAngle < BaseMath.TwoPi)
            {
                endStart = end.StartAngle + BaseMath.TwoPi;
                endEnd = end.EndAngle + BaseMath.TwoPi;
            }
            else
            {
                endStart = end.StartAngle;
                endEnd = end.EndAngle;
            }

            arc1EndAng = start.EndAngle;
            arc2EndAng = endEnd;
			
			double globStart = System.Math.Min(start.StartAngle, endStart);
			double globEnd = System.Math.Max(arc1EndAng, arc2EndAng); 
			if (globEnd <= globStart)
			{
				globEnd += BaseMath.TwoPi;
			}
			
			return new Arc(arc1.Circle, globStart, globEnd - globStart);
		}
		
		public Arc Arrange(Vect2 start, Vect2 end, double eps=1e-05)
		{
			// Drag is negated when start coincides with this arc's start, which keeps the bulge on
			// the same side after the end points move.
			int dir = BaseMath.NearZero(start - this.Start, eps) ? -1 : 1;
			return new Arc(start, end, dir * this.Drag);
		}
		
		IBoundedCurve2 IBoundedCurve2.TryMerge(IBoundedCurve2 other, ref ApproximateComparer apx)
		{
			throw new NotImplementedException();
		}

		public Vect2 Start
		{
			get { return StartVect; }
		}

		public Vect2 End
		{
			get { return EndVect; }
		}

		public override Intersection Intersect(ICurve2 other, ref ApproximateComparer apx)
		{
			return other.Intersect(this, ref apx);
		}

		public override Intersection Intersect(LineSegment2 segment, ref ApproximateComparer apx)
		{
			return IntersectionUtil.Intersect(this, segment, ref apx);
		}

		public override Intersection Intersect(Line2 line, ref ApproximateComparer apx)
		{
			return IntersectionUtil.Intersect(this, line, ref apx);
		}

		public override Intersection Intersect(Ray2 ray, ref ApproximateComparer apx)
		{
			return IntersectionUtil.Intersect(this, ray);
		}

		public override Intersection Intersect(Circle circle, ref ApproximateComparer apx)
		{
			return circle.Intersect(this, ref apx);
		}

		public override Intersection Intersect(Arc arc, ref ApproximateComparer apx)
		{
			return IntersectionUtil.Intersect(this, arc);
		}
		
		public override bool ApproximateEquals(ICurve2 other)
		{
			return ApproximateEquals(other, ref ApproximateComparer.Default);
		}

		public override bool ApproximateEquals(ICurve2 other, ref ApproximateComparer apx)
		{
			Arc arc = other as Arc;			
			return arc != null && 
				apx.Equals(mCenter, arc.mCenter) && 
				apx.Equals(mRadius, arc.mRadius) && 
				AnglesApproximateEquals(arc);
		}
		
		private bool AnglesApproximateEquals(Arc other)
		{
			return ApproximateComparer.LargeTolerance.Equals(StartAngle, other.StartAngle) && 
				ApproximateComparer.LargeTolerance.Equals(SweepAngle, other.SweepAngle);				
		}
	}
}
