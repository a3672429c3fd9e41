#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;

using Welnevan.AppFwExt;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math;

using VisualDrawing.Graphics;
using VisualDrawing.Events;
#endregion

namespace VisualDrawing.Elements
{
	/// <summary>
	/// Base class of the element hierarchie.
	/// </summary>
	public abstract class VisualDrawingElement
	{
		#region Data
		protected Guid mId;

		private VisualDrawingDatabase mDrawing;
		protected Guid mLayerId;
		protected Guid mGroupId;
		protected Int32 mDrawingPriority;
		protected Boolean mIsGrouped = false;
		protected Boolean mIsSelectable = true;
		protected Boolean mIsVisible = true;
		protected Boolean mIsSelected;
		protected Boolean mHovering;
		protected Boolean mIsZoomIndependent;
		protected Boolean mIsPanIndependent;
		protected Matrix3x3 mTransform;
		protected Matrix3x3 mInvTransform;

		protected Boolean mHaveBoundingBox = true;
		protected Boolean mIsBoundingBoxValid = false;
		protected AABB2 mBoundingBox;
		protected List<VisualHotSpot> mHotSpots;

		protected VisualGraphicsResource mResource;
		protected VisualDrawingElement mParent;
		#endregion

		#region Events
		public event VisualElementChangedEventHandler ElementChanged;
		#endregion

		#region Construction
		protected VisualDrawingElement(Guid pId)
		{
			mId = pId;
		}

		/// <summary>
		/// This constructor uses a newly generated id from IdProvider.
		/// </summary>
		protected VisualDrawingElement(Guid pLayerId, Int32 pDrawingPriority, VisualDrawingElement pParent,
									   Matrix3x3 pTransform, VisualGraphicsResource pRsc) :
			this(IdProvider.Provider.NewGuid.Invoke(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
		{
		}


		protected VisualDrawingElement(Guid pId, Guid pLayerId, Int32 pDrawingPriority, VisualDrawingElement pParent,
									   Matrix3x3 pTransform, VisualGraphicsResource pRsc)
		{
			Validator.Check(pId, "pId");
			Validator.Check(pLayerId, "pLayerId");
			Validator.Check(pTransform, "pTransform");

			mId = pId;
			mLayerId = pLayerId;
			mDrawingPriority = pDrawingPriority;

			// Assigning through the property also computes the inverse transform.
			Transform = pTransform; // includes setting of inverse

			mHotSpots = new List<VisualHotSpot>();

			mResource = pRsc;
			mParent = pParent;
		}
		#endregion

		#region Properties

		public Guid Id
		{
			get { return mId; }
		}

		public virtual VisualDrawingDatabase OwnerDrawing
		{
			get { return Drawing; }
			set
			{
				mDrawing = value;
				InvalidateBoundingBox();
			}
		}

		protected VisualDrawingDatabase Drawing
		{
			get
			{
				// Any operation that needs the drawing throws here if the element has not been
				// added to a drawing database yet.
				if (mDrawing == null)
				{
					throw new InvalidOperationException("The element is not in a drawing database. " +
														"This is a precondition of this operation. " +
														"Add the element to a drawing or set its OwnerDrawing property.");
				}

				return mDrawing;
			}
		}

		public Guid LayerId
		{
			get { return mLayerId; }
		}

		public Guid GroupId
		{
			get { return mGroupId; }
		}

		public Int32 DrawingPriority
		{
			get { return mDrawingPriority; }
		}

		public Boolean IsGrouped
		{
			get { return mIsGrouped; }
		}

		public Boolean IsSelected
		{
			get { return mIsSelected; }
		}

		public Boolean Hovering
		{
			get { return mHovering; }
		}

		public virtual Boolean IsSelectable
		{
			get { return mIsSelectable; }
			set { mIsSelectable = value; }
		}

		public Boolean IsVisible
		{
			get { return mIsVisible; }
			set
			{
				Boolean old = mIsVisible;
				mIsVisible = value;

				// Visibility drives selectability, but only on a real change. Hiding an element
				// makes it unselectable, and showing it makes it selectable again. Setting the
				// same value leaves IsSelectable alone.
				if (old && !mIsVisible)
				{
					mIsSelectable = false;
				}
				else if (!old && mIsVisible)
				{
					mIsSelectable = true;
				}
			}
		}

		public Boolean IsZoomIndependent
		{
			get { return mIsZoomIndependent; }
			set { mIsZoomIndependent = value; }
		}

		public Boolean IsPanIndependent
		{
			get { return mIsPanIndependent; }
			set { mIsPanIndependent = value; }
		}

		public VisualGraphicsResource GraphicsResource
		{
			get { return mResource; }
			set { mResource = value; }
		}

		public AABB2 BoundingBox
		{
			get
			{
				if (!mIsBoundingBoxValid) { RecalculateBoundingBox(); }

				return mBoundingBox;
			}
		}

		internal VisualDrawingElement Parent
		{
			get { return mParent; }
			set { mParent = value; }
		}

		public Matrix3x3 Transform
		{
			get { return mTransform; }
			// Every assignment recomputes the cached inverse. Writing mTransform directly would
			// leave mInvTransform out of step for picking and snapping.
			protected set
			{
				mTransform = value;
				mInvTransform = mTransform.Inverse;
			}
		}

		public Matrix3x3 InverseTransform
		{
			get { return mInvTransform; }
		}

		public IEnumerable<VisualHotSpot> HotSpots
		{
			get { return mHotSpots; }
		}

		#endregion

		#region Abstract members
		/// <summary>
		/// This abstract member is called from the Draw method after the
		/// transformations are set up, but before the component elements get
		/// drawn.
		/// Note to override: ***NEVER*** do a Pop in your Draw override
		/// without having previously Pushed. All transforms are applied to
		/// the elements before any Draw function is called.
		/// </summary>
		/// <param name="pDevice">VisualDrawingDevice Object to draw</param>
		public abstract void DrawImpl(VisualDrawingDevice pDevice);

		/// <summary>
		/// Calculate the segmentation geometry of the element for drawing.
		/// The geometry is appended to a list.
		/// This is an abstract member that has to be overridden by all
		/// concrete drawing elements.
		/// </summary>
		/// <param name="vertices">List of segmentation geometry</param>
		/// <param name="pDeviceZoom">Zoom factor to be used</param>
		protected internal abstract void CollectSegmentation(List<Vect2> vertices, Double pDeviceZoom);
		protected internal abstract void CollectSegmentation(List<Vect2> vertices, Double pDeviceZoom, ref Matrix3x3 renderTransform);

		public abstract void Move(Vect2 pDv, Hit pHit);

		#region Snap
		/// <summary>
		/// Calculates the point that comes closest to the position of 
		/// the cursor.
		/// </summary>
		/// <returns>The snap point that comes closest to the cursor position</returns>
		/// <param name="pPoint">The cursor position.</param>
		/// <param name="pSnapRange">Tolerance for snapping. If snapRange is 10.0, then a snap
		///         point must be no more than 10.0 world units away from cursor
		///         position to be considered a valid snap candidate.</param>
		protected abstract SnapResult SnapImpl(Vect2 pPoint, Double pSnapRange, VisualDrawingDevice pDevice);

		/// <summary>
		/// Determines whether a snap point is found for a line segement.
		/// </summary>
		/// <returns>true, if a snap point was found, false otherwise.</returns>
		/// <param name="pLine">The line.</param>
		/// <param name="pTarget">The point the line segment points at.</param>
		/// <param name="pSnapRange">Tolerance for snapping. If snapRange is 10.0, then a snap
		///         point must be no more than 10.0 world units away from cursor
		///         position to be considered a valid snap candidate.</param>
		/// <param name="pSnapPoint">The snap point. Only valid if a snap point was found.</param>
		protected abstract Boolean SnapImpl(Line2 pLine, Vect2 pTarget, Double pSnapRange, ref Vect2 pSnapPoint);
		#endregion

		public abstract VisualDrawingElement Clone();
		#endregion

		#region Picking
		protected abstract Hit PickImpl(Vect2 pP, VisualDrawingDevice pDevice);
		protected abstract Hit PickImpl(Rectangle pRect, Boolean pStrict, VisualDrawingDevice pDevice);
		/// <summary>
		/// Elements that give no polygon hit test are never hit by a polygon.
		/// </summary>
		protected virtual Hit PickImpl(List<Vect2> pPolyVertices, VisualDrawingDevice pDevice) { return null; }

		internal Hit Pick(Vect2 pPoint, VisualDrawingDevice pDevice)
		{
			// Pick runs PickImpl with this element's inverse transform on top of the pick stack,
			// and pops it afterwards so the stack is left as it was found. It uses mDrawing
			// directly, so the element must already be in a drawing.
			mDrawing.PickStack.Push(ref mInvTransform);
			Hit result = PickImpl(pPoint, pDevice);
			mDrawing.PickStack.Pop();

			return result;
		}

		internal Hit Pick(List<Vect2> pPolyVertices, VisualDrawingDevice pDevice)
		{
			mDrawing.PickStack.Push(ref mInvTransform);
			Hit result = PickImpl(pPolyVertices, pDevice);
			mDrawing.PickStack.Pop();

			return result;
		}

		/// <summary>
		/// Checks if an element is selected wholly or partly by user-defined rectangle/window.
		/// </summary>
		/// <param name="pRect">Rectangle which resulted from user input.</param>
		/// <param name="pStrict">
		/// Set to <c>true</c> if you want to allow only full selection.
		/// Set to <c>false</c> if you want to allow partial selection.
		/// </param>
		/// <param name="pDevice"></param>
		/// <returns>
		///  If <paramref name="pStrict"/> is set to <c>true</c>: If the element is fully contained within
		///  the boundary of the user-defined rectangle <see cref="VisualDrawingElement.Hit"/> object if
		///  the <paramref name="pRect"/> is passed in world coordinates.
		///  <para>
		///  If <paramref name="pStrict"/> is set to <c>false</c>: If the element has corners inside the
		///  boundary of the user-defined rectangle or the edges of the rectangle and the element
		///  intersects <see cref="VisualDrawingElement.Hit"/> object.
		/// </para>
		/// </returns>
		internal Hit Pick(Rectangle pRect, Boolean pStrict, VisualDrawingDevice pDevice)
		{
			// The rectangle is given in device coordinates and is mapped to a world-space box
			// here. The comparisons below use the BoundingBox property, so a stale box is
			// recalculated before use.
			AABB2 deviceViewBox = pDevice.TransformToWorld.HomogeneTransform(new AABB2(pRect.TopLeftCorner,
																					   pRect.TopLeftCorner + pRect.Size));
			AABB2 boundingBox = BoundingBox;

			// In strict mode the element is a hit only when its box lies wholly inside the
			// rectangle. No finer test is run.
			if (pStrict && !deviceViewBox.Contains(boundingBox))
			{
				return null;
			}
			if (pStrict)
			{
				return new Hit(this, Hit.Types.Rectangle);
			}
			// In non-strict mode, full containment is an immediate hit. If the boxes do not
			// overlap, there is no hit. Only a partial overlap falls through to the exact,
			// element-specific PickImpl test.
			if (deviceViewBox.Contains(boundingBox))
			{
				return new Hit(this, Hit.Types.Rectangle);
			}
			if (!deviceViewBox.Intersect(ref boundingBox))
			{
				return null;
			}
			else
			{
				return PickImpl(pRect, false, pDevice);
			}
		}
		#endregion

		#region Selection and Highlighting 
		/// <summary>
		/// Implements the selection logic.
		/// </summary>
		/// <remarks>
		/// Generally no override should be used. This should be done inside 
		/// <see cref="SelectComponents"/>.
		/// </remarks>
		internal void Select(Boolean pVal)
		{
			// Selecting an element that is not selectable throws, while Hover silently ignores it.
			// Callers must check IsSelectable before selecting.
			if (!mIsSelectable) { throw new Exception("This element is not selectable."); }

			if (pVal != mIsSelected)
			{
				mIsSelected = pVal;
				// Only top-level elements raise the drawing's selection event, so a group is
				// reported once, not once per child. Components are still told about the change
				// even when the state did not change.
				if (mParent == null)
				{
					mDrawing.RaiseElementSelectionEvent(this, mIsSelected);
				}
			}
			SelectComponents(pVal);
		}

		protected virtual void SelectComponents(Boolean pVal) {}

		internal void Hover(Boolean pVal)
		{
			if (!mIsSelectable) { return; }

			mHovering = pVal;
			HoverComponents(pVal);
		}

		protected virtual void HoverComponents(Boolean pVal) {}
		#endregion

		#region Transformation Utilities
		/// <summary>
		/// The walk recurses to the root first, so ancestor transforms are pushed outermost first.
		/// This method works on the drawing's own render or pick stack, chosen by pType.
		/// </summary>
		public void PushParentTransforms(TransformationStack2d.TransformationType pType = TransformationStack2d.TransformationType.Render)
		{
			if (mParent != null)
			{
				mParent.PushParentTransforms(pType);

				if (pType == TransformationStack2d.TransformationType.Transformation)
				{
					mParent.PushTransformOn(mDrawing.RenderStack);
				}
				else
				{
					mParent.PushInverseTransformOn(mDrawing.PickStack);
				}

				// For zoom- or pan-independent primitives, the render stack stops applying zoom or
				// pan. PopParentTransforms switches these back on, so the push and pop calls must
				// come in pairs.
				if (IsPrimitive)
				{
					if (mIsZoomIndependent)
					{
						mDrawing.RenderStack.ControlZoomEnabled = false;
					}
					if (mIsPanIndependent)
					{
						mDrawing.RenderStack.ControlPanEnabled = false;
					}
				}
			}
		}

		public abstract Boolean IsPrimitive { get; }

		/// <summary>
		/// Ancestors are popped root first. Each pop removes one entry, which matches the count
		/// pushed by the paired PushParentTransforms with the same pType.
		/// </summary>
		public void PopParentTransforms(TransformationStack2d.TransformationType pType = TransformationStack2d.TransformationType.Render)
		{
			if (mParent != null)
			{
				mParent.PopParentTransforms(pType);

				if (pType == TransformationStack2d.TransformationType.Transformation)
				{
					mDrawing.RenderStack.Pop();
				}
				else
				{
					mDrawing.PickStack.Pop();
				}

				if (IsPrimitive)
				{
					if (mIsZoomIndependent)
					{
						mDrawing.RenderStack.ControlZoomEnabled = true;
					}
					if (mIsPanIndependent)
					{
						mDrawing.RenderStack.ControlPanEnabled = true;
					}
				}
			}
		}

		public void PushTransformOn(TransformationStack2d pStack)
		{
			pStack.Push(ref mTransform);
		}

		public void PushInverseTransformOn(TransformationStack2d pStack)
		{
			pStack.Push(ref mInvTransform);
		}

		public void PushParentTransforms(TransformationStack2d pStack)
		{
			if (mParent != null)
			{
				mParent.PushParentTransforms(pStack);

				if (pStack.Type == TransformationStack2d.TransformationType.Transformation)
				{
					mParent.PushTransformOn(pStack);
				}
				else
				{
					mParent.PushInverseTransformOn(pStack);
				}
			}

		}

		/// <summary>
		/// Unlike the overload above, the entry is popped before recursing. The number of pops
		/// equals the depth of the parent chain.
		/// </summary>
		public void PopParentTransforms(TransformationStack2d pStack)
		{
			if (mParent != null)
			{
				pStack.Pop();
				mParent.PopParentTransforms(pStack);
			}
		}
		#endregion

		#region Transformation
		public void ExecuteTransform(Matrix3x3 pTransform)
		{
			ExecuteTransform(ref pTransform);
		}

		public virtual void ExecuteTransform(ref Matrix3x3 pTransform)
		{
			Validator.Check(pTransform, "pTransform");
			// The new matrix is appended on the right of the current transform.
			// ExecutePrimitiveTransform instead puts it on the left, so the two compose in
			// opposite order.
			Transform *= pTransform;

			// The order is fixed: derived data is updated first, then listeners are told, then the
			// box is invalidated, as documented on UpdateGeometry.
			UpdateGeometry(GeometryChange.Transform);
			ElementChanged?.Invoke(this, pTransform);

			InvalidateBoundingBox();
		}

		public virtual void ExecutePrimitiveTransform(ref Matrix3x3 pTransform)
		{
			Validator.Check(pTransform, "pTransform");
			Transform = pTransform * Transform;

			UpdateGeometry(GeometryChange.Transform);
			ElementChanged?.Invoke(this, pTransform);

			InvalidateBoundingBox();
		}
		#endregion

		#region Drawing
		public void Draw(VisualDrawingDevice pDevice)
		{
			// Zoom and pan control are disabled for the whole Draw call and re-enabled afterwards,
			// even if the element is invisible. If DrawImpl throws, they are not restored.
			if (mIsZoomIndependent)
			{
				mDrawing.RenderStack.ControlZoomEnabled = false;
			}
			if (mIsPanIndependent)
			{
				mDrawing.RenderStack.ControlPanEnabled = false;
			}

			if (mIsVisible)
			{
				// A dot has no extent, so it is culled by its position alone. The position is
				// mapped through the parent's transform when the dot has a parent.
				if (this is VisualDot)
				{
					VisualDrawingElement element = ((VisualDot)this).Parent;

					Vect2 p = (element == null ? ((VisualDot)this).WorldPosition :
								  			  	element.Transform.HomogeneTransform(((VisualDot)this).WorldPosition));
					
					if (!pDevice.HasViewPort ||
					    pDevice.ViewPort.Contains(p, ref ApproximateComparer.Default))
					{
						DrawImpl(pDevice);
					}
				}
				else if ((!pDevice.HasViewPort || (BoundingBox.Intersect(pDevice.ViewPort))))
				{
					AABB2 deviceBBbox =
						pDevice.TransformToDevice.HomogeneTransform(BoundingBox);
					// Elements smaller than one device unit in both width and height are skipped.
					// For example, a box of 0.4 by 0.8 device units is not drawn, while one of 0.4
					// by 1.0 units is.
					if (deviceBBbox.Width >= 1.0 || deviceBBbox.Height >= 1.0)
					{
						DrawImpl(pDevice);
					}
				}
			}

			if (mIsZoomIndependent)
			{
				mDrawing.RenderStack.ControlZoomEnabled = true;
			}
			if (mIsPanIndependent)
			{
				mDrawing.RenderStack.ControlPanEnabled = true;
			}
		}
		#endregion

		#region Segmentation
		public List<Vect2> GetSegmentation()
		{
			return GetSegmentation(1.0);
		}

		protected internal List<Vect2> GetSegmentation(Double pDeviceZoom)
		{
			List<Vect2> result = new List<Vect2>(32);
			
			CollectSegmentation(result, pDeviceZoom);
			
			return result;
		}
		#endregion

		#region Snap logic
		[Conditional("DEBUG")]
		internal virtual void DebugUtilCheckParentLinks()
		{
		}
		
		public SnapResult Snap(Vect2 pPoint, Double pSnapRange, VisualDrawingDevice pDevice)
		{
			if (!pDevice.HasViewPort || (BoundingBox.Intersect(pDevice.ViewPort)))
			{
				return SnapImpl(pPoint, pSnapRange, pDevice);
			}
			
			return SnapResult.Null;
		}
		
		public Boolean Snap(Line2 pLine, Vect2 pTarget, Double pSnapRange, ref Vect2 pSnapPoint)
		{
			return SnapImpl(pLine, pTarget, pSnapRange, ref pSnapPoint);
		}

		/// <summary>
		/// Snaps to a hot spot.
		/// </summary>
		///<returns> pPtWorld->hsWorld</returns>
		/// <param name="pPointWorld">P point world.</param>
		/// <param name="pSnapRange">Snap range.</param>
		/// <param name="pDevice">Device.</param>
		public SnapResult SnapHotSpots(Vect2 pPointWorld, Double pSnapRange, VisualDrawingDevice pDevice)
		{
			if (!pDevice.HasViewPort || (BoundingBox.Intersect(pDevice.ViewPort)))
			{
				return SnapHotSpotsImpl(pPointWorld, pSnapRange, pDevice);
			}

			return SnapResult.Null;
		}

		/// <summary>
		/// Snaps to a hot spot.
		/// </summary>
		/// <returns>The hot spots implementation.</returns>
		/// <param name="pPointWorld">P point world.</param>
		/// <param name="pSnapRange">P snap range.</param>
		/// <param name="pDevice">P device.</param>
		public virtual SnapResult SnapHotSpotsImpl(Vect2 pPointWorld, Double pSnapRange, VisualDrawingDevice pDevice)
		{
			/* PreCondition: parent transformation stacks are valid */
			Drawing.PickStack.Push(ref mInvTransform);
			Drawing.RenderStack.Push(ref mTransform);

			// The world point is brought into model space with the inverse transform, so the hot
			// spot distances can be compared there.
			Vect2 pointModel = Drawing.PickStack.Value.HomogeneTransform(pPointWorld);
			SnapResult hotSpotWorld = SnapHotSpotsImplCore(pointModel, pSnapRange);

			/* Aftercondition: parent transformation stacks are valid */
			Drawing.RenderStack.Pop();
			Drawing.PickStack.Pop();

			return hotSpotWorld;
		}

		/// <summary>
		/// For the <paramref name="pPointModel"/> parameter it is assumed that the pick stack is
		/// already set so that it holds the inverse transformation for this element.
		/// </summary>
		/// <returns>The hot spots implementation core.</returns>
		/// <param name="pPointModel">P point model.</param>
		/// <param name="pSnapRange">P snap range.</param>
		protected SnapResult SnapHotSpotsImplCore(Vect2 pPointModel, Double pSnapRange)
		{
			// The world snap range is converted to a model-space length through the pick matrix
			// without translation. For example, a range of 10 with a uniform model scale factor of
			// 0.5 gives a snapDist of 5. Only the x axis is measured, so non-uniform scaling is
			// not reflected.
			Double snapDist = Vect2.GetLength(Drawing.PickStack.Value.AffineTransformWithoutTranslation(
											  new Vect2(pSnapRange, 0.0)));
			// The first hot spot within range is returned, not necessarily the closest one. The
			// comparison is strict, so a point exactly at snapDist does not snap.
			foreach (VisualHotSpot hs in mHotSpots)
			{
				if (Vect2.Distance(pPointModel, hs.Location) < snapDist)
				{
					// The hot spot found is returned in world coordinates through the render
					// stack.
					Vect2 hItemWorld = Drawing.RenderStack.Value.HomogeneTransform(hs.Location);
					return new SnapResult(mId, SnapType.HotSpot, hItemWorld);
				}
			}
			return SnapResult.Null;
		}
		#endregion

		#region AddHotspot-Methods
		public void AddHotSpot(VisualHotSpot pHotSpot)
		{
			mHotSpots.Add(pHotSpot);
			InvalidateBoundingBox();
		}

		public void RemoveHotSpot(VisualHotSpot pHotSpot)
		{
			mHotSpots.Remove(pHotSpot);
			InvalidateBoundingBox();
		}
		#endregion

		#region Bounding Box
		protected enum GeometryChange
		{
			Semantic,
			Transform,
			None
		}

		/// <summary>
		/// Called after the geometry of the element has changed, before the
		/// change event is raised and the bounding box is invalidated.
		/// Derived elements override it to update their dependent data.
		/// </summary>
		/// <param name="pGeometryChange">Notifies what kind of geometric change happened. </param>
		protected virtual void UpdateGeometry(GeometryChange pGeometryChange) {}

		void InvalidateBoundingBoxUpward()
		{
			if (mParent == null)
			{
				// top level reached
				return;
			}
			// Every ancestor's cached box is marked stale, up to the root, because a parent's box
			// depends on its children.
			mParent.mIsBoundingBoxValid = false;
			mParent.InvalidateBoundingBoxUpward();
		}

		protected internal void InvalidateBoundingBox()
		{
			InvalidateBoundingBox(true);
		}

		protected internal virtual void InvalidateBoundingBox(Boolean pGoUp)
		{
			if (pGoUp)
			{
				InvalidateBoundingBoxUpward();
			}

			mIsBoundingBoxValid = false;
		}

		protected abstract void RecalculateBoundingBoxImpl();

		void RecalculateBoundingBox()
		{
			Boolean isTopLevel = false;

			// A render stack holding a single entry is taken to mean no parent transforms are in
			// place. In that case the ancestor chain is pushed so that RecalculateBoundingBoxImpl
			// sees world-level transforms, and it is popped again afterwards.
			if (mParent != null &&
				mDrawing.RenderStack.Count == 1)
			{
				// If a recalculation of the bounding box from a top-level child element
				// has to be done, then set up the complete transformation stack for all
				// parents
				PushParentTransforms(mDrawing.RenderStack);
				isTopLevel = true;
			}

			RecalculateBoundingBoxImpl();

			if (isTopLevel)
			{
				PopParentTransforms(mDrawing.RenderStack);
			}

			// The box is marked valid only after RecalculateBoundingBoxImpl returns. If that call
			// throws, the next BoundingBox read retries the calculation.
			mIsBoundingBoxValid = true;
		}
		#endregion

		#region SVG Support
		public virtual System.Xml.XmlNode RenderSvg(System.Xml.XmlDocument pDocument) { return null; }
		#endregion

		#region Visitor
		public virtual void Accept(IVisualDrawingVisitor visitor)
		{
			visitor.Visit(this);
		}
		#endregion

		internal void SetLayerId(Guid pId)
		{
			mLayerId = pId;
		}

		internal void SetGroupId(Guid pId)
		{
			mGroupId = pId;
			// Setting a group id always marks the element as grouped. UnGroup clears only the flag
			// and keeps the old id.
			mIsGrouped = true;
		}

		internal void SetDrawingPriority(Int32 pPriority)
		{
			mDrawingPriority = pPriority;
		}

		internal void UnGroup()
		{
			mIsGrouped = false;
		}

		/// <summary>
		/// This copies state from another element. The hot spots are deep-copied, while the
		/// resource, parent and drawing are shared references. The id, group id, grouped flag and
		/// bounding box validity flag are not copied.
		/// </summary>
		public virtual void Set(VisualDrawingElement pElement)
		{
			Validator.Check(pElement, "pElement");

			mDrawing = pElement.mDrawing;
			mLayerId = pElement.mLayerId;
			mDrawingPriority = pElement.mDrawingPriority;
			mIsSelected = pElement.mIsSelected;
			mHovering = pElement.mHovering;
			mIsSelectable = pElement.mIsSelectable;
			mIsVisible = pElement.mIsVisible;
			mIsZoomIndependent = pElement.mIsZoomIndependent;
			mIsPanIndependent = pElement.mIsPanIndependent;
			mTransform = pElement.mTransform;
			mInvTransform = pElement.mInvTransform;

			mHaveBoundingBox = pElement.mHaveBoundingBox;
			mBoundingBox = pElement.mBoundingBox;
			mHotSpots = VisualUtilities.DeepCopy(pElement.mHotSpots);

			mResource = pElement.mResource;
			mParent = pElement.mParent;
		}

		internal virtual void SwitchResources(Dictionary<VisualGraphicsResource, VisualGraphicsResource> pMap)
		{
			// Every resource in use must be present in the map. If it is missing, the element's
			// resource is left unchanged and an exception is thrown.
			if (pMap.ContainsKey(mResource))
			{
				mResource = pMap[mResource];
			}
			else
			{
				throw new Exception("Resource not found. All used resource object must be added to the drawing database.");
			}
		}

		/// <summary>
		/// The child inherits this element's drawing before the checks run. The child's Parent must
		/// already be set to this element, otherwise an exception is thrown.
		/// </summary>
		protected void CheckChildAtAdd(VisualDrawingElement pChild)
		{
			if (mDrawing != null)
			{
				pChild.OwnerDrawing = Drawing;
			}

			if (pChild.Parent == null)
			{
				throw new Exception("Parent reference is not set.");
			}
			
			if (pChild.Parent != this)
			{
				throw new Exception("Parent reference is not correct.");
			}
		}
	}
}
