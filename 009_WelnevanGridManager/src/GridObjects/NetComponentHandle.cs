/*
 * Models a handle drawn at the end of one or more net components, at a single coordinate along one
 * axis next to a polygon group's bounding box. Setting its position or selection passes the change
 * on to every attached net component; selection is passed on only while the handle is visible.
 * ReviewClassification derives the handle's class from the net nodes of the attached active
 * components, then sets its visibility. Components must therefore be attached before
 * classification is reviewed. Drawing builds a short line and a circle that stick out from the box
 * edge, moved by an optional offset for feedback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Welnevan.GridManager.Configuration;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using VisualDrawing;
using VisualDrawing.Elements;
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.Math.Topology;
using Welnevan.GridManager.ViewManagement;
using Welnevan.GridManager.ViewManagement.Views;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductModeling;

#pragma warning disable 659, 661

namespace Welnevan.GridManager.GridObjects
{
    /// <summary>
    /// This object is user interface specific and represents a node in the drawing.
    /// It is at the end of a net component and has therefore no chains or chainsections attached.
    /// </summary>
    public class NetComponentHandle : BoxSurroundingObject, IOneDimPositionObject
    {
        /// <summary>
        /// Drawing sizes for the handle; if this is null, GetDrawingElements(double, VisualSymbol)
        /// throws.
        /// </summary>
        protected internal GraphicNCHandleParameters mParams;
        protected Guid mId;
        /// <summary>
        /// Coordinate along the handle's axis: the x value for a vertical handle and the y value
        /// for a horizontal one, as OffsetedHandlePosition shows.
        /// </summary>
        protected double mPosition; // NCPosition or StripPosition
        protected GridPolygonGroup mGpGroup;
        public NCClass NCClass { get; internal set; }

        /// <summary>
        /// Attached net components; AttachNetComponent keeps this list free of duplicates.
        /// </summary>
        protected List<NetComponent> mAttachedNetComponents = new List<NetComponent>();

        /// <summary>
        /// NCClass keeps its default value until ReviewClassification runs.
        /// </summary>
        protected internal NetComponentHandle(GridPolygonGroup pGpGroup, Orientation pOrientation, double pPosition, GraphicNCHandleParameters pParams)
            : base(pGpGroup, pOrientation)
        {
            mGpGroup = pGpGroup;
            mPosition = pPosition;
            mParams = pParams;
        }

        /// <summary>
        /// Only handles classified as Movable can be selected.
        /// </summary>
        public override bool IsSelectable
        {
            get { return NCClass == NCClass.Movable; }
        }

        protected override BoxPlacementType DeterminePlacementType(BoxPlacementType pNCHPlacementType)
        {
            return pNCHPlacementType;
        }

        public Orientation Orientation
        {
            get { return base.Orientation; }
        }

        public double Position
        {
            get { return mPosition; }
            // Writes the new coordinate to each attached net component so that they stay lined up
            // with the handle.
            internal set
            {
                mPosition = value;
                foreach (NetComponent nc in mAttachedNetComponents)
                    nc.SetPosition(mPosition);
            }
        }

        public override bool IsSelected
        {
            get { return base.IsSelected; }
            // When the handle is invisible, only its own flag changes and the attached components
            // keep their selection.
            set
            {
                base.IsSelected = value;
                if (IsVisible)
                    foreach (NetComponent nc in mAttachedNetComponents)
                        nc.IsSelected = value;
            }
        }

        public IEnumerable<StraightSegment> ParallelStraightSegments
        {
            get { return AttachedNetComponents.SelectMany(nc => nc.ParallelStraightSegments); }
        }

        /// <summary>
        /// Same segments as ParallelStraightSegments, but without any ContourSegment.
        /// </summary>
        public IEnumerable<StraightSegment> ParallelInnerStraightSegments
        {
            get
            {
                return AttachedNetComponents.SelectMany(nc => nc.ParallelStraightSegments).Where(
                    ss => !(ss is ContourSegment));
            }
        }

        public Vect2 HandlePosition
        {
            get { return OffsetedHandlePosition(0); }
        }

        /// <summary>
        /// The handle sits on the box edge chosen by PlacementType: Min for LeftOrBottom, Max
        /// otherwise. For example, a vertical handle at 100 with offset 5, LeftOrBottom and a box
        /// Min.y of 0 gives (105, 0).
        /// </summary>
        public Vect2 OffsetedHandlePosition(double offset)
        {
            double offsetPosition = mPosition + offset;
            if (Orientation == Orientation.Vertical)
            {
                double height = this.PlacementType == BoxPlacementType.LeftOrBottom
                    ? mGpGroup.BoundingBox.Min.y
                    : mGpGroup.BoundingBox.Max.y;
                return new Vect2(offsetPosition, height);
            }
            double width = this.PlacementType == BoxPlacementType.LeftOrBottom
                    ? mGpGroup.BoundingBox.Min.x
                    : mGpGroup.BoundingBox.Max.x;
            return new Vect2(width, offsetPosition);
        }

        /// <summary>
        /// In feedback mode with a view manager, drawing goes to the first NetComponents view, and
        /// First() throws if there is none. If that view is not an INetComponentView, an empty
        /// array is returned. Otherwise the handle builds its own elements with no parent symbol.
        /// </summary>
        public virtual VisualDrawingElement[] GetDrawingElements(double pOffset, bool feedback)
        {
            if (ViewManager.GetViewManager(OwnerGroup) != null && feedback)
            {
                var view = GetViews(GMViewTypes.NetComponents).First() as INetComponentView;
                if (view == null)
                    return new VisualDrawingElement[0];
                return view.CreateOffsetedDrawingElements(pOffset, true);
            }

            if (ViewConfigurator == null)
                throw new Exception("impossible!");
            return GetDrawingElements(pOffset, null);
        }

        protected VisualDrawingElement[] GetDrawingElements(double pOffset, VisualSymbol FUCKING_PARENT)
        {
            if (mParams == null)
                throw new Exception("Calling CreateDrawingElement() without default GraphicNCParameters settings!");
            GraphicNCHandleParameters ggp = mParams;

            Orientation o = Orientation;
            VisualDrawingDatabase vsm = mGpGroup.Drawing;
            ViewConfiguratorFactory vcf = mGpGroup.GridObjectConfigurator.ViewConfigurator;

            Vect2 offsetedposition = OffsetedHandlePosition(pOffset);

            double handledist, handlline, handlrad;
            if (PlacementType == BoxPlacementType.LeftOrBottom)
            {
                handledist = ggp.HandleDistance;
                handlline = ggp.HandleLineLength;
                handlrad = ggp.HandleCircleRadius;
            }
            else
            {
                handledist = -ggp.HandleDistance;
                handlline = -ggp.HandleLineLength;
                handlrad = -ggp.HandleCircleRadius;
            }

            Vect2 p0 = o == Orientation.Vertical
                ? offsetedposition - new Vect2(0, handledist)
                : offsetedposition - new Vect2(handledist, 0);
            Vect2 p1 = o == Orientation.Vertical
                ? p0 - new Vect2(0, handlline)
                : p0 - new Vect2(handlline, 0);
            Vect2 p2 = o == Orientation.Vertical
                ? p1 - new Vect2(0, handlrad)
                : p1 - new Vect2(handlrad, 0);
            Guid id = this.mGpGroup.GlobalLayerId;

            VisualLine line = GetLine(p1, p0, FUCKING_PARENT);
            VisualShape circle = vsm.Factory.GetVisualShape(id, vcf.DrawingPriorities.NetComponentHandlePriority, FUCKING_PARENT,
                Matrix3x3.Identity, vcf.NetComponentHandleRsc);
            // The arc takes the unsigned radius; the sign only moved the centre p2. Sweeping 0 to
            // 360 makes a full circle, with the shape as its parent.
            VisualEllipticalArc arc = vsm.Factory.GetVisualEllipticalArc(id, vcf.DrawingPriorities.NetComponentHandlePriority, circle,
                Matrix3x3.Identity, vcf.NetComponentHandleRsc, p2, ggp.HandleCircleRadius, ggp.HandleCircleRadius, 0, 360);
            // The shape's contour is this single arc, and its outline is shown.
            circle.SetMainContour(new List<VisualCurve>(new VisualCurve[] { arc }));
            circle.ShowContour = true;

            circle.IsSelectable = true;
            line.IsSelectable = true;

            // The line comes first and the circle second.
            return new VisualDrawingElement[] { line, circle };
        }

        /// <summary>
        /// Lines use the net component line priority, while the circle in GetDrawingElements uses
        /// the handle priority. Both use the handle resource.
        /// </summary>
        protected VisualLine GetLine(Vect2 pStart, Vect2 pEnd, VisualSymbol FUCKING_PARENT)
        {
            return Drawing.Factory.GetVisualLine(mGpGroup.GlobalLayerId, ViewConfigurator.DrawingPriorities.NetComponentLinePriority, FUCKING_PARENT, Matrix3x3.Identity,
                ViewConfigurator.NetComponentHandleRsc, pStart, pEnd);
        }

        /// <summary>
        /// A Fixed handle is turned Invisble unless the configurator enables fixed handles.
        /// Visibility then follows the final class, and views are invalidated before visibility is
        /// applied.
        /// </summary>
        internal void ReviewClassification()
        {
            NCClass = FindStrongestNCClass();
            if (NCClass == NCClass.Fixed && !OwnerGroup.GridObjectConfigurator.EnableFixedNetComponentHandles)
                NCClass = NCClass.Invisble;

            IsVisible = NeedShowHandle;
            InvalidateViews();
            SetVisibility(IsVisible);
        }

        public bool NeedShowHandle
        {
            get { return NCClass != NCClass.Invisble; }
        }

        public override GMEntities EntityType
        {
            get { return GMEntities.NetComponents; }
        }

        public override string ToString()
        {
            return string.Format("[{0} @ {1}]", Orientation, Position);
        }

        public virtual void BeginFeedback() { }
        public virtual void DoFeedback(double pOffset) { }
        public virtual void EndFeedback() { }

        /// <summary>
        /// Relies on the enum order: it starts at Invisble and keeps the largest class implied by
        /// any net node of an active attached component for this orientation. It returns as soon as
        /// Movable is reached, and returns Invisble when there are no active components.
        /// </summary>
        internal NCClass FindStrongestNCClass()
        {
            NCClass actclass = NCClass.Invisble;
            foreach (NetComponent ac in AttachedActiveNetComponents)
            {
                foreach (NetNode nn in ac.NetNodes)
                {
                    NCClass tmpclass = nn.ImpliedNCClass(Orientation);
                    if (tmpclass > actclass)
                        actclass = tmpclass;
                    if (actclass == NCClass.Movable)
                        return actclass;
                }
            }

            return actclass;
        }

        /// <summary>
        /// Attaching the same component twice throws.
        /// </summary>
        internal void AttachNetComponent(NetComponent pNetComponent)
        {
            if (mAttachedNetComponents.Contains(pNetComponent))
                throw new Exception("NetComponent already attached!");
            mAttachedNetComponents.Add(pNetComponent);
        }

        /// <summary>
        /// Detaching a component that is not attached changes nothing.
        /// </summary>
        internal void DetachNetComponent(NetComponent pNetComponent)
        {
            mAttachedNetComponents.Remove(pNetComponent);
        }

        public int AttachedNcCount
        {
            get { return mAttachedNetComponents.Count; }
        }

        public IEnumerable<NetComponent> AttachedNetComponents
        {
            get { return mAttachedNetComponents; }
        }

        /// <summary>
        /// Evaluated lazily, so each enumeration reflects the current active state of the
        /// components.
        /// </summary>
        public IEnumerable<NetComponent> AttachedActiveNetComponents
        {
            get { return mAttachedNetComponents.Where(nc => nc.IsActiveGridPolygonObject); }
        }

        #region Duplication stuff

        /// <summary>
        /// Used to create the empty target that CopyTo fills.
        /// </summary>
        public NetComponentHandle() { }

        public override void CopyTo(ProjectElement other, DuplicationContext ctx)
        {
            base.CopyTo(other, ctx);
            var duplicate = (NetComponentHandle)other;

            // The attached components and the group are mapped through the duplication context, so
            // the copy refers to the cloned objects. The drawing parameters in mParams are shared.
            duplicate.mAttachedNetComponents = ctx.Duplicate(mAttachedNetComponents);
            duplicate.mPosition = mPosition;
            duplicate.mGpGroup = ctx.Duplicate(mGpGroup);
            duplicate.mIsSelected = mIsSelected;
            duplicate.NCClass = NCClass;
            duplicate.mId = mId;
            duplicate.mParams = mParams;

        }
        
        #endregion
    }
}
