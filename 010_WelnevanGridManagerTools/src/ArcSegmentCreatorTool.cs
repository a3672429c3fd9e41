/*
 * Lets the user turn straight segments of a grid polygon into an arc by dragging away from them.
 * StartDragging builds a CreateArcSegmentDescriptor and keeps a clone as the last valid one. Each
 * mouse move in Selected or Dragging runs Drag, which derives a signed distance from the base
 * line, recalculates the descriptor and refreshes the control. DrawFeedback paints the last valid
 * arc with its distance line. On release, EndDragging executes a CreateArcSegmentCommand only if
 * an arc was produced, returns to StandBy and raises AfterCreateArc.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Descriptors;
using VisualDrawing;
using VisualDrawing.Elements;
using GdiDrawingControl;
using Welnevan.GridManager.Tools.Dialogs;

namespace Welnevan.GridManager.Tools
{
    public class ArcSegmentCreatorTool : ArcSegmentToolBase
    {
        #region non constructor member variables

        protected CreateArcSegmentDescriptor mCurrentDescriptor = null;
        protected CreateArcSegmentDescriptor mLastValidDescriptor = null;
        /// <summary>
        /// Unlike the bending tool, Selected here already counts as not being in standby (see
        /// IsStandby).
        /// </summary>
        protected State mState = State.StandBy;
        protected enum State
        {
            StandBy,
            Selected,
            Dragging,
        }

        public delegate void AfterCreateArcDelegate();
        public event AfterCreateArcDelegate AfterCreateArc;

        #endregion

        #region constructor

        public ArcSegmentCreatorTool(GridPolygonGroup pGpGroup)
            : base(pGpGroup)
        {
            // Turns on the inherited snapping flag for this tool.
            mIsSnapEnabled = true;
        }
        #endregion

        #region properties
        public override bool IsStandby
        {
            get { return mState == State.StandBy; }
        }
        #endregion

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

        #region Mouse Event Handling

        public override void OnLeftButtonDown(Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);
            throw new NotImplementedException("Code based on old tightly coupled drawing. Need to reimplement based on views!");
        }

        public override void OnMouseMove(Vect2 pMousepos, VisualDrawing.VisualDrawingTool.MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);
            // The first move after a selection switches to Dragging; later moves stay there and
            // recalculate.
            if (mState == State.Selected || mState == State.Dragging)
            {
                mState = State.Dragging;
                Drag();
            }            
        }

        public override void OnLeftButtonUp(Vect2 pMousepos)
        {
            // A release without a move drops the current descriptor and returns to StandBy.
            if (mState == State.Selected)
            {
                mState = State.StandBy;
                mCurrentDescriptor = null;
            }
            else if (mState == State.Dragging)
            {
                EndDragging(false);
            }
        }
        #endregion

        protected override GMEntities PickedSegments
        {
            get { return GMEntities.Segment; }
        }

        protected override ArcSegmentOperationDescriptor LastValidDescriptor
        {
            get { return mLastValidDescriptor; }
        }

        /// <summary>
        /// Returns 0.0 when no drag is in progress.
        /// </summary>
        protected override double GetDistanceForManualDrag()
        {
            if (LastValidDescriptor != null)
            {
                return LastValidDescriptor.CurrentDrag;
            }
            return 0.0;
        }

        /// <summary>
        /// The manual flag is not used here, and nothing is calculated yet; the first result comes
        /// from Drag.
        /// </summary>
        protected override void StartDragging(GridPolygon gp, IEnumerable<Segment> ssEnum, bool manual)
        {
            mCurrentDescriptor = new CreateArcSegmentDescriptor(gp, ssEnum);
            mLastValidDescriptor = mCurrentDescriptor.Clone();
        }


        /// <summary>
        /// Only the polygon is tried for snapping here; the base line is not. The drag is the
        /// distance from the infinite line through the base line to the snap point. Without a snap,
        /// a distance close to half the base length is locked to exactly that half, as judged by
        /// BaseMath.NearZero against the snap range. For a base length of 10, radius 5, cursor
        /// distance 4.8 and range 0.5, the difference 0.2 is tested.
        /// </summary>
        protected void Drag()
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
                _snapped = false;
                _snapPointWorld = MouseposWorld;
            }
            double drag = new Line2(mCurrentDescriptor.BaseLine).Distance(_snapPointWorld);
            if (!_snapped)
            {
                double radius = mCurrentDescriptor.BaseLine.Length * 0.5;
                if (BaseMath.NearZero(radius - drag, range))
                {
                    drag = radius;
                }
            }
            // A point right of the base line gives a negative drag, so the sign records which side
            // of the base line the cursor is on.
            if (mCurrentDescriptor.BaseLine.IsRight(_snapPointWorld))
            {
                drag = -drag;
            }
            mCurrentDescriptor.Calculate(drag);
            if (mCurrentDescriptor.IsValid)
            {
                mLastValidDescriptor = mCurrentDescriptor.Clone();
            }
            // The straight segments stay visible while no arc could be computed and are hidden
            // once there is an arc to preview.
            mCurrentDescriptor.JoiningSegmentsVisible = mCurrentDescriptor.Arc == null;
            mControl.Refresh();
        }

        /// <summary>
        /// Shows the joining segments again before committing. A command runs only if the last
        /// valid descriptor holds an arc, and that descriptor must be non-null here. The fields are
        /// cleared before AfterCreateArc fires, so handlers see the tool in StandBy.
        /// </summary>
        protected override void EndDragging(bool manual)
        {
            if (mCurrentDescriptor != null)
            {
                mCurrentDescriptor.JoiningSegmentsVisible = true;
            }
            if (mLastValidDescriptor.Arc != null)
            {
                CreateArcSegmentCommand cmd = new CreateArcSegmentCommand(mLastValidDescriptor);
                Execute(cmd);
            }
            mState = State.StandBy;
            mCurrentDescriptor = null;
            mLastValidDescriptor = null;

            if (AfterCreateArc != null)
            {
                AfterCreateArc();
            }
        }


        #region feedback drawing

        public override void DrawFeedback()
        {
            base.DrawFeedback();
            // Feedback is drawn only while dragging, and only for a valid result that actually has
            // an arc.
            if (mState == State.Dragging && mLastValidDescriptor.IsValid && mLastValidDescriptor.Arc != null)
            {
                foreach (VisualDrawingElement e in mLastValidDescriptor.GetDrawingElements())
		        {
			        e.Draw(Device);
		        }
                DrawFeedbackLine();
            }
        }
        #endregion
    }
}
