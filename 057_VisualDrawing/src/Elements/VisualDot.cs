/*
 * Represents a point marker: a fixed world position drawn as a small shape whose size is in device
 * units, so the marker keeps the same on-screen size at any zoom. DrawImpl maps the position
 * through the shared render stack and the device transform, then draws the shape around the result
 * between a paired resource select and restore. Snapping converts the snap range into the
 * element's frame through the shared pick stack and reports the position as a hot spot. Picking
 * converts the device point to world units and tests it against half the marker size. The bounding
 * box is a single point.
 */
using System;
using System.Collections.Generic;

using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

using VisualDrawing.Graphics;

namespace VisualDrawing.Elements
{
	public abstract class VisualDot : VisualDrawingElement
	{
		#region Fields

		private const string Name = "Dot";

		protected DotType mType;
		/// <summary>
		/// Edge length of the marker in device units; the constructor turns a non-positive value
		/// into 1.0, but the Size setter stores any value as given.
		/// </summary>
		protected double mSize;

		protected Vect2 mWorldPosition;
		#endregion

		#region properties
		public override bool IsPrimitive { get { return true; } }

		public DotType Type
		{
			get { return mType; }
			set { mType = value; }
		}

		public double Size
		{
			get { return mSize; }
			set
			{
				mSize = value;
				InvalidateBoundingBox();
			}
		}

		/// <summary>
		/// Read-only; it changes only through the constructor or Set.
		/// </summary>
		public Vect2 WorldPosition
		{
			get { return mWorldPosition; }
		}

		#endregion

        protected VisualDot(Guid pId) : base(pId) { }

		protected VisualDot(Guid pId, Guid pLayerId, Int32 pDrawingPriority, VisualGraphicsResource pRsc, Vect2 pWorldPosition, DotType pType, double pSize) : this(pId, pLayerId, pDrawingPriority, null, pRsc, pWorldPosition, pType, pSize) { }

		/// <summary>
		/// The base gets the identity transform, so only the parent render stack and the device
		/// transform affect where mWorldPosition is drawn.
		/// </summary>
		protected VisualDot(Guid pId, Guid pLayerId, Int32 pDrawingPriority, VisualDrawingElement pParent, VisualGraphicsResource pRsc, Vect2 pWorldPosition, DotType pType, double pSize) : base(pId, pLayerId, pDrawingPriority, pParent, Matrix3x3.Identity, pRsc)
		{
			// The approximate test also catches values that are only near zero; for example a size
			// of 0 or -3 becomes 1.0.
			if (!ApproximateComparer.Default.IsPositive(pSize))
			{
				pSize = 1.0;
			}

			mWorldPosition = pWorldPosition;
			mType = pType;
			mSize = pSize;
		}

		public override void Set(VisualDrawingElement pElement)
		{
			base.Set(pElement);

			// The cast throws if pElement is not a VisualDot.
			VisualDot lDot = (VisualDot)pElement;

			mWorldPosition = lDot.mWorldPosition;
			mType = lDot.mType;
			mSize = lDot.mSize;
		}


		#region IVisualDrawingElement Implementation

		public override void DrawImpl(VisualDrawingDevice pDevice)
		{

			Matrix3x3 lTransform = Drawing.RenderStack.Value * pDevice.TransformToDevice;

			// transform relative world position by render transformation stack
			// to absolute screen position
			Vect2 lPosition = lTransform.HomogeneTransform(mWorldPosition);

			// Example: mSize 6 drawn at device point (100,50) gives corners (97,47), (97,53),
			// (103,47) and (103,53); the "Up" corners are the ones using y minus the half size.
			double lHalfSize = mSize * 0.5;
			Vect2 lUpLeft = new Vect2(lPosition.x - lHalfSize, lPosition.y - lHalfSize);
			Vect2 lDownLeft = new Vect2(lPosition.x - lHalfSize, lPosition.y + lHalfSize);
			Vect2 lUpRight = new Vect2(lPosition.x + lHalfSize, lPosition.y - lHalfSize);
			Vect2 lDownRight = new Vect2(lPosition.x + lHalfSize, lPosition.y + lHalfSize);

			// The selected resource depends on the selection, hover, group and selectable state,
			// and it must be restored by SelectPreviousResource after the switch.
			pDevice.SelectResource(mResource, mIsSelected, mHovering, mIsGrouped, !mIsSelectable);
			// Any unlisted type falls through silently and draws nothing.
			switch (mType)
			{
				case DotType.Rectangle:
					pDevice.DrawLine(ref lUpLeft, ref lUpRight);
					pDevice.DrawLine(ref lUpRight, ref lDownRight);
					pDevice.DrawLine(ref lDownRight, ref lDownLeft);
					pDevice.DrawLine(ref lDownLeft, ref lUpLeft);
					break;
				case DotType.FilledRectangle:
					pDevice.FillPoly(new List<Vect2> { lUpLeft, lUpRight, lDownRight, lDownLeft });
					// As for the filled circle, the outline is drawn after the fill.
					goto case DotType.Rectangle;
				case DotType.Circle:
					// Uses the half size as both radii with a full 0 to 2π sweep, so the circle
					// fits inside the square used by the rectangle shapes.
					pDevice.DrawArc(lHalfSize, lHalfSize, 0, 2 * Math.PI, ref lPosition);
					break;
				case DotType.FilledCircle:
					pDevice.FillEllipse(lHalfSize, lHalfSize, ref lPosition);
					pDevice.DrawArc(lHalfSize, lHalfSize, 0, 2 * Math.PI, ref lPosition);
					break;
				case DotType.X:
					pDevice.DrawLine(ref lUpLeft, ref lDownRight);
					pDevice.DrawLine(ref lDownLeft, ref lUpRight);
					break;
			}
			pDevice.SelectPreviousResource();

        }

        /// <summary>
        /// A dot adds no vertices to segmentation.
        /// </summary>
        protected internal override void CollectSegmentation(List<Vect2> vertices, double pDeviceZoom)
        { }

        protected internal override void CollectSegmentation(List<Vect2> vertices, double pDeviceZoom, ref Matrix3x3 rt)
        { }


		public override void Move(Vect2 pDv, Hit pHit)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		protected override SnapResult SnapImpl(Vect2 pPoint, double pSnapRange, VisualDrawingDevice pDevice)
		{
			// The parent pick transforms go on first and then the inverse element transform; they
			// are popped in reverse order so the shared pick stack is balanced again before the
			// test.
			PushParentTransforms(TransformationStack2d.TransformationType.Pick);
			Drawing.PickStack.Push(ref mInvTransform);
			// Only the length of the mapped vector (pSnapRange, 0) is used, with translation
			// dropped, so only scale is carried into the range; a stack that halves lengths turns
			// a range of 10 into 5.
			double lSnapRange = Vect2.GetLength(Drawing.PickStack.Value.AffineTransformWithoutTranslation(new Vect2(pSnapRange, 0.0)));
			Drawing.PickStack.Pop();
			PopParentTransforms(TransformationStack2d.TransformationType.Pick);

			// check distance
			if(!BaseMath.NearZero(pPoint - mWorldPosition, lSnapRange))
			{
				// Returned when the offset from the position is not within lSnapRange according to
				// BaseMath.NearZero.
				return SnapResult.Null;
			}
			// point is within snap range
			return new SnapResult(mId, SnapType.HotSpot, mWorldPosition);
		}

		protected override bool SnapImpl(Welnevan.Math.Geometry.Line2 pLine, Vect2 pTarget, double pSnapRange, ref Vect2 pSnapPoint)
		{
			return false;
		}

        protected override Hit PickImpl(Vect2 pPoint, VisualDrawingDevice pDevice)
        {
			// The device point goes to world coordinates through the device-to-world transform
			// combined with the current pick stack.
			Vect2 lWorldPosition = (pDevice.TransformToWorld * Drawing.PickStack.Value).HomogeneTransform(pPoint);

			// Half the marker size in device units, mapped to world length, so the hit radius
			// matches the drawn half size; for example, size 6 where one device unit is 0.5 world
			// units gives a radius of 1.5. Because the test is strictly less-than, a point exactly
			// on that radius does not hit.
			double lApproxForOnePixelLength = Vect2.GetLength(pDevice.TransformToWorld.AffineTransformWithoutTranslation(new Vect2(mSize * 0.5, 0.0)));
			if (Vect2.Distance(lWorldPosition, mWorldPosition) < lApproxForOnePixelLength)
			{
				return new Hit(this, Hit.Types.Inside);
			}
			else
				return null;
        }

        protected override Hit PickImpl(Welnevan.Math.Geometry.Rectangle pRect, bool pStrict, VisualDrawingDevice pDevice)
		{
			return null;
		}

        protected override Hit PickImpl(List<Vect2> pPolyVertices, VisualDrawingDevice pDevice)
		{
			return null;
		}

        protected override void RecalculateBoundingBoxImpl()
        {
			// A zero-area box at the position, since the marker size is in device units and not
			// world units.
			mBoundingBox = new AABB2(mWorldPosition, mWorldPosition);
        }

        public override void Accept(IVisualDrawingVisitor visitor)
        {
            visitor.Visit(this);
        }

		public override string ToString()
		{
			return Name;
		}

    #endregion //IVisual Implementation

        #region Inner Classes

        /// <summary>
        /// The aliases share their numeric values with X or FilledCircle, so DrawImpl draws them
        /// exactly as those shapes.
        /// </summary>
        public enum DotType {Circle = 0, FilledCircle = 1, Rectangle = 2, FilledRectangle = 3, X = 4, SmallCross = X,
            // The names the CAD interop uses.
            Star = X, RectangleAndCircle = X, BigDot = FilledCircle};
        #endregion
    }
}
