/*
 * Places a straight segment with two clicks, or with two typed positions. mState moves from
 * FirstPoint to SecondPoint on a valid start and returns to FirstPoint after the second input,
 * whether or not a segment was added. CalculateLines builds mDestination from the first point to
 * the snapped cursor, aligns it to an axis when the two are close, and clips it against the
 * hovered group's contour. DrawFeedback previews the clipped pieces. ExecAddSegment runs only when
 * both endpoints' polygons share a command group.
 */
using System.Drawing;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Tools.Dialogs;

namespace Welnevan.GridManager.Tools
{
    public class FreeSegmentPlacementTool : SegmentPlacementToolBase
    {
        /// <summary>
        /// FirstPoint waits for a start; SecondPoint has a fixed start and follows the cursor for
        /// the end.
        /// </summary>
        protected enum State { FirstPoint, SecondPoint };
        protected State mState;

        protected Vect2 mFirstPoint;
        /// <summary>
        /// The full, unclipped segment that ExecAddSegment sends to the command.
        /// </summary>
        protected LineSegment2 mDestination;

        /// <summary>
        /// The polygon under the start point, compared with the hovered polygon's command group.
        /// </summary>
        protected GridPolygon mFirstPointGp;

        #region configuration values
        protected Pen cfgEndpointPen = Pens.Red;
        #endregion

        public FreeSegmentPlacementTool(GridPolygonGroup pGpGroup, CommandStack pCommandStack)
            : base(pCommandStack, pGpGroup)
        {
            // Base snap markers are turned off; DrawEndpointRect marks the point instead.
            ShowSnapFeedback = false;
        }

        public override void Reset()
        {
            base.Reset();
            // After a reset, IsStandby reports true again.
            mState = State.FirstPoint;
        }

        public override bool IsStandby
        {
            get { return mState == State.FirstPoint; }
        }

        /// <summary>
        /// Pen used for drawing the endpoint indicator.
        /// </summary>
        public Pen EndpointPen
        {
            get { return cfgEndpointPen; }
            set { cfgEndpointPen = value; }
        }

        public override void OnLeftButtonUp(Vect2 pMousepos)
        {
            base.OnLeftButtonUp(pMousepos);

            if (mState == State.FirstPoint)
            {
                // A start is accepted only while inside and not flagged as outside; any other
                // click is a click-away.
                if (mIsInside && !mWasOutside)
                {
                    mFirstPoint = _snapPointWorld;
                    mState = State.SecondPoint;
                    mFirstPointGp = mLastHoveredGridPolygon;
                }
                else
                {
                    ExecClickAway();
                }
            }
            else
            {
                // An end needs a non-degenerate destination and a polygon in the same command
                // group; any second click then returns to FirstPoint, accepted or not.
                if (mIsInside && !mWasOutside && mDestination != null && !mDestination.IsNullSegmentByDefaultApx
                    && GridPolygonsInSameCmdGroup)
                {
                    ExecAddSegment();
                }
                else
                {
                    ExecClickAway();
                }
                mState = State.FirstPoint;
            }
        }

        public override void OnRightButtonUp(Vect2 pMousepos)
        {
            // The typed position is entered in scaled units and divided back to world, e.g. 1500 /
            // 1000 = 1.5.
            base.OnRightButtonDown(pMousepos);

            IPositionDialog pp = CreatePopupDialog();
            if (pp.OpenPopup())
            {
                _snapPointWorld = pp.Position / FeedbackScaleFactor;
                if (mState == State.FirstPoint)
                {
                    // If no polygon lies at the typed point, the state stays FirstPoint.
                    mFirstPointGp = GpGroup.GetGridPolygonOnPosition(_snapPointWorld, -1);
                    if (mFirstPointGp != null)
                    {
                        mFirstPoint = _snapPointWorld;
                        mState = State.SecondPoint;
                    }
                }
                else
                {
                    // The lines are recomputed from the typed point before validation; unlike the
                    // click path, mIsInside is not checked here.
                    CalculateLines();
                    if (mDestination != null && !mDestination.IsNullSegmentByDefaultApx && GridPolygonsInSameCmdGroup)
                    {
                        ExecAddSegment();
                    }
                    mState = State.FirstPoint;
                }
            }
        }

        protected virtual IPositionDialog CreatePopupDialog()
        {
            // The dialog shows scaled units, e.g. world (0.2, 0.4) shows as (200, 400).
            Vect2 pos = _snapPointWorld * FeedbackScaleFactor;
            return new PositionDialog(GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize, pos);
        }

        protected override GMEntities SnapTo
        {
            get
            {
                return GMEntities.GRIDPOLYGON |
                    GMEntities.TRACE_HORIZONTAL |
                    GMEntities.TRACE_VERTICAL |
                    GMEntities.CHIPEDGE_BOT |
                    GMEntities.CHIPEDGE_TOP |
                    GMEntities.CHIPEDGE_LEFT |
                    GMEntities.CHIPEDGE_RIGHT;
            }
        }

        protected bool GridPolygonsInSameCmdGroup
        {
            get
            {
                // Both lookups run on every call, so the result follows whichever polygon is
                // hovered now.
                var begginningGpCmdGroup = GridPolygonGroup.CommandGroupOf(mFirstPointGp);
                var endGpCmdGroup = GridPolygonGroup.CommandGroupOf(mLastHoveredGridPolygon);
                return begginningGpCmdGroup == endGpCmdGroup;
            }
        }

        protected void ExecAddSegment()
        {
            // The command gets the hovered polygon's command group and the unclipped destination.
            GAddStraightSegmentCommand cmd = new GAddStraightSegmentCommand(
                GridPolygonGroup,
                GridPolygonGroup.CommandGroupOf(mLastHoveredGridPolygon),
                mDestination);
            Execute(cmd);
        }

        protected override void CalculateLines()
        {
            if (mState == State.FirstPoint)
            {
                // While waiting for a start, the first point tracks the cursor and nothing is
                // previewed.
                mFirstPoint = _snapPointWorld;
                mDestination = null;
                mClippedDestinations = null;
            }
            else
            {
                // The snap tolerance in pixels is converted to world units using m11 of the world
                // transform, e.g. 5 px × 0.01 = 0.05. x is tested first, so a point near both axes
                // only gets x aligned, giving a vertical segment.
                double worldToDeviceScale = mControl.Device.TransformToWorld.m11;
                if (BaseMath.NearZero(mFirstPoint.x - _snapPointWorld.x, SnapRangeInPixels * worldToDeviceScale))
                {
                    _snapPointWorld.x = mFirstPoint.x;
                }
                else if (BaseMath.NearZero(mFirstPoint.y - _snapPointWorld.y, SnapRangeInPixels * worldToDeviceScale))
                {
                    _snapPointWorld.y = mFirstPoint.y;
                }

                mDestination = new LineSegment2(mFirstPoint, _snapPointWorld);
                if (!mIsInside)
                {
                    // Outside a polygon, nothing is clipped or previewed.
                    mClippedDestinations = null;
                }
                else
                {
                    // The destination is clipped against the contour of the hovered polygon's
                    // command group.
                    mClippedDestinations = GridPolygonGroup.CutByContour(mDestination, GridPolygonGroup.CommandGroupOf(mLastHoveredGridPolygon), true);
                }
            }
        }

        public override void DrawFeedback()
        {
            base.DrawFeedback();

            // Nothing is drawn while the cursor is outside, or flagged as having been outside.
            if (!mIsInside || mWasOutside)
            {
                return;
            }


            GdiDrawingControl.GdiDrawingDevice gdiDDev = (Device as GdiDrawingControl.GdiDrawingDevice);
            Matrix3x3 worldToControlTransform = mControl.Device.TransformToDevice;

            // A Graphics is made on the device's HDC and disposed at the end of the block.
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHdc(gdiDDev.Hdc))
            {
                Vect2 firstPointCtrl = worldToControlTransform.HomogeneTransform(mFirstPoint);

                // Guides and the marker are drawn while choosing a start, and during the second
                // point only when both polygons share a command group.
                if (mState == State.FirstPoint || GridPolygonsInSameCmdGroup)
                {
                    Vect2 secondPointCtrl = worldToControlTransform.HomogeneTransform(_snapPointWorld);

                    DrawEndpointRect(secondPointCtrl, g);
                    mFeedbackDrawer.DrawReferenceLinesToSegments(mLastHoveredGridPolygon, null, _snapPointWorld, g, Orientation.HORIZONTAL);
                    mFeedbackDrawer.DrawReferenceLinesToSegments(mLastHoveredGridPolygon, null, _snapPointWorld, g, Orientation.VERTICAL);
                    mFeedbackDrawer.DrawHDynamicDimensionLines(GridPolygonGroup, _snapPointWorld.y, g);
                    mFeedbackDrawer.DrawVDynamicDimensionLines(GridPolygonGroup, _snapPointWorld.x, g);
                }

                // The preview needs a non-empty clipped list in addition to the same-group check.
                if (mState == State.SecondPoint && mClippedDestinations != null
                    && mClippedDestinations.Count != 0 && GridPolygonsInSameCmdGroup)
                {
                    mFeedbackDrawer.DrawSegmentFeedback(GridPolygonGroup, mClippedDestinations, g);
                }
            }
        }

        protected void DrawEndpointRect(Vect2 pControlPosition, Graphics g)
        {
            // A 4×4 pixel square whose corner is 2 pixels up and left of the point, so it is
            // centred on it.
            g.DrawRectangle(cfgEndpointPen, (int)pControlPosition.x - 2, (int)pControlPosition.y - 2, 4, 4);
        }
    }
}
