/*
 * Lets the user bend existing arc segments of a grid polygon by dragging, shows a preview, and
 * commits the result as a command. In the Selected state, the first mouse move starts a drag
 * through StartDragging. StartDragging builds a BendArcSegmentDescriptor and keeps a clone as the
 * last valid one. Each later move runs Bend, which snaps the cursor, recalculates the descriptor
 * and refreshes the control; DrawFeedback paints the last valid result. On release, EndDragging
 * executes a CreateArcSegmentCommand only if the drag changed, raises AfterCreateArc and returns
 * to StandBy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.Descriptors;
using VisualDrawing;
using VisualDrawing.Elements;
using GdiDrawingControl;
using Welnevan.GridManager.Tools.Dialogs;

namespace Welnevan.GridManager.Tools
{
    public class ArcSegmentBendingTool : ArcSegmentToolBase
    {
        #region non constructor member variables

        /// <summary>
        /// Goes from Selected to Bending on the first mouse move. A button release in Selected
        /// returns here to StandBy, and so does EndDragging after Bending.
        /// </summary>
        protected State mState = State.StandBy;
        protected BendArcSegmentDescriptor mCurrentDescriptor = null;
        /// <summary>
        /// Copy of the most recent descriptor whose IsValid held. Feedback, the manual drag
        /// distance and the committed command all read this copy, so a cursor position that gives
        /// an invalid result is never what gets drawn or committed.
        /// </summary>
        protected BendArcSegmentDescriptor mLastValidDescriptor = null;
        protected ArcSegment mLastSelected = null;

        /// <summary>
        /// When true, a press and release with no mouse move toggles IsSelected on mLastSelected.
        /// </summary>
        protected bool cfgHandleSelection = true;
        /// <summary>
        /// When true, Delete or Backspace removes the selected arc segments.
        /// </summary>
        protected bool cfgHandleDeletingSegments = false;

        /// <summary>
        /// Drag value of the freshly built descriptor. EndDragging compares against it so that a
        /// drag ending at its starting value is not committed.
        /// </summary>
        protected double mInitialDrag = double.NaN;

        protected enum State
        {
            StandBy,
            Selected,
            Bending
        }

        public delegate void AfterCreateArcDelegate();
        public event AfterCreateArcDelegate AfterCreateArc;

        #endregion

        #region constructor

        public ArcSegmentBendingTool(GridPolygonGroup pGpGroup)
            : base(pGpGroup)
        {
        }
        #endregion

        #region properties
        /// <summary>
        /// Selected still counts as standby, so a composite parent treats this tool as active only
        /// once bending has begun.
        /// </summary>
        public override bool IsStandby
        {
            get { return mState == State.StandBy || mState == State.Selected; }
        }


        #endregion

        /// <summary>
        /// Bend hides the joining segments of the current descriptor, so they are made visible
        /// again before the descriptor is dropped; otherwise an aborted bend would leave them
        /// hidden.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            if (mCurrentDescriptor != null)
            {
                mCurrentDescriptor.JoiningSegmentsVisible = true;
            }
            mCurrentDescriptor = null;
            mLastValidDescriptor = null;
            mState = State.StandBy;
        }

        public bool HandleSelection
        {
            get { return cfgHandleSelection; }
            set { cfgHandleSelection = value; }
        }

        public bool HandleDeletingSegments
        {
            get { return cfgHandleDeletingSegments; }
            set { cfgHandleDeletingSegments = value; }
        }

        #region Mouse Event Handling

        GridPolygon mLastGp;
        IEnumerable<Segment> mLastSelectedSegments;

        public override void OnLeftButtonDown(Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);
            throw new NotImplementedException("Code based on old tightly coupled drawing. Need to reimplement based on views!");
        }
        
        public override void OnMouseMove(Vect2 pMousepos, VisualDrawing.VisualDrawingTool.MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);
            // The first move after a selection turns it into a drag. StartDragging is called with
            // manual false, so it also runs the first Bend.
            if (mState == State.Selected)
            {
                mState = State.Bending;
                StartDragging(mLastGp, mLastSelectedSegments,false);

            }
            else if (mState == State.Bending)
            {
                Bend();
            }
        }

        public override void OnLeftButtonUp(Vect2 pMousepos)
        {
            base.OnLeftButtonUp(pMousepos);
            if (mState == State.Selected)
            {
                // No move happened in between, so the press and release count as a click.
                if (cfgHandleSelection)
                {
                    if (mLastSelected != null)
                    {
                        mLastSelected.IsSelected = !mLastSelected.IsSelected;
                    }
                }
                mState = State.StandBy;
                mCurrentDescriptor = null;
                mLastValidDescriptor = null;
            }
            else if (mState == State.Bending)
            {
                EndDragging(false);         
            }
        }

        #endregion

        #region keyboard event handling

        public override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Backspace is handled the same as Delete.
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) //Delete-Key
            {
                if (cfgHandleDeletingSegments)
                {
                    // Deletes only entities of kind ArcSegment from the polygon group, then tells
                    // listeners that the model changed.
                    GDeleteSelectedSegmentsCommand cmd = new GDeleteSelectedSegmentsCommand(GridPolygonGroup, -1, GMEntities.ArcSegment);
                    Execute(cmd);
                    NotifyModelChanged(null);
                }
            }
        }
        #endregion

        protected override ArcSegmentOperationDescriptor LastValidDescriptor
        {
            get { return mLastValidDescriptor; }
        }

        protected override GMEntities PickedSegments
        {
            get { return GMEntities.ArcSegment; }
        }

        /// <summary>
        /// Builds the descriptor from the polygon and segments and seeds the last valid copy with a
        /// clone. It records the starting drag so EndDragging can tell whether anything changed. In
        /// the manual case no mouse-based Bend runs here.
        /// </summary>
        protected override void StartDragging(GridPolygon gp, IEnumerable<Segment> segments, bool manual)
        {
            mCurrentDescriptor = new BendArcSegmentDescriptor(gp, segments);
            mLastValidDescriptor = mCurrentDescriptor.Clone();
            mInitialDrag = mLastValidDescriptor.CurrentDrag;
            if (!manual)
            {
                Bend();
            }
        }

        /// <summary>
        /// Assumes StartDragging has already run, because mLastValidDescriptor is read without a
        /// null check.
        /// </summary>
        protected override double GetDistanceForManualDrag()
        {
            return mLastValidDescriptor.CurrentDrag;
        }

        /// <summary>
        /// Snapping is tried in this order. First comes an intersection with the polygon's
        /// geometry, excluding arcs and points, within SnapRangeInWorld. Next comes a point on the
        /// descriptor's base line within the same range. Otherwise the raw cursor is used. The
        /// result goes into the inherited _snapped and _snapPointWorld fields.
        /// </summary>
        protected void Bend()
        {
            double range = SnapRangeInWorld;
            Intersection intersection = mCurrentDescriptor.GridPolygon.Snap(MouseposWorld, ~(GMEntities.Arc | GMEntities.Point), range);
            if (intersection == IntersectionType.Intersection)
            {
                _snapped = true;
                _snapPointWorld = intersection.GetVect2();
            }
            else
            {
                Vect2 snappedBaseLine;
                if (mCurrentDescriptor.BaseLine.Snap(MouseposWorld, range, out snappedBaseLine))
                {
                    _snapped = true;
                    _snapPointWorld = snappedBaseLine;
                }
                else
                {
                    _snapped = false;
                    _snapPointWorld = MouseposWorld;
                }
            }
            // The descriptor turns the snap point into a drag value. A result is cloned only when
            // IsValid holds, so the last valid state survives moves into invalid positions.
            double drag = mCurrentDescriptor.GetDrag(_snapPointWorld, range);
            mCurrentDescriptor.Calculate(drag);
            if (mCurrentDescriptor.IsValid)
            {
                mLastValidDescriptor = mCurrentDescriptor.Clone();
            }
            // Hides the straight joining segments while the preview shows the arc.
            mCurrentDescriptor.JoiningSegmentsVisible = false;
            mControl.Refresh();
        }

        /// <summary>
        /// For a mouse-driven drag, the joining segments hidden by Bend are shown again. The
        /// command runs only when the last valid drag differs from the starting drag, so a release
        /// with no change adds nothing. AfterCreateArc is raised either way, before the fields are
        /// cleared.
        /// </summary>
        protected override void EndDragging(bool manual)
        {
            if (!manual)
            {
                mCurrentDescriptor.JoiningSegmentsVisible = true;
            }
            if (mLastValidDescriptor.CurrentDrag != mInitialDrag)
            {
                CreateArcSegmentCommand cmd = new CreateArcSegmentCommand(mLastValidDescriptor);
                Execute(cmd);
            }
            if (AfterCreateArc != null)
            {
                AfterCreateArc();
            }
            mState = State.StandBy;
            mCurrentDescriptor = null;
            mLastValidDescriptor = null;
        }

        #region feedback drawing

        public override void DrawFeedback()
        {
            base.DrawFeedback();
            // mLastValidDescriptor is null outside a drag, hence the check. An invalid result
            // draws nothing, not even the distance line.
            if (mState == State.Bending && mLastValidDescriptor != null )
            {
                if (mLastValidDescriptor.IsValid)
                {
                    foreach (VisualDrawingElement e in mLastValidDescriptor.GetDrawingElements())
                    {
                        e.Draw(Device);
                    }
                    DrawFeedbackLine();
                }
            }
        }
        #endregion
    }
}
