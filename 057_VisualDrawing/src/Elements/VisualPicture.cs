/*
 * Base for picture elements whose whole visible geometry is one shape, mRect, held in the
 * picture's local coordinates and built by the subclass's CreateGeometry. Drawing and segmentation
 * push the picture's transform on the render stack around the shape, and snapping maps points into
 * local space and back. Picking, bounding boxes, selection, hover, ownership and selectability are
 * forwarded to the shape. Construction sets the alignment, builds the shape, and then scales and
 * positions everything with a single transform.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Graphics;

namespace VisualDrawing.Elements
{
	public abstract class VisualPicture : VisualDrawingElement
	{
		private const string Name = "Picture";

		public enum Align
		{
			LeftTop,
			Center,
			LOWER_LEFT,
			CENTER = Center,
			Middle = Center
		}

		protected VisualShape mRect;
		protected Align mAlign;

		protected abstract void CreateGeometry(VisualDrawingFactory pFactory);

		public override bool IsPrimitive => false;

		/// <summary>
		/// The getter maps the local origin through the parent chain's render transforms, so it
		/// reports the picture's position as seen by the parents.
		/// </summary>
		public Vect2 Center
		{
			get
			{
				TransformationStack2d stack = new TransformationStack2d(TransformationStack2d.TransformationType.Render);
				PushParentTransforms(stack);

				return stack.Value.HomogeneTransform(new Vect2(0.0, 0.0));
			}
			// The setter maps the value through the parent chain's pick transforms and then
			// applies a translation by that mapped position.
			set
			{
				var stack = new TransformationStack2d(TransformationStack2d.TransformationType.Pick);
				PushParentTransforms(stack);

				var absPos = stack.Value.HomogeneTransform(value);
				
				ExecuteTransform(Matrix3x3.CreateTranslation(absPos));
				InvalidateBoundingBox();
			}
		}

		public override VisualDrawingDatabase OwnerDrawing
		{
			get { return base.OwnerDrawing; }
			// The owner drawing and selectability setters pass through to mRect, so the shape must
			// already exist when they are called.
			set
			{
				base.OwnerDrawing = value;
				mRect.OwnerDrawing = value;
			}
		}

		public override bool IsSelectable
		{
			get { return base.IsSelectable; }
			set
			{
				base.IsSelectable = value;
				mRect.IsSelectable = value;
			}
		}

		#region Initialization and release

		protected VisualPicture(Guid pId)
			: base(pId)
		{
		}

		/// <summary>
		/// mAlign is set before CreateGeometry so the subclass can read it while building mRect;
		/// afterwards one transform scales both axes by pSizeScale and places the result at
		/// pPosition.
		/// </summary>
		protected VisualPicture(Guid pId, Guid pLayerId, int pDrawingPriority,
			VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc,
			Vect2 pPosition, double pSizeScale, Align pAlign, VisualDrawingFactory pFactory)
			: base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
		{
			Validator.Check(pFactory, "pFactory");

			mAlign = pAlign;
			CreateGeometry(pFactory);

			var scale = Matrix3x3.CreateTransform(new Vect2(pSizeScale, 0.0),
				new Vect2(0.0, pSizeScale), pPosition);
			ExecuteTransform(scale);
		}

		/// <summary>
		/// The other picture's shape is cloned and re-parented, so the copy does not share or
		/// redirect the source's shape.
		/// </summary>
		public override void Set(VisualDrawingElement pElement)
		{
			base.Set(pElement);

			var p = (VisualPicture) pElement;

			mRect = (VisualShape) p.mRect.Clone();
			mRect.Parent = this;
		}

		#endregion

		#region Overrides of VisualDrawingElement

		public override void DrawImpl(VisualDrawingDevice pDevice)
		{
			Validator.Check(pDevice, "pDevice");

			// mRect lives in local coordinates, so the picture's transform is pushed while it
			// draws and popped afterwards to restore the stack for siblings.
			Drawing.RenderStack.Push(ref mTransform);
			mRect.Draw(pDevice);
			Drawing.RenderStack.Pop();
		}

		protected internal override void CollectSegmentation(List<Vect2> vertices, double pDeviceZoom)
		{
			Drawing.RenderStack.Push(ref mTransform);
			mRect.CollectSegmentation(vertices, pDeviceZoom);
			Drawing.RenderStack.Pop();
		}

		protected internal override void CollectSegmentation(List<Vect2> vertices, double pDeviceZoom, ref Matrix3x3 renderTransform)
		{
			Drawing.RenderStack.Push(ref mTransform);
			mRect.CollectSegmentation(vertices, pDeviceZoom, ref renderTransform);
			Drawing.RenderStack.Pop();
		}

		public override void Move(Vect2 pdv, Hit pHit)
		{
			Validator.Check(pHit, "pHit");

			ExecuteTransform(Matrix3x3.CreateTranslation(pdv));
			InvalidateBoundingBox();
		}

		protected override SnapResult SnapImpl(Vect2 pPoint, double pSnapRange, VisualDrawingDevice pDevice)
		{
			// The query point is moved into local space for the shape, and a found snap location
			// is mapped back to drawing space.
			var pt = mRect.Snap(InverseTransform.HomogeneTransform(pPoint), pSnapRange, pDevice);

			if (pt.Type != SnapType.NullType)
			{
				pt.Location = Transform.HomogeneTransform(pt.Location);
				return pt;
			}

			return SnapResult.Null;
		}

		protected override bool SnapImpl(Line2 pLine, Vect2 pTarget, double pSnapRange, ref Vect2 pSnapPoint)
		{
			// A picture never snaps to a line.
			return false;
		}

		protected override Hit PickImpl(Vect2 pPoint, VisualDrawingDevice pDevice)
		{
			var ht = mRect.Pick(pPoint, pDevice);
			if (ht != null)
			{
				// A hit on the shape gets this picture pushed onto its trace; null means nothing
				// was hit.
				ht.Trace.Push(this);
			}

			return ht;
		}

		protected override Hit PickImpl(Rectangle pRect, bool pStrict, VisualDrawingDevice pDevice)
		{
			var ht = mRect.Pick(pRect, pStrict, pDevice);
			if (ht != null)
			{
				ht.Trace.Push(this);
			}

			return ht;
		}

		protected override Hit PickImpl(List<Vect2> pPolyVertices, VisualDrawingDevice pDevice)
		{
			var ht = mRect.Pick(pPolyVertices, pDevice);
			if (ht != null)
			{
				ht.Trace.Push(this);
			}

			return ht;
		}

		/// <summary>
		/// The picture stores no points of its own, so geometry changes need no update here.
		/// </summary>
		protected override void UpdateGeometry(GeometryChange inGeometryChange)
		{
		}

		protected internal override void InvalidateBoundingBox(bool pGoUp)
		{
			base.InvalidateBoundingBox(pGoUp);
			// The shape's box is invalidated with pGoUp false, since this picture has already
			// handled the upward pass.
			mRect.InvalidateBoundingBox(false);
		}

		protected override void RecalculateBoundingBoxImpl()
		{
			// The picture's bounding box is the shape's box taken as-is.
			mBoundingBox = mRect.BoundingBox;
		}

		protected override void SelectComponents(bool pVal)
		{
			base.SelectComponents(pVal);
			mRect.Select(pVal);
		}

		protected override void HoverComponents(bool pVal)
		{
			base.HoverComponents(pVal);
			mRect.Hover(pVal);
		}

		#endregion

		#region Accept the visitor

		public override void Accept(IVisualDrawingVisitor visitor)
		{
			visitor.Visit(this);
		}

		#endregion

		#region Overrides of Object

		public override string ToString()
		{
			return Name;
		}

		#endregion
	}
}
