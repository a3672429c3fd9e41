/*
 * Drags a net component handle of class Circ along its axis and commits the move as a command.
 * Input moves through StandBy, then Selected on left-down over a handle, then Moving on the first
 * mouse move. While moving, each move snaps the mouse, turns the snapped coordinate into an offset
 * from the handle and recalculates a movement descriptor, keeping the last valid one for drawing
 * and commit. A right click instead opens a dialog for a typed movement. Both paths end in
 * EndMovingNc, which executes the command and clears all drag state.
 */
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Tools.Dialogs;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using System.Drawing;
using System.Linq;
using VisualDrawing;
using VisualDrawing.Elements;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{
    public class XNetComponentMovementTool : XGridManagerTool
    {
        /// <summary>
        /// Working descriptor, recalculated in place during the drag; null again after EndMovingNc.
        /// </summary>
        protected GNcMovementDescriptor mDescriptor;
        /// <summary>
        /// Handle picked on left-down; CalcOffset measures from its Position, so it must be set
        /// before a drag starts.
        /// </summary>
        protected NetComponentHandle mLastSelected;
        protected State mState;

        /// <summary>
        /// Built with this tool; the Feedback properties below only pass values through to it.
        /// </summary>
        private FeedbackDrawer mFeedbackDrawer;

        //used to prevent any quirks and executes the movement after menu has been closed
        protected GNcMovementDescriptor mLastValidDescriptor;

        public XNetComponentMovementTool(ViewManager viewManager)
            : base(viewManager)
        {
            mIsSnapEnabled = true;
            mFeedbackDrawer = new FeedbackDrawer(this);
        }

        /// <summary>
        /// Selected and Moving both count as busy, not only an active drag.
        /// </summary>
        public override bool IsStandby
        {
            get
            {
                return (mState == State.StandBy);
            }
        }

        public override void Reset()
        {
            base.Reset();
            // Only the state is changed here; the descriptors and feedback mode keep their values.
            mState = State.StandBy;
        }


        public bool SnapToSameCmdGroupOnly { get; set; }

        #region FeedbackDrawer proxies

        /// <summary>
        /// Each of these properties gets and sets the same-named value on mFeedbackDrawer.
        /// </summary>
        public double FeedbackCrossLineLenghth
        {
            get { return mFeedbackDrawer.DimensionCrossLineLenghth; }
            set { mFeedbackDrawer.DimensionCrossLineLenghth = value; }
        }

        public Font FeedbackFont
        {
            get { return mFeedbackDrawer.DimensionFont; }
            set { mFeedbackDrawer.DimensionFont = value; }
        }

        public Brush FeedbackBrush
        {
            get { return mFeedbackDrawer.FeedbackBrush; }
            set { mFeedbackDrawer.FeedbackBrush = value; }
        }

        public string FeedbackFormatString
        {
            get { return mFeedbackDrawer.DimensionFormatString; }
            set { mFeedbackDrawer.DimensionFormatString = value; }
        }

        public TopBottom HorizontalFeedbackLinePosition
        {
            get { return mFeedbackDrawer.HorizontalDimensionLinePosition; }
            set { mFeedbackDrawer.HorizontalDimensionLinePosition = value; }
        }

        public LeftRight VerticalFeedbackLinePosition
        {
            get { return mFeedbackDrawer.VerticalDimensionLinePosition; }
            set { mFeedbackDrawer.VerticalDimensionLinePosition = value; }
        }

        public double DimensionLineDistance
        {
            get { return mFeedbackDrawer.DimensionLineDistance; }
            set { mFeedbackDrawer.DimensionLineDistance = value; }
        }
        #endregion


        #region Input handling

        public override void OnLeftButtonDown(Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);
            // Picks at the event position rather than MouseposCtrl, in every geometry view.
            var nch = ViewManager.PickObject(pMousepos, GMEntities.NetComponentHandle, GMGeomViewTypes.All) as NetComponentHandle;
            // Only Circ handles start a selection, and only from StandBy; a press in any other
            // state leaves the state unchanged.
            if (nch != null && nch.NCClass == NCClass.Circ && mState == State.StandBy)
            {
                mState = State.Selected;
                mLastSelected = nch;
            }
        }

        public override void OnMouseMove(Vect2 pMousepos, MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);

            // The first move after a press starts the drag, and later moves update it, so a click
            // without movement never creates a descriptor.
            if (mState == State.Selected)
            {
                StartMovingNc(mLastSelected);
            }
            else if (mState == State.Moving)
            {
                MoveNc();
            }
        }

        public override void OnLeftButtonUp(Vect2 pMousepos)
        {
            base.OnLeftButtonUp(pMousepos);

            if (mState == State.Selected)
            {
                // Release without movement just drops the selection; no command runs.
                mState = State.StandBy;
            }
            else if(mState == State.Moving)
            {
                EndMovingNc(false);
            }
        }

        public override void OnRightButtonDown(Vect2 pMousepos)
        {
            base.OnRightButtonDown(pMousepos);
            NetComponentHandle selectedNcHandle = null;

            //if mouse was moved after menu close (there are menu descriptions which might produce dialog box
            //e.g. typed value out of bounds causes error message) than mouse cursor could be away from the nc handle.
            //use last calculated descriptor
            if (mLastValidDescriptor != null)
            {
                // The handle is found again from the descriptor's orientation and position, not
                // from the cursor.
                selectedNcHandle = GpGroup.GetHandle(mLastValidDescriptor.Orientation, mLastValidDescriptor.Position);
            }
            else
            {
                //the idaal situation: get nc handle on mouse position
                selectedNcHandle = ViewManager.PickObject(pMousepos, GMEntities.NetComponentHandle, GMGeomViewTypes.All) as NetComponentHandle;
            }

            //if we have something to work with
            if (selectedNcHandle != null)
            {
                // The dialog comes from CreateDialog, so subclasses can change which dialog opens.
                GNcMovementDescriptor returnDescriptor = GMToolUtils.PopupNchMovementDialogAndCreateDesciptor(
                    GpGroup,
                    selectedNcHandle,
                    CreateDialog,
                        Configuration);

                // A null descriptor leaves the state and any drag as they are.
                if (returnDescriptor != null)
                {
                    mLastValidDescriptor = returnDescriptor;
                    // Passes true unless a drag is ongoing, so EndMovingNc skips EndFeedback only
                    // when feedback mode was never begun.
                    EndMovingNc(mState != State.Moving);
                }
            }
        }

        #region Resource & Dimension Popup Generation
        /// <summary>
        /// Horizontal handles get HSumHolderDialog and all other orientations VSumHolderDialog,
        /// placed at the last control-space mouse position; topd and bottomd are passed through
        /// unchanged.
        /// </summary>
        protected virtual ISumHolderDialog CreateDialog(double topd, double bottomd, Orientation orientation)
        {
            if (orientation == Orientation.Horziontal)
            {
                return new HSumHolderDialog(GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize, topd, bottomd);
            }
            else
            {
                return new VSumHolderDialog(GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize, topd, bottomd);
            }
        }
        #endregion
        #endregion

        #region Tool manipulation

        protected virtual void StartMovingNc(NetComponentHandle netComponentHandle)
        {
            mState = State.Moving;

            // The snap point starts at the raw mouse position, so CalcOffset does not use a snap
            // point left over from an earlier drag.
            _snapPointWorld = MouseposWorld;

            // Example: a vertical handle at position 100 with the mouse at x = 102 gives an offset
            // of 2 even before any snapping.
            var off = CalcOffset();

            ViewManager.BeginFeedback(GMGeomViewTypes.FGeomViews);
            ViewManager.UpdateViews(true);
            // The descriptor starts with command group -1 and the handle's current orientation and
            // position.
            mDescriptor = new GNcMovementDescriptor(GridPolygonGroup, -1, netComponentHandle.Orientation, netComponentHandle.Position, off, true);
            // The real handle is hidden in all views while the descriptor's drawing elements show
            // the moving state.
            netComponentHandle.SetGridObjectVisibility(false, GMViewTypes.All);
            mDescriptor.NetComponentsVisible = false;
            mLastValidDescriptor = mDescriptor;
            // The first update is called with true and this one with false, around the descriptor
            // setup.
            ViewManager.UpdateViews(false);

        }

        protected virtual void MoveNc()
        {
            // A vertical handle snaps only to vertical grid handles, vertical net component
            // handles and vertical grid lines, and a horizontal one only to the horizontal kinds.
            GMEntities snappingTo = mDescriptor.Orientation == Orientation.Vertical ? GMEntities.VGridHandle | GMEntities.VNetComponentHandle | GMEntities.VGridLine : GMEntities.HGridHandle | GMEntities.HNetComponentHandle | GMEntities.HGridLine;
            int cmdGroup = SnapToSameCmdGroupOnly ? -1 : mDescriptor.CommandGroup;
            var snapResult = GridPolygonGroup.Snap(MouseposWorld, snappingTo, SnapRangeInWorld, cmdGroup, null);

            // On an intersection the snapped point drives the offset; otherwise the raw mouse
            // position does.
            if (snapResult == IntersectionType.Intersection)
            {
                _snapPointWorld = snapResult.GetVect2();
                _snapped = true;
                
            }
            else
            {
                _snapPointWorld = MouseposWorld;
                _snapped = false;
            }


            double off = CalcOffset();
            // mLastValidDescriptor may be the same object as mDescriptor, so Calculate changes it
            // as well; the clone keeps the state from before this move.
            var oldDescriptor = mDescriptor.Clone();
            mDescriptor.Calculate(off);

            // If neither the new nor the prior state is valid, mLastValidDescriptor is not
            // reassigned.
            if (mDescriptor.IsValid)
            {
                mLastValidDescriptor = mDescriptor;
            }
            else if(oldDescriptor.IsValid) //we have new position out of bounds, but prior was in so keep it (we should show prior state to see what would be happen)
            {
                mLastValidDescriptor = oldDescriptor;
            }

            mLastValidDescriptor.Descriptors.First().JoiningSegments.ToArray();
        }

        protected virtual void EndMovingNc(bool fromMenu)
        {
            // EndFeedback and the mDescriptor access run only for a drag, which is the only path
            // where StartMovingNc began feedback and created mDescriptor.
            if (!fromMenu)
            {
                ViewManager.EndFeedback();
                mDescriptor.NetComponentsVisible = true;
            }

            if (mLastValidDescriptor.IsValid && !mLastValidDescriptor.Offset.IsZero())
            {
                //we check the off, because we might mess up 0 - offset command on nc row ends (name it: group command bug)
                var cmd = new GMoveNetComponentCommand(mLastValidDescriptor);
                Execute(cmd);
                // After the move, all net component handles of the moved command group are
                // selected.
                GridPolygonGroup.SelectAll(mLastValidDescriptor.CommandGroup, GMEntities.NetComponentHandle);
                NotifyModelChanged(null);

            }

            // This cleanup runs whether or not a command was executed.
            _snapped = false;
            mState = State.StandBy;
            mDescriptor = null;
            mLastValidDescriptor = null;

            ViewManager.UpdateViews(true);
            mControl.Refresh();
        }

        /// <summary>
        /// Vertical handles move along x and horizontal ones along y. Example: a horizontal handle
        /// at 50 with the snap point at y = 47.5 gives -2.5.
        /// </summary>
        protected double CalcOffset()
        {
            //just copy current movement to the other orienation (mouse X pos is used as nch pos: the way we work)
            var orientedSnapPoint = mLastSelected.Orientation == Orientation.Vertical ? (_snapPointWorld.x) : (_snapPointWorld.y);
            return orientedSnapPoint - mLastSelected.Position;
        }
        #endregion

        #region Drawing

        public override void DrawFeedback()
        {
            base.DrawFeedback();

            if (mState == State.Moving)
            {
                // Nothing is drawn until a valid descriptor exists, so an out-of-bounds first move
                // shows no preview.
                if (mDescriptor != null && mLastValidDescriptor != null && mLastValidDescriptor.IsValid)
                {
                    foreach (var element in mLastValidDescriptor.GetDrawingElements())
                    {
                        element.Draw(Device);
                    }

                    // Casts Device to GdiDrawingDevice to draw with GDI+ on its device context;
                    // the Graphics is disposed after the dimension lines.
                    using (var g = Graphics.FromHdc(((GdiDrawingControl.GdiDrawingDevice)Device).Hdc))
                    {
                        if (mLastValidDescriptor.Orientation == Orientation.Horziontal)
                        {
                            // Dimension lines sit at the moved position, e.g. position 100 plus
                            // offset 2 gives 102.
                            mFeedbackDrawer.DrawHDynamicDimensionLines(GridPolygonGroup, (mLastValidDescriptor.Position + mLastValidDescriptor.Offset), g);
                        }
                        else
                        {
                            mFeedbackDrawer.DrawVDynamicDimensionLines(GridPolygonGroup, (mLastValidDescriptor.Position + mLastValidDescriptor.Offset), g);
                        }
                    }
                }
            }
        }
        #endregion

        #region State enum
        protected enum State
        {
            StandBy, Selected, Moving
        }
        #endregion
    }
}
