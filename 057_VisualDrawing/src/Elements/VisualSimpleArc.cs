/*
 * Models a circular arc as start, end and center points in the element's own space, plus a flag
 * for sweeping toward increasing angle. Radius, angles and sweep are all derived from those three
 * points on demand. Constructors take an explicit center, three points on the circle, or a chord
 * with a drag distance that builds the middle point and delegates. DrawImpl hands a GDI-style
 * start and sweep to the device. CollectSegmentation builds polylines through the shared
 * Drawing.RenderStack, pushing and popping in pairs, and the bounding box reuses it. Snap and pick
 * map the query point into the arc's space and test endpoints before the edge.
 */
using System;
using System.Collections.Generic;


using VisualDrawing.Graphics;

using Welnevan;
using Welnevan.AppFwExt;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using LineJoin = System.Drawing.Drawing2D.LineJoin;
using LineCap = System.Drawing.Drawing2D.LineCap;
using DashCap = System.Drawing.Drawing2D.DashCap;
using DashStyle = System.Drawing.Drawing2D.DashStyle;
using Bounds = Welnevan.Math.Geometry.AABB2;

namespace VisualDrawing.Elements {
	public abstract class VisualSimpleArc : VisualCurve {
		private const string Name = "Circular Arc";
		private const int MinSegmentCount = 12;
		private const int MaxSegmentCount = 64;
		/// <summary>
		/// Shared by every arc and written by the constructors and by each CollectSegmentation
		/// call, so it holds the value from the most recent arc that set it.
		/// </summary>
		private static int mSegmentCount;

		/// <summary>
		/// These are model-space points, before this element's transform. Start and end are kept
		/// distinct and equidistant from the center.
		/// </summary>
		protected Vect2 mStartVertex, mEndVertex, mCenter;
		/// <summary>
		/// True when the arc runs from start to end in the direction of increasing angle.
		/// </summary>
		protected bool mPositiveSweep;

		/// <summary>
		/// Parent-space endpoint: the model vertex mapped only by this element's own Transform.
		/// </summary>
		internal override Vect2 StartVertexParent { get { return Transform.HomogeneTransform(mStartVertex); } }
		internal override Vect2 EndVertexParent { get { return Transform.HomogeneTransform(mEndVertex); } }
		/// <summary>
		/// World endpoint, made by applying the parent transforms from a render-type stack on top
		/// of StartVertexParent.
		/// </summary>
		public override Vect2 GetStartVertex() {
			TransformationStack2d stack = new TransformationStack2d(TransformationStack2d.TransformationType.Render);
			PushParentTransforms(stack);
			return stack.Value.HomogeneTransform(StartVertexParent);
		}
		public override Vect2 GetEndVertex() {
			TransformationStack2d stack = new TransformationStack2d(TransformationStack2d.TransformationType.Render);
			PushParentTransforms(stack);
			return stack.Value.HomogeneTransform(EndVertexParent);
		}
		public override Vect2 GetStartVertex_MCS() { return StartVertexParent; }
		public override Vect2 GetEndVertex_MCS() { return EndVertexParent; }
		/// <summary>
		/// Turning the world start point about the world center by half the sweep lands on the
		/// arc's midpoint.
		/// </summary>
		public Vect2 GetMiddleVertex() { return Vect2.Rotate(GetStartVertex(), GetCenter(), SweepAngle / 2.0); }

		public Vect2 GetCenter() {
			var stack = new TransformationStack2d(TransformationStack2d.TransformationType.Render);
			PushParentTransforms(stack);
			// mCenter has no parent-space property like the vertices, so the own transform is
			// pushed here as well.
			stack.Push(ref mTransform);
			return stack.Value.HomogeneTransform(mCenter);
		}
		public Vect2 GetCenter_MCS() { return mCenter; }

		/// <summary>
		/// Measured in model space, so any scale in the transforms is not included.
		/// </summary>
		public double Radius { get { return Vect2.Distance(mCenter, mStartVertex); } }
		public bool IsPositiveSweep { get { return mPositiveSweep; } }
		public double StartAngle { get { return (mStartVertex - mCenter).Angle; } }
		/// <summary>
		/// For a negative sweep, the GDI arc starts at the end vertex and runs with the
		/// non-negative GdiSweepAngle back to the start, covering the same points.
		/// </summary>
		public double GdiStartAngle { get { return mPositiveSweep ? StartAngle : EndAngle; } }
		public double EndAngle { get { return (mEndVertex - mCenter).Angle; } }

		public double Height {
			get {
				// Signed distance from the chord's midpoint to the center pushed Radius along the
				// chord normal, positive for a positive sweep. For a half circle the midpoint is
				// the center, so the result is ±Radius.
				var line = new LineSegment2(GetStartVertex(), GetEndVertex());
				var trn = Matrix3x3.CreateTranslation(line.NormalVector * Radius * (mPositiveSweep ? -1 : 1));
				return Vect2.Distance(line.Middle, trn.HomogeneTransform(GetCenter())) * (mPositiveSweep ? 1 : -1);
			}
		}
		/// <summary>
		/// Signed radians, positive toward increasing angle. For example, start 0.5 and end 1.5
		/// give 1.0 for a positive sweep and −(2π − 1.0) ≈ −5.28 for a negative one. When start
		/// exceeds end, the positive case wraps through 2π.
		/// </summary>
		public double SweepAngle {
			get {
				if(StartAngle < EndAngle)
					return mPositiveSweep ? (EndAngle - StartAngle) : -((2 * Math.PI - EndAngle) + StartAngle);
				else
					return mPositiveSweep ? ((2 * Math.PI - StartAngle) + EndAngle) : -(StartAngle - EndAngle);
			}
		}
		/// <summary>
		/// Same magnitude as SweepAngle but never negative, so it pairs with GdiStartAngle.
		/// </summary>
		public double GdiSweepAngle {
			get {
				if(StartAngle < EndAngle)
					return mPositiveSweep ? (EndAngle - StartAngle) : ((2 * Math.PI - EndAngle) + StartAngle);
				else
					return mPositiveSweep ? ((2 * Math.PI - StartAngle) + EndAngle) : (StartAngle - EndAngle);
			}
		}
		/// <summary>
		/// Uses the sign convention of SweepAngle, but the branches test start &gt; end, so the two
		/// differ only when the angles are equal.
		/// </summary>
		public double GraphicsPathSweepAngle {
			get {
				if(StartAngle > EndAngle)
					return mPositiveSweep ? ((2 * Math.PI - StartAngle) + EndAngle) : (EndAngle - StartAngle);
				else
					return mPositiveSweep ? (EndAngle - StartAngle) : -((2 * Math.PI - EndAngle) + StartAngle);
			}
		}

		/// <summary>
		/// A changed value is clamped to [12, 64], so 5 becomes 12 and 100 becomes 64. Setting the
		/// current value does nothing.
		/// </summary>
		public static int SegmentCount {
			get { return mSegmentCount; }
			set {
				if(value != mSegmentCount)
					mSegmentCount = Math.Min(VisualSimpleArc.MaxSegmentCount, Math.Max(VisualSimpleArc.MinSegmentCount, value));
			}
		}

		protected VisualSimpleArc(Guid pId) : base(pId) { }
		protected VisualSimpleArc(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc,
			Vect2 pStartVertex, Vect2 pEndVertex, Vect2 pCenter, bool pPositiveSweep) : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc) {
				// The endpoints must lie on one circle within ApproximateComparer tolerance; the
				// sweep direction comes from the caller.
				if(!ApproximateComparer.Default.Equals(Vect2.Distance(pCenter, pStartVertex), Vect2.Distance(pCenter, pEndVertex)))
					throw new ArgumentException("Start and end vertex distance from center differ.");
				if(ApproximateComparer.Default.Equals(ref pStartVertex, ref pEndVertex))
					throw new ArgumentException("Start and end vertex must be different.");
				mStartVertex = pStartVertex; mEndVertex = pEndVertex; mCenter = pCenter; mPositiveSweep = pPositiveSweep;
				// This resets the shared static count for every arc.
				SegmentCount = MinSegmentCount;
		}
		protected VisualSimpleArc(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc,
			Vect2 pStartVertex, Vect2 pMiddleVertex, Vect2 pEndVertex) : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc) {
				if(ApproximateComparer.Default.Equals(ref pStartVertex, ref pMiddleVertex))
					throw new ArgumentException("Start and middle vertex must be different.");
				if(ApproximateComparer.Default.Equals(ref pStartVertex, ref pEndVertex))
					throw new ArgumentException("Start and end vertex must be different.");
				if(ApproximateComparer.Default.Equals(ref pMiddleVertex, ref pEndVertex))
					throw new ArgumentException("Middle and end vertex must be different.");
				// Offsets of the middle and end points from the start. The center is solved in
				// this relative frame and shifted back by mStartVertex below.
				double a = pMiddleVertex.x - pStartVertex.x, b = pMiddleVertex.y - pStartVertex.y,
					a1 = pEndVertex.x - pStartVertex.x, b1 = pEndVertex.y - pStartVertex.y;
				// Twice the cross product of the two offsets, so it is zero when the three points
				// are collinear.
				double d = 2 * (a * b1 - a1 * b);
				// Example: start (0,0), middle (1,1) and end (2,0) give a=1, b=1, a1=2, b1=0 and
				// d=−4. That yields cx=1 and cy=0, so the center is (1,0).
				double cx = ((a * a + b * b) * b1 - (a1 * a1 + b1 * b1) * b) / d;
				double cy = (-(a * a + b * b) * a1 + (a1 * a1 + b1 * b1) * a) / d;
				mStartVertex = pStartVertex; mEndVertex = pEndVertex;
				mCenter = new Vect2(cx, cy) + mStartVertex;
				double pMiddleVertexAngle = (pMiddleVertex - mCenter).Angle;
				// Positive when the middle point's angle lies between start and end going toward
				// increasing angle, wrapping round when start exceeds end. In the example, start
				// π, end 0 and middle π/2 give a negative sweep.
				if(StartAngle < EndAngle) mPositiveSweep = (StartAngle < pMiddleVertexAngle && pMiddleVertexAngle < EndAngle);
				else mPositiveSweep = (pMiddleVertexAngle > StartAngle || pMiddleVertexAngle < EndAngle);
				SegmentCount = MinSegmentCount;
			}

		/// <summary>
		/// pDrag sets how far the arc bulges from its chord. The middle point is the chord midpoint
		/// moved by −pDrag along the chord normal, and the three-point constructor does the rest. A
		/// drag of 0 makes the three points collinear.
		/// </summary>
		protected VisualSimpleArc(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc,
			Vect2 pStartVertex, Vect2 pEndVertex, double pDrag)
			: this(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStartVertex,
				Matrix3x3.CreateTranslation(new LineSegment2(pStartVertex, pEndVertex).NormalVector * -pDrag).HomogeneTransform(new LineSegment2(pStartVertex, pEndVertex).Middle),
				pEndVertex) {
		}

		public override void Set(VisualDrawingElement pElement) {
			base.Set(pElement);
			// The cast throws InvalidCastException unless pElement is a VisualSimpleArc.
			VisualSimpleArc arc = (VisualSimpleArc)pElement;
			mStartVertex = arc.mStartVertex;
			mEndVertex = arc.mEndVertex;
			mCenter = arc.mCenter;
			mPositiveSweep = arc.mPositiveSweep;
		}

		/// <summary>
		/// As VisualLine.Subdivide: pPoint is taken through the pick stack, then into this arc's
		/// frame and onto its circle; both successors keep the center and the sweep direction.
		/// </summary>
		public override List<VisualCurve> Subdivide(Vect2 pPoint) {
			Vect2 point = InverseTransform.HomogeneTransform(Drawing.PickStack.Value.HomogeneTransform(pPoint));
			// Projects onto the circle, so with center (0,0) and radius 2 a point at (3,0) becomes
			// (2,0), and both halves keep one radius.
			point = mCenter + Vect2.Normalize(point - mCenter) * Radius;
			VisualSimpleArc successor1 = (VisualSimpleArc)Clone();
			successor1.mEndVertex = point;
			VisualSimpleArc successor2 = (VisualSimpleArc)Clone();
			successor2.mStartVertex = point;
			return new List<VisualCurve> { successor1, successor2 };
		}

		protected internal override void CollectSegmentation(List<Vect2> vertices, double pDeviceZoom) {
			// Aims for about one segment per 10 device units of arc length, then the setter clamps
			// it. Radius 50, sweep π/2 and zoom 1 give 7, raised to 12; radius 200, sweep π and
			// zoom 2 give 125, cut to 64.
			SegmentCount = (int)(Radius * Math.Abs(SweepAngle) * pDeviceZoom / 10);
			// Drawing.RenderStack is shared, so this push and the next one must be matched by the
			// two pops at the end.
			Drawing.RenderStack.Push(ref mTransform);
			Matrix3x3 t = Matrix3x3.CreateTranslation(mCenter);
			Drawing.RenderStack.Push(ref t);
			// Points are made around the origin from StartAngle in equal steps. The inclusive loop
			// bound yields SegmentCount + 1 points, so the last one lands on the end angle.
			double arcPart = SweepAngle / SegmentCount;
			double arcAngleSum = StartAngle;
			double r = Radius;
			for(int i = 0; i <= SegmentCount; i++) {
				vertices.Add(Drawing.RenderStack.Value.HomogeneTransform(new Vect2(Math.Cos(arcAngleSum) * r, Math.Sin(arcAngleSum) * r)));
				arcAngleSum += arcPart;
			}
			Drawing.RenderStack.Pop();
			Drawing.RenderStack.Pop();
		}
		
		/// <summary>
		/// Same as the other overload, with rt applied last, after the center translation and the
		/// element and parent transforms, so it maps the points into device space.
		/// </summary>
		protected internal override void CollectSegmentation(List<Vect2> vertices, double pDeviceZoom, ref Matrix3x3 rt) {
			SegmentCount = (int)(Radius * Math.Abs(SweepAngle) * pDeviceZoom / 10);
			Drawing.RenderStack.Push(ref mTransform);
			Matrix3x3 t = Matrix3x3.CreateTranslation(mCenter);
			Drawing.RenderStack.Push(ref t);
			double arcPart = SweepAngle / SegmentCount;
			double arcAngleSum = StartAngle;
			double r = Radius;
			for(int i = 0; i <= SegmentCount; i++) {
				// rt is applied to the stacked result without being pushed, so it leaves the
				// shared stack untouched.
				vertices.Add(rt.HomogeneTransform(Drawing.RenderStack.Value.HomogeneTransform(new Vect2(Math.Cos(arcAngleSum) * r, Math.Sin(arcAngleSum) * r))));
				arcAngleSum += arcPart;
			}
			Drawing.RenderStack.Pop();
			Drawing.RenderStack.Pop();
		}

		public override void DrawImpl(VisualDrawingDevice pDevice) {
			Drawing.RenderStack.Push(ref mTransform);
			// The device draws an arc centered at the origin, so the center translation is folded
			// into the matrix ahead of the stacked and device transforms.
			Matrix3x3 t = Matrix3x3.CreateTranslation(mCenter) * Drawing.RenderStack.Value * pDevice.TransformToDevice;
			// The chosen resource reflects the selection, hover, group and selectable state.
			// SelectPreviousResource restores the earlier one after drawing.
			pDevice.SelectResource(mResource, mIsSelected, mHovering, mIsGrouped, !mIsSelectable);
			pDevice.DrawArc(Radius, Radius, GdiStartAngle, GdiSweepAngle, ref t);
			pDevice.SelectPreviousResource();
			Drawing.RenderStack.Pop();
		}

		public override void Move(Vect2 pDv, Hit pHit) { throw new Exception("The method or operation is not implemented."); }

		protected override SnapResult SnapImpl(Vect2 pPoint, double pSnapRange, VisualDrawingDevice pDevice) {
			// The query point is taken into model space, where the stored vertices live, and any
			// hit is mapped back by mTransform.
			Vect2 p = mInvTransform.HomogeneTransform(pPoint);
			Vect2 start = mStartVertex;
			Vect2 end = mEndVertex;
			Vect2 center = mCenter;
			Vect2[] vertices = new Vect2[] { start, end };
			// Endpoints are tested before the edge, start first, so a point near an end snaps to
			// that vertex.
			foreach(Vect2 vert in vertices)
				if((p - vert).NearZero(pSnapRange))
					return new SnapResult(mId, SnapType.Vertex, mTransform.HomogeneTransform(vert));
			Vect2 sp;
			// Built from the same start and sweep that DrawImpl passes to DrawArc, so the
			// projected span matches the drawn one.
			var arc = new Arc(center, Radius, GdiStartAngle, GdiSweepAngle);
			if(arc.ProjectPoint(p, out sp) && (p - sp).NearZero(pSnapRange))
				return new SnapResult(mId, SnapType.Edge, mTransform.HomogeneTransform(sp));
			return SnapResult.Null;
		}
		/// <summary>
		/// No line-constrained snapping is offered; this overload returns false for any input.
		/// </summary>
		protected override bool SnapImpl(Line2 pLine, Vect2 pTarget, double pSnapRange, ref Vect2 pSnapPoint) { return false; }

		protected override Hit PickImpl(Vect2 pPoint, VisualDrawingDevice pDevice) {
			Matrix3x3 toWorld = pDevice.TransformToWorld * Drawing.PickStack.Value;
			Vect2 p = toWorld.HomogeneTransform(pPoint);
			// The tolerance is a 2-unit x vector mapped without translation, which is two device
			// units expressed in the picking space.
			Vect2 two = toWorld.AffineTransformWithoutTranslation(new Vect2(2.0, 0.0));
			double two0 = two.Length;

			// End gizmos are checked before the edge, so a click near an end returns StartGismo or
			// EndGismo; null means nothing was hit.
			if((p - mStartVertex).NearZero(two0))
				return new Hit(this, Hit.Types.StartGismo);
			if((p - mEndVertex).NearZero(two0))
				return new Hit(this, Hit.Types.EndGismo);
			Vect2 sp;
			var arc = new Arc(mCenter, Radius, GdiStartAngle, GdiSweepAngle);
			if(arc.ProjectPoint(p, out sp) && (p - sp).NearZero(two0))
				return new Hit(this, Hit.Types.Edge);
			return null;
		}

		protected override void RecalculateBoundingBoxImpl() {
			List<Vect2> vertices = new List<Vect2>();
			// Zoom 1 sets the segment count, and the polyline passes through the render stack with
			// this element's transform pushed. The call also overwrites the shared SegmentCount.
			CollectSegmentation(vertices, 1.0);
			mBoundingBox = new AABB2(Vect2.MinCoords(vertices), Vect2.MaxCoords(vertices));
		}
		public override string ToString() { return Name; }

		public override void Accept(IVisualDrawingVisitor visitor) { visitor.Visit(this); }
	}
}
