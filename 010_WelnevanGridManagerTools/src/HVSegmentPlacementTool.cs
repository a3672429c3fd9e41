/*
 * Places a horizontal or vertical straight segment through the snapped mouse position inside a
 * grid polygon. CalculateLines turns the snap point into mClippedDestinations: the pieces of the
 * line left after cutting by the contour, and optionally by selected net components or the nearest
 * crossing segments. DrawFeedback previews those pieces with dimension and reference lines. A left
 * click adds the pieces as one command, and a right click first opens a dialog for typing the
 * distances.
 */
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Tools.Dialogs;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Commands;
using VisualDrawing;
using VisualDrawing.Graphics;

using GdiDrawingControl;

namespace Welnevan.GridManager.Tools
{
    public class HVSegmentPlacementTool : SegmentPlacementToolBase
    {
        protected Orientation mOrientation;
        /// <summary>
        /// Infinite line through the snap point; with nearest-segment cutting, the finite segment
        /// between the closest crossings. Either way it is the line before clipping.
        /// </summary>
        protected LineBase2 mDestination;
        protected bool cfgCutByNearestSegments;
        protected bool cfgCutBySelectedNetComponents = true;
        /// <summary>
        /// Set while the right-click dialog is open, so feedback keeps drawing after the mouse
        /// leaves the control for the dialog.
        /// </summary>
        bool mShowingPopupWindow;

        #region Creation

        public HVSegmentPlacementTool(GridPolygonGroup pGpGroup, Orientation pOrientation, CommandStack pCommandStack)
            : base(pCommandStack, pGpGroup)
        {
            mShowSnapFeedback = false;
            mOrientation = pOrientation;
        }
        #endregion

        #region Properties

        public bool CutBySelectedNetComponents { get { return cfgCutBySelectedNetComponents; } set { cfgCutBySelectedNetComponents = value; } }

        public bool CutByNearestSegments { get { return cfgCutByNearestSegments; } set { cfgCutByNearestSegments = value; } }

        /// <summary>
        /// Only segments parallel to the placed segment are snap targets.
        /// </summary>
        protected override GMEntities SnapTo
        {
            get
            {
                if (mOrientation == Orientation.HORIZONTAL)
                    return GMEntities.HBaySegment | GMEntities.HGPContourSegment | GMEntities.HNetLineEdge;
                else
                    return GMEntities.VBaySegment | GMEntities.VGPContourSegment | GMEntities.VNetLineEdge;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Adds a segment only when the mouse is inside and clipping produced pieces; any other
        /// release raises ClickAway.
        /// </summary>
        public override void OnLeftButtonUp(Vect2 pMousepos)
        {
            base.OnLeftButtonUp(pMousepos);
            if (mIsInside && mClippedDestinations != null && mClippedDestinations.Count > 0)
            {
                ExecuteAddSegment();
            } else
            {
                ExecClickAway();
            }
        }

        /// <summary>
        /// Without ClipGp, the group-level command runs in the command group of the last hovered
        /// polygon. With ClipGp, an action on that polygon alone is executed.
        /// </summary>
        protected void ExecuteAddSegment()
        {
            if (ClipGp == null)
            {
                GAddStraightSegmentGroupCommand cmd = new GAddStraightSegmentGroupCommand(GridPolygonGroup, GridPolygonGroup.CommandGroupOf(mLastHoveredGridPolygon), mClippedDestinations);
                Execute(cmd);

            } else
            {
                AddStraightSegmentGroupAction cmd = new AddStraightSegmentGroupAction(ClipGp, mClippedDestinations, false);
                Execute(cmd);
            }
        }

        public override void OnRightButtonUp(Vect2 pMousepos)
        {
            OnRightButtonDown(pMousepos);
            // Does nothing unless a polygon is hovered and its contour contains the snap point.
            if (mLastHoveredGridPolygon == null || !mLastHoveredGridPolygon.ContourPolygon.ContainsPoint(_snapPointWorld))
                return;

            mShowingPopupWindow = true;
            GdiDrawingControl.Refresh();

            // The dialog may move _snapPointWorld, so the lines are recalculated from it before
            // adding; a cancelled dialog adds nothing.
            if (GMToolUtils.PopupSegmentPlacementDialog(mLastHoveredGridPolygon, FeedbackScaleFactor, CreatePopupDialog, mOrientation, null, ref _snapPointWorld))
            {
                CalculateLines();
                if (mClippedDestinations != null && mClippedDestinations.Count > 0)
                    ExecuteAddSegment();
            }

            mShowingPopupWindow = false;
        }

        private ISumHolderDialog CreatePopupDialog(double topDistance, double bottomDistance, Orientation orientation)
        {
            // A non-horizontal request gets HSumHolderDialog and a horizontal one gets
            // VSumHolderDialog. Both are given the last mouse position in the control plus the
            // control's screen location and size.
            if (orientation != Orientation.HORIZONTAL)
            {
                return new HSumHolderDialog(GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize, topDistance, bottomDistance);
            } else 
            {
                return new VSumHolderDialog(GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize, topDistance, bottomDistance);
            }
        }


        /// <summary>
        /// Every path that leaves no placeable pieces sets mClippedDestinations to null, and the
        /// two early returns also skip the Refresh at the end.
        /// </summary>
        protected override void CalculateLines()
        {
            mDestination = new Line2(_snapPointWorld, mOrientation);
            if (mLastHoveredGridPolygon == null)
            {
                mClippedDestinations = null;
                return;
            }

            // Passed to each CutByContourAndSelectedNetComponents call below.
            Orientation oppositeOrientation = BaseMath.OppositeOrientation(mOrientation);


            if (cfgCutByNearestSegments)
            {
                // Nearest-segment cutting needs the snap point to lie inside the hovered contour.
                // It then spans only between the closest crossings along mOrientation, and any
                // exception while cutting leaves no pieces.
                if (!mLastHoveredGridPolygon.ContourPolygon.ContainsPoint(_snapPointWorld))
                {
                    mClippedDestinations = null;
                    return;
                }
                try
                {
                    Vect2 start, end;
                    mLastHoveredGridPolygon.TryGetClosestSegmentIntersectionPoints(_snapPointWorld, null, mOrientation, out start, out end);
                    mDestination = new LineSegment2(start, end);
                    mClippedDestinations = cfgCutBySelectedNetComponents ? 
                        mLastHoveredGridPolygon.CutByContourAndSelectedNetComponents(mDestination, _snapPointWorld, oppositeOrientation) :
                        mLastHoveredGridPolygon.ContourPolygon.CutByContour(mDestination);
                }
                catch
                {
                    mClippedDestinations = null;
                }
            } else
            {
                // Without nearest-segment cutting, the infinite line is cut by ClipGp when that is
                // set, otherwise by the whole group within the hovered polygon's command group.
                if (cfgCutBySelectedNetComponents)
                {
                    mClippedDestinations = ClipGp != null ?
                        ClipGp.CutByContourAndSelectedNetComponents(mDestination, _snapPointWorld, oppositeOrientation) : 
                        GridPolygonGroup.CutByContourAndSelectedNetComponents(mDestination, GridPolygonGroup.CommandGroupOf(mLastHoveredGridPolygon), _snapPointWorld, oppositeOrientation);
                } else
                {
                    mClippedDestinations = ClipGp != null ?
                        ClipGp.ContourPolygon.CutByContour(mDestination) : 
                        GridPolygonGroup.CutByContour(mDestination, GridPolygonGroup.CommandGroupOf(mLastHoveredGridPolygon), true);
                }
            }

            mControl.Refresh();
        }

        public override void DrawFeedback()
        {
            // With the mouse outside the control nothing is drawn, except while the placement
            // dialog is open.
            if (MouseLeft && !mShowingPopupWindow)
                return;
            
            base.DrawFeedback();
            
            if (!mIsInside || mClippedDestinations == null || mClippedDestinations.Count == 0)
                return;

            using (System.Drawing.Graphics graphics = GetGraphics())
            {
                mFeedbackDrawer.DrawSegmentFeedback(GridPolygonGroup, mClippedDestinations, graphics, FeedbackType.Default);

                // Dimension lines are measured at the snap point's y for horizontal segments and
                // at its x for vertical ones.
                if (mOrientation == Orientation.HORIZONTAL)
                    mFeedbackDrawer.DrawHDynamicDimensionLines(GridPolygonGroup, _snapPointWorld.y, graphics);
                else
                    mFeedbackDrawer.DrawVDynamicDimensionLines(GridPolygonGroup, _snapPointWorld.x, graphics);

                if (mIsInside)
                {
                    mFeedbackDrawer.DrawReferenceLinesToSegments(mLastHoveredGridPolygon, null, _snapPointWorld, graphics, mOrientation);
                }
            }
        }

        #endregion
    }
}
