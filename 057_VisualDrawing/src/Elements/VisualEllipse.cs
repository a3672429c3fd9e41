/*
 * Represents an ellipse element with a centre and two radii in its own local frame, placed by an
 * element transform, and optionally filled and outlined. The radius setters check their values and
 * refresh a cached approximate circumference. CollectSegmentation combines that circumference with
 * the zoom to choose a segment count, which is static and shared by all ellipses, and then samples
 * the outline through the shared render stack. DrawImpl fills with a device ellipse and draws the
 * outline from those samples mapped into device coordinates. Snapping and picking test the centre
 * first and then ask TryGetSnappoint for an edge point. The bounding box is built from the four
 * mapped corners of the local box.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Graphics;

namespace VisualDrawing.Elements
{
    public abstract class VisualEllipse : VisualDrawingElement
    {
        #region Fields
        private const string Name = "Ellipse";

        /// <summary>
        /// Lower and upper limits that the SegmentCount setter clamps to.
        /// </summary>
        private const int MinSegmentCount = 12;
        private const int MaxSegmentCount = 96;

        //Variables
        private static int mSegmentCount;//Static so that it need not be set with each instance.

        protected bool mFilled = true;
        protected bool mShowContour = true;

        protected Vect2 mCenter;
        protected double mXRadius;
        protected double mYRadius;

        /// <summary>
        /// Set by RecalculateCircumference whenever either radius setter runs.
        /// </summary>
        protected double circumference;

        protected bool mIsInvisibleFillSelectable;
        #endregion

        #region Properties
        /// <summary>
        /// Filled property.
        /// </summary>
        public bool Filled
        {
            get { return mFilled; }
            set { mFilled = value; }
        }

        /// <summary>
        /// see documentation.
        /// </summary>
        public bool IsInvisibleFillSelectable
        {
            get { return mIsInvisibleFillSelectable; }
            set { mIsInvisibleFillSelectable = value; }
        }

        /// <summary>
        /// <see cref="IVisualDrawingElement"/>
        /// </summary>
        public bool ShowContour
        {
            get { return mShowContour; }
            set { mShowContour = value; }
        }

        /// <summary>
        /// Center property.
        /// </summary>
        public Vect2 Center
        {
            get
            {
                // Builds its own render-type stack of parent transforms plus the element
                // transform, so the shared Drawing.RenderStack is left untouched; Center_MCS gives
                // the untransformed local centre.
                TransformationStack2d lInvTransform = new TransformationStack2d(TransformationStack2d.TransformationType.Render);
                PushParentTransforms(lInvTransform);
                lInvTransform.Push(ref mTransform);
                return lInvTransform.Value.HomogeneTransform(mCenter);
            }
        }

        public Vect2 Center_MCS
        {
            get { return mCenter; }
        }

        /// <summary>
        /// XRadius property.
        /// </summary>
        public double XRadius
        {
            get { return mXRadius; }

            set
            {
                // Requires XRadius to be strictly greater than the current YRadius, so equal radii
                // are rejected; with mYRadius 2, a value of 2 throws and 3 is accepted.
                if (!ApproximateComparer.Default.IsGreater(value, mYRadius))
                    throw new Exception("XRadius of an ellipse must be greater than YRadius.");

                mXRadius = value;
                RecalculateCircumference();
            }
        }

        /// <summary>
        /// YRadius property.
        /// </summary>
        public double YRadius
        {
            get { return mYRadius; }

            set
            {
                if (!ApproximateComparer.Default.IsPositive(value))
                    throw new Exception("YRadius of an ellipse must be a positive value.");

                mYRadius = value;
                RecalculateCircumference();
            }
        }

        public double Circumference
        {
            get { return circumference; }
        }


        /// <summary>
        /// All ellipses share this value, and each CollectSegmentation call overwrites it, so it
        /// holds the count of whichever ellipse was segmented last; values are clamped to 12..96,
        /// so 5 becomes 12 and 200 becomes 96.
        /// </summary>
        public static int SegmentCount
        {
            get { return mSegmentCount; }
            set
            {
                mSegmentCount = Math.Min(MaxSegmentCount, Math.Max(MinSegmentCount, value));
            }
        }
        #endregion

        #region Constructor & Destructor
        protected VisualEllipse(Guid pId) : base(pId)
        {
            // Resets the shared segment count for every ellipse.
            SegmentCount = MinSegmentCount;
        }

        protected VisualEllipse(Guid pId, Guid pLayerId, Int32 pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform,
            VisualGraphicsResource pRsc, Vect2 pCenter, double pRadiusX, double pRadiusY)
            : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
        {
            mCenter = pCenter;

            // The order matters: at this point mYRadius is still 0, so the XRadius check only
            // requires a positive value, and YRadius is then set under its own check; for example,
            // radii 5 and 3 pass.
            XRadius = pRadiusX;
            YRadius = pRadiusY;

            SegmentCount = MinSegmentCount;
        }
        #endregion

        /// <summary>
        /// Uses h = ((a−b)/(a+b))² in π(a+b)(1 + 3h/(10 + √(4 − 3h))); for a=3, b=1 that gives
        /// h=0.25 and about 13.36.
        /// </summary>
        private void RecalculateCircumference()
        {
            //An approximate formula for ellipse circumference (excellent!!!)
            //http://www.mathsisfun.com/geometry/ellipse-perimeter.html
            double lA = mXRadius + mYRadius;
            double ld = mXRadius - mYRadius;
            double ldSq = (ld * ld) / (lA * lA);
            circumference = (Math.PI * lA) * (1 + ((3.0 * ldSq) / (10 + Math.Sqrt(4.0 - (3.0 * ldSq)))));
        }
        private static bool TryGetSnappoint(Vect2 pPoint, double eps, out Vect2 snapPoint)
        {
            snapPoint = new Vect2();
            return false;
        }

        public override void Set(VisualDrawingElement pElement)
        {
            base.Set(pElement);

            VisualEllipse lEllipse = (VisualEllipse)pElement;
            mCenter = lEllipse.mCenter;

            mFilled = lEllipse.mFilled;
            mIsInvisibleFillSelectable = lEllipse.mIsInvisibleFillSelectable;
            mShowContour = lEllipse.mShowContour;

            // Clearing mYRadius first lets the XRadius check pass against 0 whatever this
            // element's old YRadius was; for example, with an old YRadius of 10, copying X=5 would
            // otherwise throw.
            mYRadius = 0;
            XRadius = lEllipse.mXRadius;
            YRadius = lEllipse.mYRadius;
        }

        /// <summary>
        /// <see cref="IDrawingElement "/>
        /// </summary>
        public override bool IsPrimitive { get { return true; } }

        protected internal override void CollectSegmentation(List<Vect2> vertices, double pDeviceZoom)
        {
            // About one segment for every 10 device units of outline, before clamping; a
            // circumference of 13.36 at zoom 1 gives 1, clamped to 12, and 500 at zoom 2 gives
            // 100, clamped to 96.
            SegmentCount = (int)(circumference * pDeviceZoom / 10);

            // The element transform and then the centre translation are pushed onto the shared
            // render stack, and both are popped at the end so the stack is left as it was found.
            Drawing.RenderStack.Push(ref mTransform);
            Matrix3x3 lCenterTransform = Matrix3x3.CreateTranslation(mCenter);
            Drawing.RenderStack.Push(ref lCenterTransform);

            double lAngle = 2 * Math.PI / mSegmentCount;
            double lIter = 0;

            // The loop runs count+1 times, so the last point at 2π repeats the first and the
            // polyline closes.
            for (int i = 0; i <= mSegmentCount; i++)
            {
                vertices.Add(Drawing.RenderStack.Value.HomogeneTransform(new Vect2(Math.Cos(lIter) * mXRadius, Math.Sin(lIter) * mYRadius)));
                lIter += lAngle;
            }

            Drawing.RenderStack.Pop();
            Drawing.RenderStack.Pop();
        }

        protected internal override void CollectSegmentation(List<Vect2> vertices, double pDeviceZoom, ref Matrix3x3 rt)
        {
            SegmentCount = (int)(circumference * pDeviceZoom / 10);

            Drawing.RenderStack.Push(ref mTransform);
            Matrix3x3 lCenterTransform = Matrix3x3.CreateTranslation(mCenter);
            Drawing.RenderStack.Push(ref lCenterTransform);

            double lAngle = 2 * Math.PI / mSegmentCount;
            double lIter = 0;

            for (int i = 0; i <= mSegmentCount; i++)
            {
                // rt is applied outermost, after the centre, element and parent transforms.
                Vect2 v = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(Math.Cos(lIter) * mXRadius, Math.Sin(lIter) * mYRadius));
                vertices.Add(rt.HomogeneTransform(v));
                lIter += lAngle;
            }

            Drawing.RenderStack.Pop();
            Drawing.RenderStack.Pop();
        }

        public override void DrawImpl(VisualDrawingDevice pDevice)
        {
            pDevice.SelectResource(mResource, mIsSelected, mHovering, mIsGrouped, !mIsSelectable);

            if (mFilled)
            {
                Vect2 lCenter = pDevice.TransformToDevice.HomogeneTransform(Transform.HomogeneTransform(mCenter));
                // The centre goes through the element transform and then the device transform, and
                // both radii are scaled by the device m11 alone.
                pDevice.FillEllipse(mXRadius * pDevice.TransformToDevice.m11, mYRadius * pDevice.TransformToDevice.m11, ref lCenter);
            }

            if (mShowContour)
            {
                List<Vect2> lVertices = new List<Vect2>();
                Matrix3x3 lTransform = pDevice.TransformToDevice;
                // m11 serves as the zoom for the segment count, and the device transform passed as
                // rt puts the vertices in device coordinates ready for DrawLines.
                CollectSegmentation(lVertices, pDevice.TransformToDevice.m11, ref lTransform);
                pDevice.DrawLines(lVertices);
            }

            pDevice.SelectPreviousResource();
        }

        public override void Move(Vect2 pDv, Hit pHit)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override SnapResult SnapImpl(
            Vect2 pPoint, double pSnapRange, VisualDrawingDevice pDevice)
        {
            // inverse transformation from world to local coordinate system
            // so we are in a local system here
            Vect2 lPoint = InverseTransform.HomogeneTransform(pPoint);

            // center
            if (BaseMath.NearZero(lPoint - mCenter, pSnapRange))
            {
                // A centre hit wins over any edge test and is returned as a vertex in transformed
                // coordinates.
                return new SnapResult(mId, SnapType.Vertex,
                    Transform.HomogeneTransform(mCenter));
            }

            Vect2 lPt;
            if (!TryGetSnappoint(lPoint, pSnapRange, out lPt))
            {
                return SnapResult.Null;
            }
            // An edge point found in local coordinates is mapped back through the element
            // transform.
            return new SnapResult(mId, SnapType.Edge, Transform.HomogeneTransform(lPt));
        }

        protected override bool SnapImpl(Line2 pLine, Vect2 pTarget,
            double pSnapRange, ref Vect2 pSnapPoint)
        {
            return false;
        }

        protected override Hit PickImpl(Vect2 pPoint, VisualDrawingDevice pDevice)
        {
            // Maps the device point to world through the device-to-world transform and the current
            // pick stack.
            Matrix3x3 lInverseTransformation = pDevice.TransformToWorld * Drawing.PickStack.Value;

            Vect2 lWorldPosition = lInverseTransformation.HomogeneTransform(pPoint);

            Vect2 lTransformedTwo = lInverseTransformation.AffineTransformWithoutTranslation(new Vect2(2, 0));
            // The tolerance is two device units expressed as a world length; if one device unit is
            // 0.25 world units, it is 0.5.
            double lApproxForOnePixelLength = lTransformedTwo.Length;
            if (BaseMath.NearZero(lWorldPosition - mCenter, lApproxForOnePixelLength))
            {
                // The centre is tested before the edge, so a point near both reports Center.
                return new Hit(this, Hit.Types.Center);
            }
            else
            {
                Vect2 lSnapPt;
                if (!TryGetSnappoint(lWorldPosition, lApproxForOnePixelLength, out lSnapPt))
                {
                    return null;
                }
                else
                {
                    return new Hit(this, Hit.Types.Edge);
                }
            }
        }

        protected override Hit PickImpl(List<Vect2> pPolyVertices, VisualDrawingDevice pDevice)
        {
            throw new NotImplementedException("Cannot pick ellipses with a polygon");
        }

        protected override void RecalculateBoundingBoxImpl()
        {
            // Pushes the element transform and the centre translation on top of whatever the
            // shared render stack already holds, so the corners also pick up those outer
            // transforms.
            Drawing.RenderStack.Push(ref mTransform);
            Matrix3x3 lCenterTransform = Matrix3x3.CreateTranslation(mCenter);
            Drawing.RenderStack.Push(ref lCenterTransform);

            // All four mapped corners of the box around the ellipse are used, so rotation is
            // covered.
            Vect2 lMinPos = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(-mXRadius, -mYRadius));
            Vect2 lMaxPos = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(mXRadius, mYRadius));
            Vect2 lMinMaxPos = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(-mXRadius, mYRadius));
            Vect2 lMaxMinPos = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(mXRadius, -mYRadius));
            Drawing.RenderStack.Pop();
            Drawing.RenderStack.Pop();

            // For example, radii 3 and 1 about centre (10,0), with nothing else on the stack, give
            // corners whose box is x 7..13 and y −1..1.
            mBoundingBox = new AABB2(new[] { lMinPos, lMaxPos, lMinMaxPos, lMaxMinPos });
        }

        public override string ToString()
        {
            return Name;
        }

        public override void Accept(IVisualDrawingVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
