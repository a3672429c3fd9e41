/*
 * Elliptical arc element: an axis-aligned ellipse about a center with two radii, stored as a start
 * angle and a sweep angle. The public angles are polar angles of points on the ellipse.
 * RecalcCircleAngles turns them into the parametric angles that vertex evaluation, segmentation,
 * picking and snapping use, and each public setter that changes radii or angles calls it and
 * invalidates the bounding box. A negative sweep given at construction is stored as a positive one
 * with mSwapped set, which exchanges the start and end vertices. The center lives in the
 * translation of Transform, kept in step by UpdateGeometry, and drawing and bounds both go through
 * the sampled segmentation.
 */
using System;
using System.Collections.Generic;
using VisualDrawing.Graphics;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;


namespace VisualDrawing.Elements
{

    public abstract class VisualEllipticalArc : VisualCurve
    {
        private const string Name = "Elliptical Arc";
        /// <summary>
        /// Bounds applied by the SegmentCount setter; any requested count is clamped to [12, 64].
        /// </summary>
        private const int MinSegmentCount = 12;
        private const int MaxSegmentCount = 64;
        private const double PI2 = 2 * Math.PI;
        /// <summary>
        /// Static, so one count is shared by all arcs and overwritten by each CollectSegmentation
        /// call; it reads 0 until first set.
        /// </summary>
        private static int mSegmentCount;

        /// <summary>
        /// Center in the parent frame, which is also the translation of Transform; the two radii
        /// are kept positive by the constructor and setters.
        /// </summary>
        protected Vect2 mCenter;
        protected double mXRadius;
        protected double mYRadius;
        /// <summary>
        /// Parametric angles in radians, derived by RecalcCircleAngles; points are evaluated as
        /// (mXRadius*cos t, mYRadius*sin t) with t running from mStartAngle over mSweepAngle.
        /// </summary>
        protected double mStartAngle;
        protected double mSweepAngle;
        /// <summary>
        /// Polar angles in radians of the arc's ends as seen on the ellipse, exposed by StartAngle
        /// and SweepAngle; these are the source the parametric pair is derived from.
        /// </summary>
        protected double mStartAngleEllipse;
        protected double mSweepAngleEllipse;
        /// <summary>
        /// True when the arc was given with a negative sweep: the stored angles run upward from the
        /// given end, and the start and end vertex properties exchange their points.
        /// </summary>
        protected bool mSwapped;

        public double StartAngle
        {
            get { return mStartAngleEllipse; }
            set
            {
                mStartAngleEllipse = value;
                // One wrap only: a value in (-2π, 4π) lands in [0, 2π], for example -π/2 becomes
                // 3π/2.
                if (mStartAngleEllipse < 0) { mStartAngleEllipse += PI2; }
                if (mStartAngleEllipse > PI2) { mStartAngleEllipse -= PI2; }
                // Rederives the parametric angles from the new polar start before the bounds are
                // invalidated.
                RecalcCircleAngles();
                InvalidateBoundingBox();
            }
        }

        public double SweepAngle
        {
            get { return mSweepAngleEllipse; }
            set
            {
                mSweepAngleEllipse = value;
                // Same one-turn wrap as StartAngle, so a sweep of -π/2 is stored as 3π/2, running
                // the other way round the ellipse.
                if (mSweepAngleEllipse < 0) { mSweepAngleEllipse += PI2; }
                if (mSweepAngleEllipse > PI2) { mSweepAngleEllipse -= PI2; }
                RecalcCircleAngles();
                InvalidateBoundingBox();
            }
        }

        public Vect2 Center
        {
            get
            {
                // The getter maps the stored parent-frame center through the render-type stack of
                // parent transforms; the setter maps the given point through the pick-type stack
                // before storing it.
                TransformationStack2d transform = new TransformationStack2d(TransformationStack2d.TransformationType.Render);
                PushParentTransforms(transform);
                return transform.Value.HomogeneTransform(mCenter);
            }
            set
            {
                TransformationStack2d transform = new TransformationStack2d(TransformationStack2d.TransformationType.Pick);
                PushParentTransforms(transform);
                mCenter = transform.Value.HomogeneTransform(value);
                // Rebuilds Transform so its translation is the new center; radii and angles are
                // unchanged.
                UpdateGeometry(GeometryChange.Semantic);
                InvalidateBoundingBox();
            }
        }

        public double XRadius
        {
            get { return mXRadius; }
            set
            {
                // Positivity is tested with ApproximateComparer, and a rejected value leaves the
                // arc unchanged.
                if (!ApproximateComparer.Default.IsPositive(value))
                {
                    throw new Exception("XRadius must be greater than zero.");
                }
                mXRadius = value;
                // RecalcCircleAngles divides by both radii, so the parametric angles change with
                // the aspect ratio even though the polar angles stay.
                RecalcCircleAngles();
                InvalidateBoundingBox();
            }
        }

        public double YRadius
        {
            get { return mYRadius; }
            set
            {
                if (!ApproximateComparer.Default.IsPositive(value))
                {
                    throw new Exception("YRadius must be greater than zero.");
                }
                mYRadius = value;
                RecalcCircleAngles();
                InvalidateBoundingBox();
            }
        }

        public override Vect2 GetStartVertex()
        {
            // The parent-frame point StartVertexParent is mapped through the render-type stack of
            // parent transforms.
            TransformationStack2d transform = new TransformationStack2d(TransformationStack2d.TransformationType.Render);
            PushParentTransforms(transform);
            return transform.Value.HomogeneTransform(StartVertexParent);
        }

        public override Vect2 GetEndVertex()
        {
            TransformationStack2d transform = new TransformationStack2d(TransformationStack2d.TransformationType.Render);
            PushParentTransforms(transform);
            return transform.Value.HomogeneTransform(EndVertexParent);
        }

        public override Vect2 GetStartVertex_MCS()
        {
            // Unlike GetStartVertex, no parent transforms are applied; the point stays in this
            // element's parent frame.
            return StartVertexParent;
        }

        public override Vect2 GetEndVertex_MCS()
        {
            return EndVertexParent;
        }

        internal override Vect2 StartVertexParent
        {
            // Model point mapped by Transform, whose translation is mCenter, into the parent
            // frame.
            get { return Transform.HomogeneTransform(StartVertexModel); }
        }

        internal override Vect2 EndVertexParent
        {
            get { return Transform.HomogeneTransform(EndVertexModel); }
        }

        protected Vect2 StartVertexModel
        {
            get
            {
                // Point at the parametric start, or at the parametric end when mSwapped, so the
                // vertex matches the direction the arc was given in. Example: built with start 90°
                // and sweep -60° on a circle of radius 1, this returns the point at 90°, which is
                // the stored end.
                if (!mSwapped)
                {
                    return new Vect2(mXRadius * Math.Cos(mStartAngle), mYRadius * Math.Sin(mStartAngle));
                }
                else
                {
                    double endAngle = mStartAngle + mSweepAngle;
                    return new Vect2(mXRadius * Math.Cos(endAngle), mYRadius * Math.Sin(endAngle));
                }
            }
        }

        protected Vect2 EndVertexModel
        {
            get
            {
                // Mirror of StartVertexModel: the parametric end, or the stored start when
                // mSwapped.
                if (!mSwapped)
                {
                    double endAngle = mStartAngle + mSweepAngle;
                    return new Vect2(mXRadius * Math.Cos(endAngle), mYRadius * Math.Sin(endAngle));
                }
                else
                {
                    return new Vect2(mXRadius * Math.Cos(mStartAngle), mYRadius * Math.Sin(mStartAngle));
                }
            }
        }

        protected Vect2 StartVertexModelCircle
        {
            get
            {
                if (!mSwapped)
                {
                    return new Vect2(mXRadius * Math.Cos(mStartAngle), mYRadius * Math.Sin(mStartAngle));
                }
                else
                {
                    double endAngle = mStartAngle + mSweepAngle;
                    return new Vect2(Math.Cos(endAngle), Math.Sin(endAngle));
                }
            }
        }

        protected Vect2 EndVertexModelCircle
        {
            get
            {
                if (!mSwapped)
                {
                    double endAngle = mStartAngle + mSweepAngle;
                    return new Vect2(Math.Cos(endAngle), Math.Sin(endAngle));
                }
                else
                {
                    return new Vect2(mXRadius * Math.Cos(mStartAngle), mYRadius * Math.Sin(mStartAngle));
                }
            }
        }

        public static int SegmentCount
        {
            get { return mSegmentCount; }
            set 
            {
                if (value != mSegmentCount)
                {
                    // Clamps to [12, 64]: a request of 16 stays 16, 200 becomes 64 and 5 becomes
                    // 12. Setting the current value again skips the clamp.
                    mSegmentCount = Math.Min(MaxSegmentCount, Math.Max(MinSegmentCount, value));
                }
            }
        }
      
        protected VisualEllipticalArc(Guid pId)
            : base(pId)
        {
        }

        protected VisualEllipticalArc(Guid pId,
                                       Guid pLayerId,
                                       int pDrawingPriority,
                                       VisualDrawingElement pParent,
                                       Matrix3x3 pTransform,
                                       VisualGraphicsResource pRsc,
                                       Vect2 pCenter,
                                       double pXRadius,
                                       double pYRadius,
                                       double pStartAngle,
                                       double pSweepAngle)
            : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
        {
            // Both radii must be positive before anything is stored, because RecalcCircleAngles
            // below divides by them.
            if (!ApproximateComparer.Default.IsPositive(pXRadius))
            {
                throw new ArgumentOutOfRangeException("pXRadius", "pXRadius must be greater than 0.");
            }
            if (!ApproximateComparer.Default.IsPositive(pYRadius))
            {
                throw new ArgumentOutOfRangeException("pYRadius", "pYRadius must be greater than 0.");
            }

            mCenter = pCenter;
            mXRadius = pXRadius;
            mYRadius = pYRadius;
            // A negative sweep becomes a positive one starting at the given end: start 90° with
            // sweep -60° is stored as start 30° with sweep 60° and mSwapped set.
            mSwapped = pSweepAngle < 0;

            double startAngleEllipse = mSwapped ? pStartAngle + pSweepAngle : pStartAngle;
            // Angles arrive in degrees; one turn is added to a negative start, so start 10° with
            // sweep -30° becomes 340°.
            if (startAngleEllipse < 0) { startAngleEllipse += 360; }
            double sweepAngleEllipse = mSwapped ? -pSweepAngle : pSweepAngle;
            mStartAngleEllipse = BaseMath.Deg2Rad(startAngleEllipse);
            mSweepAngleEllipse = BaseMath.Deg2Rad(sweepAngleEllipse);
            if (mSweepAngleEllipse < 0) { mSweepAngleEllipse += PI2; }

            // Needs the radii and polar angles set just above; it fills mStartAngle and
            // mSweepAngle.
            RecalcCircleAngles();

            // Builds Transform with mCenter as its translation, so the arc's model frame is
            // centred on the ellipse.
            UpdateGeometry(GeometryChange.Semantic);

            // Hot spots are given in model coordinates at the parametric start and end.
            AddHotSpot(new VisualHotSpot(new Vect2(Math.Cos(mStartAngle) * mXRadius, Math.Sin(mStartAngle) * mYRadius)));
            AddHotSpot(new VisualHotSpot(new Vect2(Math.Cos(mStartAngle + mSweepAngle) * mXRadius, Math.Sin(mStartAngle + mSweepAngle) * mYRadius)));
        }

        /// <summary>
        /// Converts the polar end angles into parametric ones: the unit direction at the polar
        /// angle, divided by the radii, points along the parametric angle t whose ellipse point
        /// lies on that ray. Example: radii 2 and 1 with polar 45° give (0.707, 0.707), then
        /// (0.354, 0.707), whose angle is about 63.4°; (2*cos 63.4°, sin 63.4°) is about (0.894,
        /// 0.894), which lies at 45°.
        /// </summary>
        private void RecalcCircleAngles()
        {
            Vect2 startPoint = new Vect2(Math.Cos(mStartAngleEllipse), Math.Sin(mStartAngleEllipse));
            startPoint.x /= mXRadius;
            startPoint.y /= mYRadius;
            mStartAngle = startPoint.Angle;
            // A start that comes out as a full turn is folded to 0; otherwise almost every end
            // angle would fall in [0, start] and gain an extra turn.
            if (ApproximateComparer.Default.Equals(mStartAngle, PI2)) { mStartAngle = 0; }
            Vect2 endPoint = new Vect2(Math.Cos(mStartAngleEllipse + mSweepAngleEllipse), Math.Sin(mStartAngleEllipse + mSweepAngleEllipse));
            endPoint.x /= mXRadius;
            endPoint.y /= mYRadius;
            double endAngle = endPoint.Angle;
            // A full turn is added to an end angle that lies in [0, start], so that the sweep comes
            // out positive: start 300° with sweep 90° ends at 30°, which becomes 390°.
            if (ApproximateComparer.Default.InInterval(endAngle, 0.0, mStartAngle)) { endAngle += PI2; }
            mSweepAngle = endAngle - mStartAngle;
            if (mSweepAngle > PI2) { mSweepAngle -= PI2; }
        }

        /// <summary>
        /// As VisualLine.Subdivide: pPoint is taken through the pick stack into this arc's frame,
        /// and the arc is split at the point's polar angle; the successors follow the curve's
        /// direction.
        /// </summary>
        public override List<VisualCurve> Subdivide(Vect2 pPoint)
        {
            Vect2 point = InverseTransform.HomogeneTransform(Drawing.PickStack.Value.HomogeneTransform(pPoint));
            // The split is measured from the polar start, wrapped to non-negative and clamped to
            // the sweep. Example: start 30°, sweep 120° and a point at 90° split at 60°, giving
            // arcs 30°-90° and 90°-150°; a point at 10° gives 340°, clamped to 120°, so the upper
            // part has zero sweep.
            double split = point.Angle - mStartAngleEllipse;
            while (split < 0) { split += PI2; }
            split = Math.Min(Math.Max(split, 0), mSweepAngleEllipse);
            // Each part is a clone whose angles are reset through the public setters, which rerun
            // RecalcCircleAngles and invalidate bounds; the upper start passes through the
            // one-turn wrap of StartAngle.
            VisualEllipticalArc lower = (VisualEllipticalArc)Clone();
            lower.SweepAngle = split;
            VisualEllipticalArc upper = (VisualEllipticalArc)Clone();
            upper.StartAngle = mStartAngleEllipse + split;
            upper.SweepAngle = mSweepAngleEllipse - split;
            // Clones keep mSwapped, so for a reversed arc the upper part holds the given start and
            // is listed first.
            return mSwapped ? new List<VisualCurve> { upper, lower } : new List<VisualCurve> { lower, upper };
        }

        public override void Set(VisualDrawingElement pElement)
        {
            base.Set(pElement);
            // The cast throws InvalidCastException for an element that is not an elliptical arc.
            // Both the polar and parametric angles are copied, so no recalculation is needed.
            VisualEllipticalArc arc = (VisualEllipticalArc)pElement;
            mCenter = arc.mCenter;
            mXRadius = arc.mXRadius;
            mYRadius = arc.mYRadius;
            mStartAngle = arc.mStartAngle;
            mSweepAngle = arc.mSweepAngle;
            mStartAngleEllipse = arc.mStartAngleEllipse;
            mSweepAngleEllipse = arc.mSweepAngleEllipse;
            mSwapped = arc.mSwapped;
        }

        protected internal override void CollectSegmentation(List<Vect2> vertices, double pDeviceZoom)
        {
            // Approximate arc length in device units is the mean radius times the absolute
            // parametric sweep times the zoom, with one segment per 10 units, at least 16, then
            // clamped to 64 by SegmentCount. Example: radii 50 and 30, sweep π/2 and zoom 1 give
            // 62.8, hence 6, which is raised to 16.
            double range = (mXRadius + mYRadius) * 0.5 * Math.Abs(mSweepAngle) * pDeviceZoom;
            SegmentCount = Math.Max(16, (int)(range / 10));

            // mTransform is pushed so each model point comes out in the frame of the whole render
            // stack; the Pop below must match this Push.
            Drawing.RenderStack.Push(ref mTransform);
            double step = mSweepAngle / SegmentCount;
            double angle = mStartAngle;

            // The loop runs SegmentCount + 1 times so both ends are emitted; the last angle is
            // reached by repeatedly adding step.
            for (int i = 0; i <= SegmentCount; ++i)
            {
                vertices.Add(Drawing.RenderStack.Value.HomogeneTransform(new Vect2(Math.Cos(angle) * mXRadius, Math.Sin(angle) * mYRadius)));
                angle += step;
            }
            Drawing.RenderStack.Pop();
        }

        /// <summary>
        /// Same sampling as the overload above, but each render-stack point is also mapped by rt,
        /// the caller's device transform, before it is stored.
        /// </summary>
        protected internal override void CollectSegmentation(List<Vect2> vertices,
                                                             double pDeviceZoom,
                                                             ref Matrix3x3 rt)
        {
            double range = (mXRadius + mYRadius) * 0.5 * Math.Abs(mSweepAngle) * pDeviceZoom;
            SegmentCount = Math.Max(16, (int)(range / 10));

            Drawing.RenderStack.Push(ref mTransform);
            double step = mSweepAngle / SegmentCount;
            double angle = mStartAngle;

            for (int i = 0; i <= SegmentCount; ++i)
            {
                Vect2 rv = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(Math.Cos(angle) * mXRadius, Math.Sin(angle) * mYRadius));
                vertices.Add(rt.HomogeneTransform(rv));
                angle += step;
            }
            Drawing.RenderStack.Pop();
        }

        public override void DrawImpl(VisualDrawingDevice pDevice)
        {
            // Selection, hover, group and selectable state decide how the resource is applied;
            // SelectPreviousResource restores the earlier resource after drawing.
            pDevice.SelectResource(mResource, mIsSelected, mHovering, mIsGrouped, !mIsSelectable);
            List<Vect2> vs = new List<Vect2>();
            Matrix3x3 rt = pDevice.TransformToDevice;
            // The m11 entry of the device transform serves as the zoom that picks the segment
            // count, and the sampled points are drawn as connected lines.
            CollectSegmentation(vs, pDevice.TransformToDevice.m11, ref rt);
            pDevice.DrawLines(vs);
            pDevice.SelectPreviousResource();
        }

        public override void Move(Vect2 pdv, Hit pHit)
        {
            Welnevan.AppFwExt.Validator.Check(pHit, "pHit");
            switch (pHit.Type)
            {
                case Hit.Types.Edge:
                // Dragging the edge or center moves the whole arc by pdv through ExecuteTransform.
                case Hit.Types.Center:
                    {
                        ExecuteTransform(Matrix3x3.CreateTranslation(pdv));
                    }
                    break;
                case Hit.Types.StartGismo:
                    {
                        // The dragged point in model coordinates is the old start vertex plus the
                        // drag mapped without translation, and its polar angle becomes the gizmo's
                        // new angle. When mSwapped that gizmo is the stored end, so only the sweep
                        // changes; otherwise the start moves and the sweep changes to keep the old
                        // end fixed.
                        Vect2 diffGImo = StartVertexModel + InverseTransform.AffineTransformWithoutTranslation(pdv);
                        double newStartAngle = diffGImo.Angle;
                        if (mSwapped)
                        {
                            mSweepAngleEllipse = newStartAngle - mStartAngleEllipse;
                        }
                        else
                        {
                            double oldEndAngle = mStartAngleEllipse + mSweepAngleEllipse;
                            mSweepAngleEllipse = oldEndAngle - newStartAngle;
                            mStartAngleEllipse = newStartAngle;
                        }

                        // These loops wrap until the value is in range, unlike the single-step
                        // setters. Example: old end 100° and new start 120° give a sweep of -20°,
                        // stored as 340°.
                        while (mSweepAngleEllipse < 0) { mSweepAngleEllipse += PI2; }
                        while (mSweepAngleEllipse > PI2) { mSweepAngleEllipse -= PI2; }
                        while (mStartAngleEllipse < 0) { mStartAngleEllipse += PI2; }
                        while (mStartAngleEllipse > PI2) { mStartAngleEllipse -= PI2; }

                        // The polar angles were written directly rather than through the setters,
                        // so the parametric pair is rederived here.
                        RecalcCircleAngles();
                        InvalidateBoundingBox();
                    }
                    break;
                case Hit.Types.EndGismo:
                    {
                        Vect2 diffGismo = EndVertexModel + InverseTransform.AffineTransformWithoutTranslation(pdv);
                        // Mirror of the start gizmo: the new angle sets the sweep from a fixed
                        // stored start, or becomes the stored start while the old stored end is
                        // kept.
                        double newEndAngle = diffGismo.Angle;
                        // Only the dragged end moves; with a negative sweep that is the stored start.
                        if (mSwapped)
                        {
                            double oldEndAngle = mStartAngleEllipse + mSweepAngleEllipse;
                            mSweepAngleEllipse = oldEndAngle - newEndAngle;
                            mStartAngleEllipse = newEndAngle;
                        }
                        else
                        {
                            mSweepAngleEllipse = newEndAngle - mStartAngleEllipse;
                        }

                        while (mSweepAngleEllipse < 0) { mSweepAngleEllipse += PI2; }
                        while (mSweepAngleEllipse > PI2) { mSweepAngleEllipse -= PI2; }
                        while (mStartAngleEllipse < 0) { mStartAngleEllipse += PI2; }
                        while (mStartAngleEllipse > PI2) { mStartAngleEllipse -= PI2; }

                        RecalcCircleAngles();
                        InvalidateBoundingBox();
                    }
                    break;
            }
        }

        protected override SnapResult SnapImpl(Vect2 pPoint, double pSnapRange, VisualDrawingDevice pDevice)
        {
            // The ends are tested before the edge, start first, both in the outer frame given by
            // GetStartVertex and GetEndVertex.
            if (BaseMath.NearZero(pPoint - GetStartVertex(), pSnapRange))
            {
                return new SnapResult(mId, SnapType.Vertex, GetStartVertex());
            }
            if (BaseMath.NearZero(pPoint - GetEndVertex(), pSnapRange))
            {
                return new SnapResult(mId, SnapType.Vertex, GetEndVertex());
            }
            // As in PickImpl, scaling the model point by the radii maps the ellipse onto the unit
            // circle; the projection is scaled back onto the ellipse and mapped out by Transform.
            Vect2 lPoint = InverseTransform.HomogeneTransform(pPoint);
            Arc arc = new Arc(Vect2.Zero, 1, mStartAngle, mSweepAngle);
            Vect2 sp;
            if (arc.ProjectPoint(new Vect2(lPoint.x / mXRadius, lPoint.y / mYRadius), out sp))
            {
                sp = Transform.HomogeneTransform(new Vect2(sp.x * mXRadius, sp.y * mYRadius));
                // Even when a projection exists, the projected point must lie within pSnapRange of
                // pPoint, or no snap is reported.
                if (BaseMath.NearZero(pPoint - sp, pSnapRange))
                {
                    return new SnapResult(mId, SnapType.Edge, sp);
                }
            }
            return SnapResult.Null;
        }

        protected override bool SnapImpl(Line2 pLine, Vect2 pTarget, double pSnapRange, ref Vect2 pSnapPoint)
        {
            return false;
        }

        protected override Hit PickImpl(Vect2 pPoint, VisualDrawingDevice pDevice)
        {
            // Convert ender point and PickStack to model coordinate system. The picking is done in model 
            // coordinate system.
            Matrix3x3 modelTransform = pDevice.TransformToWorld * Drawing.PickStack.Value; 

            Vect2 p = modelTransform.HomogeneTransform(pPoint);
            // Two device units along x, mapped without translation into the model frame, give the
            // pick tolerance in model units.
            Vect2 delta = modelTransform.AffineTransformWithoutTranslation(new Vect2(2.0, 0.0));
            double dist = delta.Length;
            
            // Gizmos are tested in the order start, end, center; the model origin is the center
            // because Transform's translation is mCenter.
            if (Vect2.GetLength(p - StartVertexModel) < dist)
            {
                // pick the gizmo at the start
                return new Hit(this, Hit.Types.StartGismo); 
            }
            if (Vect2.GetLength(p - EndVertexModel) < dist)
            {
                // pick the gizmo at the end
                return new Hit(this, Hit.Types.EndGismo);
            }
            if (Vect2.GetLength(p) < dist)
            {
                // pick the gizmo in the center
                return new Hit(this, Hit.Types.Center);
            }

            p.x /= mXRadius;
            p.y /= mYRadius;

            // The tolerance vector is scaled by the radii like the point, so the radial test works
            // on the unit circle. Example: radii 10 and 5 with tolerance 1 give 0.1 in x; a model
            // point (10.5, 0) becomes (1.05, 0), off by 0.05, and so counts as near the edge.
            delta.x /= mXRadius;
            delta.y /= mYRadius;

            dist = delta.Length;
            
            if (Math.Abs(p.Length - 1.0) > dist)
            {
                // Not picked no vertexes, no center and not close to the edge.
                return null;
            }

            double a = p.Angle;
            double b = mStartAngle + mSweepAngle;
            // A point before the start is taken a turn on, as the end may be. For example, start
            // 300° with sweep 90° ends at 390°, and a point at 10° is compared as 370°.
            while (ApproximateComparer.Default.IsLess(a, mStartAngle))
            {
                a += PI2;
            }
            if (!ApproximateComparer.Default.InInterval(a, mStartAngle, b))
            {
                // Not picked, close to the ellipse, but outside the arc.
                return null;
            }
            
            // Picked the arc.
            return new Hit(this, Hit.Types.Edge);
        }

        protected override void UpdateGeometry(GeometryChange pGeometryChange)
        {
            switch (pGeometryChange)
            {
                case GeometryChange.Semantic:
                    {
                        // A semantic change rebuilds Transform as a pure translation to mCenter
                        // with unit axes, replacing any rotation or scale it held.
                        Transform = Matrix3x3.CreateTransform(new Vect2(1, 0), new Vect2(0, 1), mCenter);
                    }
                    break;
                case GeometryChange.Transform:
                    {
                        // A transform change reads the center back from the translation entries
                        // m31 and m32, keeping mCenter and Transform in step.
                        mCenter = new Vect2(Transform.m31, Transform.m32);
                    }
                    break;
            }
        }

        protected override void RecalculateBoundingBoxImpl()
        {
            List<Vect2> vs = new List<Vect2>();
            // The bounds are the min and max of the vertices sampled at zoom 1 through the current
            // render stack.
            CollectSegmentation(vs, 1.0);
            mBoundingBox = new AABB2(Vect2.MinCoords(vs), Vect2.MaxCoords(vs));
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
