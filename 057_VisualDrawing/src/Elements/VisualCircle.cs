/*
 * Models a circle in local coordinates, a center and a positive radius placed by the element
 * transform, and provides drawing, contour segmentation, snapping, picking and bounding-box
 * computation. Geometry routines push the element transform and a translation to the center onto
 * the shared Drawing.RenderStack, map points given relative to the center, and pop both again. The
 * contour segment count is static and is recomputed from radius and zoom at each segmentation
 * call. A circle can be built from center and radius or from three non-collinear points, whose
 * circumcenter is computed directly.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Graphics;

namespace VisualDrawing.Elements
{
    /// <summary>
    /// circle added (no complete implementation)
    /// </summary>
    public abstract class VisualCircle : VisualDrawingElement
    {
        #region fields

        private const string Name = "Circle";

        private const Int32 MinSegmentCount = 12;
        private const Int32 MaxSegmentCount = 96;
        /// <summary>
        /// Static: one value shared by every circle, clamped to 12–96 by the setter; for example 5
        /// becomes 12 and 200 becomes 96.
        /// </summary>
        private static Int32 mSegmentCount;

        protected Vect2 mCenter;
        protected Double mRadius;

        protected Boolean mFilled = true;
        protected Boolean mShowContour = true;
        protected Boolean mIsInvisibleFillSelectable;

        #endregion

        #region properties

        public Boolean Filled
        {
            get { return mFilled; }
            set { mFilled = value; }
        }

        public Boolean IsInvisibleFillSelectable
        {
            get { return mIsInvisibleFillSelectable; }
            set { mIsInvisibleFillSelectable = value; }
        }

        public Boolean ShowContour
        {
            get { return mShowContour; }
            set { mShowContour = value; }
        }

        /// <summary>
        /// World position: composes the parent transforms and this element's own transform on a
        /// fresh render stack and maps mCenter through the result; Center_MCS returns the stored
        /// local value.
        /// </summary>
        public Vect2 Center
        {
            get
            {
                TransformationStack2d stack = new TransformationStack2d(TransformationStack2d.TransformationType.Render);
        
                PushParentTransforms(stack);
                stack.Push(ref mTransform);
                
                return stack.Value.HomogeneTransform(mCenter);
            }
        }

        public Vect2 Center_MCS
        {
            get { return mCenter; }
        }

        public Double Radius
        {
            get { return mRadius; }
            // Rejects zero, negative and near-zero values as judged by ApproximateComparer; the
            // two geometry constructors and Set all assign through this setter.
            set
            {
                if (!ApproximateComparer.Default.IsPositive(value))
                    throw new Exception("The radius of a circle must be a positive value.");
                mRadius = value;
            }
        }

        public static Int32 SegmentCount
        {
            get { return mSegmentCount; }
            set { mSegmentCount = Math.Min(MaxSegmentCount, Math.Max(MinSegmentCount, value)); }
        }

        #endregion

        #region construction and destruction

        protected VisualCircle(Guid pId) : base(pId)
        {
            SegmentCount = MinSegmentCount;
        }

        protected VisualCircle(Guid pId, Guid pLayerId, Int32 pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform,
            VisualGraphicsResource pRsc, Vect2 pCenter, Double pRadius) : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
        {
            // Checked here as well, so the constructor reports an ArgumentOutOfRangeException
            // instead of the setter's plain Exception.
            if (!ApproximateComparer.Default.IsPositive(pRadius))
                throw new ArgumentOutOfRangeException("pRadius", "pRadius must be greater than 0.");

            Radius = pRadius;
            mCenter = pCenter;
            SegmentCount = MinSegmentCount;
        }

        protected VisualCircle(Guid pId, Guid pLayerId, Int32 pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform,
            VisualGraphicsResource pRsc, Vect2 pStartVertex, Vect2 pMiddleVertex, Vect2 pEndVertex) : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
        {
            if (ApproximateComparer.Default.Equals(ref pStartVertex, ref pMiddleVertex))
                throw new ArgumentException("Start and middle vertex must be different.");

            if (ApproximateComparer.Default.Equals(ref pStartVertex, ref pEndVertex))
                throw new ArgumentException("Start and end vertex must be different.");

            if (ApproximateComparer.Default.Equals(ref pMiddleVertex, ref pEndVertex))
                throw new ArgumentException("Middle and end vertex must be different.");

            // Circumcenter with pStartVertex moved to the origin: (a,b) and (c,d) are the other
            // two points relative to it. Example: (0,0), (1,1), (2,0) gives denominator -4 and
            // offset (1,0), so center (1,0) and radius 1.
            double a = pMiddleVertex.x - pStartVertex.x;
            double b = pMiddleVertex.y - pStartVertex.y;

            double c = pEndVertex.x - pStartVertex.x;
            double d = pEndVertex.y - pStartVertex.y;

            double denomitator = 2.0 * (a * d - c * b);
            double tx = ((a * a + b * b) * d - (c * c + d * d) * b) / denomitator;
            double ty = (-(a * a + b * b) * c + (c * c + d * d) * a) / denomitator;
            // Collinear points make the denominator zero, and the division then yields infinity or
            // NaN, which these checks catch.
            if (double.IsNaN(tx) || double.IsInfinity(tx) || double.IsNaN(ty) || double.IsInfinity(ty))
                throw new ArgumentException("Start, middle and end vertex must not be collinear.");
            mCenter = new Vect2(tx, ty) + pStartVertex;

            Radius = Vect2.Distance(mCenter, pStartVertex);

            SegmentCount = MinSegmentCount;
        }

        #endregion

        #region base overrides

        public override void Set(VisualDrawingElement pElement)
        {
            base.Set(pElement);

            // The cast throws when pElement is not a VisualCircle.
            VisualCircle circle = (VisualCircle)pElement;

            mCenter = circle.mCenter;
            mIsInvisibleFillSelectable = circle.mIsInvisibleFillSelectable;
            mFilled = circle.mFilled;
            mShowContour = circle.mShowContour;
            Radius = circle.mRadius;
        }

        public override Boolean IsPrimitive
        {
            get { return true; }
        }

        /// <summary>
        /// segmentation for countour rendering
        /// </summary>
        protected internal override void CollectSegmentation(List<Vect2> vertices, Double pDeviceZoom)
        {
            // One segment per 10 device units of circumference: radius 10 at zoom 1 gives 6,
            // raised to 12; radius 100 at zoom 2 gives 125, cut to 96.
            SegmentCount = (Int32)(Radius * 2.0 * Math.PI * pDeviceZoom/10);
            
            Drawing.RenderStack.Push(ref mTransform);
            Matrix3x3 t = Matrix3x3.CreateTranslation(mCenter);
            Drawing.RenderStack.Push(ref t);

            double dAng = 2.0 * Math.PI / SegmentCount;
            double ang = 0.0;

            // Runs SegmentCount + 1 times so the last vertex returns to angle 2π and closes the
            // contour.
            for (int i = 0; i <= SegmentCount; i++)
            {
                vertices.Add(Drawing.RenderStack.Value.HomogeneTransform(new Vect2(Math.Cos(ang) * mRadius, Math.Sin(ang) * mRadius)));
                ang += dAng;
            }

            // The two pops undo the two pushes above, leaving the shared stack as it was for the
            // caller.
            Drawing.RenderStack.Pop();
            Drawing.RenderStack.Pop();
        }

        /// <summary>
        /// Produces the same vertices, each additionally mapped through renderTransform, such as
        /// the device transform passed by DrawImpl.
        /// </summary>
        protected internal override void CollectSegmentation(List<Vect2> vertices, Double pDeviceZoom, ref Matrix3x3 renderTransform)
        {
            SegmentCount = (Int32) (Radius*2.0*Math.PI*pDeviceZoom/10);

            Drawing.RenderStack.Push(ref mTransform);
            Matrix3x3 t = Matrix3x3.CreateTranslation(mCenter);
            Drawing.RenderStack.Push(ref t);

            double dAng = 2.0 * Math.PI / SegmentCount;
            double ang = 0.0;

            for (Int32 i = 0; i <= SegmentCount; i++)
            {
                Vect2 v = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(Math.Cos(ang) * mRadius, Math.Sin(ang) * mRadius));
                vertices.Add(renderTransform.HomogeneTransform(v));
                ang += dAng;
            }

            Drawing.RenderStack.Pop();
            Drawing.RenderStack.Pop();
        }

        public override void DrawImpl(VisualDrawingDevice pDevice)
        {
            // Picks the resource variant from selection, hover, group and selectable state;
            // SelectPreviousResource at the end restores the earlier one, so the two calls must
            // stay paired.
            pDevice.SelectResource(mResource, mIsSelected, mHovering, mIsGrouped, !mIsSelectable);

            if (mFilled)
            {
                Vect2 center;
                Matrix3x3 renderTransform = pDevice.TransformToDevice;
                center = renderTransform.HomogeneTransform(mTransform.HomogeneTransform(mCenter));
                // The radius is scaled by the device transform's m11 entry, and the same entry
                // serves as zoom for the contour below.
                pDevice.FillCircle(mRadius * pDevice.TransformToDevice.m11, ref center);
            }

            if (mShowContour)
            {
                List<Vect2> vertices = new List<Vect2>();
                Matrix3x3 renderTransform = pDevice.TransformToDevice;
                CollectSegmentation(vertices, pDevice.TransformToDevice.m11, ref renderTransform);
                pDevice.DrawLines(vertices);
            }

            pDevice.SelectPreviousResource();
        }

        public override void Move(Vect2 pDv, Hit pHit)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override SnapResult SnapImpl(Vect2 pPoint, Double pSnapRange, VisualDrawingDevice pDevice)
        {
            // Works in local coordinates: the point goes through the inverse transform and results
            // go back to world through mTransform; the center is tested first, so it wins when
            // center and edge are both within range.
            Vect2 p = mInvTransform.HomogeneTransform(pPoint);

            // snap vertices
            if (BaseMath.NearZero(p - mCenter, pSnapRange))
            {
                return new SnapResult(mId, SnapType.Vertex, mTransform.HomogeneTransform(mCenter));
            }

            // snap edge
            Vect2 snapPosition;

            if (!new Circle(mCenter, mRadius).Snap(p, pSnapRange, out snapPosition))
                return SnapResult.Null;

            return new SnapResult(mId, SnapType.Edge, mTransform.HomogeneTransform(snapPosition));
        }

        protected override Boolean SnapImpl(Line2 pLine, Vect2 pTarget, Double pSnapRange, ref Vect2 pSnapPoint)
        {
            // Always reports no snap, leaving pSnapPoint untouched.
            return false;
        }
        protected override Hit PickImpl(Vect2 pPoint, VisualDrawingDevice pDevice)
        {
            Matrix3x3 mtr = pDevice.TransformToWorld * Drawing.PickStack.Value;
            Vect2 p = mtr.HomogeneTransform(pPoint);

            // The pick tolerance is a 2-unit device vector mapped into local coordinates without
            // translation, so it stays about two device units wide at any zoom.
            Vect2 ep = mtr.AffineTransformWithoutTranslation(new Vect2(2.0, 0.0));
            double pickRange = ep.Length;

            // vertex
            if (BaseMath.NearZero(p - mCenter, pickRange))
                return new Hit(this, Hit.Types.Center);

            // edge
            Vect2 snapPosition;
            if (!new Circle(mCenter, mRadius).Snap(p, pickRange, out snapPosition))
                return null;

            // Returns a center hit before an edge hit, and null when neither lies within
            // pickRange.
            return new Hit(this, Hit.Types.Edge);
        }

        protected override Hit PickImpl(List<Vect2> pPolyVertices, VisualDrawingDevice pDevice)
        {
            throw new NotImplementedException("Cannot pick circles with a polygon");
        }

        protected override void RecalculateBoundingBoxImpl()
        {
            Drawing.RenderStack.Push(ref mTransform);
            Matrix3x3 t = Matrix3x3.CreateTranslation(mCenter);
            Drawing.RenderStack.Push(ref t);

            // Corners of the transformed square around the circle; all four are mapped, so
            // rotation is covered.
            Vect2 c0 = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(-mRadius, -mRadius));
            Vect2 c1 = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(+mRadius, +mRadius));
            Vect2 c2 = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(-mRadius, +mRadius));
            Vect2 c3 = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(+mRadius, -mRadius));

            Drawing.RenderStack.Pop();
            Drawing.RenderStack.Pop();

            // Example: radius 1 at center (5,5) with the identity transform gives the box from
            // (4,4) to (6,6).
            mBoundingBox = new AABB2(new[] { c0, c1, c2, c3 });
        }

        public override string ToString()
        {
            // Returns the fixed name rather than any geometry.
            return Name;
        }

        public override void Accept(IVisualDrawingVisitor visitor)
        {
	        visitor.Visit(this);
        }
        #endregion
    }
}
