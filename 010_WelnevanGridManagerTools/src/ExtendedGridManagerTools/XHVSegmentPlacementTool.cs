/*
 * Places a horizontal or vertical straight segment through the snapped point inside the hovered
 * grid polygon. CalculateLines builds a line of the tool's orientation through _snapPointWorld and
 * cuts it into _clippedDestinations, in one of three ways chosen by the two Cut flags. It cuts
 * against ClipGp when that is set, or otherwise against the command group of the hovered polygon.
 * Releasing the left button adds those pieces when the cursor is inside and pieces exist, and
 * otherwise counts as a click away. The right button opens a distance dialog that can move the
 * snap point before the pieces are recomputed and added. DrawFeedback previews the pieces with
 * dimension and reference lines.
 */
using System;
using System.Collections.Generic;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ViewManagement;
using Welnevan.GridManager.Tools.Dialogs;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.CalculatedObjects;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{
    public class XHVSegmentPlacementTool : XSegmentPlacementToolBase
    {
        /// <summary>
        /// Snap masks chosen by orientation in SnapTo.
        /// </summary>
        private const GMEntities HorizontalSnapEntities = (GMEntities)8708;
        private const GMEntities VerticalSnapEntities = (GMEntities)4354;

        /// <summary>
        /// Fixed at construction; decides the direction of every placed line and which dimension
        /// lines are drawn.
        /// </summary>
        protected Orientation _orientation;
        /// <summary>
        /// The uncut line; in nearest-segment mode it becomes the segment between the closest
        /// segments on either side of the snap point.
        /// </summary>
        protected LineBase2 _destination;

        #region Properties

        public bool CutBySelectedNetComponents { get; set; }

        /// <summary>
        /// Checked before CutBySelectedNetComponents; when both are set, the line is first bounded
        /// by the nearest segments and then cut by the contour and the selected net components.
        /// </summary>
        public bool CutByNearestSegments { get; set; }
        #endregion

        public XHVSegmentPlacementTool(ViewManager viewManager, Orientation orientation) 
            : base(viewManager)
        {
            mShowSnapFeedback = false;
            _orientation = orientation;
        }

        protected override GMEntities SnapTo
        {
            get
            {
                if (_orientation == Orientation.Horizontal)
                    return HorizontalSnapEntities;
                else
                    return VerticalSnapEntities;
            }
        }

        /// <summary>
        /// True while the distance dialog is open, so DrawFeedback keeps drawing even if the mouse
        /// has left the control.
        /// </summary>
        bool mShowingPopupWindow;
        public override void OnLeftButtonUp(Vect2 mousepos)
        {
            base.OnLeftButtonUp(mousepos);
           
            // Adds only when the cursor is inside and the last calculation produced at least one
            // piece.
            if (_isInside && _clippedDestinations != null && _clippedDestinations.Count > 0)
				ExecuteAddSegment();
            else
                ExecClickAway();
        }

        protected void ExecuteAddSegment() 
        {
            // Without ClipGp, each piece is cast to LineSegment2 by the foreach and added as a
            // group on the hovered polygon's command group.
            if(ClipGp == null)
            {
                var lines = new List<LineBase2>();
                foreach (LineSegment2 i in _clippedDestinations)
                {
                    lines.Add(i);
                }
                var c = new GAddStraightSegmentGroupCommand(GridPolygonGroup, GridPolygonGroup.CommandGroupOf(_lastHoveredGridPolygon), lines);
                Execute(c);
            }
            else
            {
                // when doing add seg on GridPolygon in coords -> add only on this GridPolygon
                var a = new AddStraightSegmentGroupAction(ClipGp, _clippedDestinations, false);
                Execute(a);
            }
        }

        public override void OnRightButtonUp(Vect2 pMousepos)
        {
            base.OnRightButtonDown(pMousepos);

            // Returns unless a polygon is hovered and the snap point lies inside its contour.
            if (_lastHoveredGridPolygon == null || !_lastHoveredGridPolygon.ContourPolygon.ContainsPoint(_snapPointWorld))
                return;
            mShowingPopupWindow = true;
            GdiDrawingControl.Refresh();
            // The dialog may rewrite _snapPointWorld through the ref argument, so the pieces are
            // recomputed from the new point before adding.
            if (GMToolUtils.PopupSegmentPlacementDialog(_lastHoveredGridPolygon, World2MeasurementUnitScale,CreatePopupDialog, _orientation, null, ref _snapPointWorld))
            {
                CalculateLines();
                if (_clippedDestinations != null && _clippedDestinations.Count > 0)
                    ExecuteAddSegment();
            }
            mShowingPopupWindow = false;
        }

        /// <summary>
        /// Factory handed to the dialog helper: horizontal orientation yields VSumHolderDialog,
        /// vertical yields HSumHolderDialog.
        /// </summary>
        private ISumHolderDialog CreatePopupDialog(double topDistance, double bottomDistance, Orientation orientation)
        {
            if (orientation == Orientation.Horizontal) return new VSumHolderDialog(GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize, topDistance, bottomDistance);
            return new HSumHolderDialog(GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize, topDistance, bottomDistance);
        }

        protected override void CalculateLines()
        {
            // Set before any early return, so _destination always matches the current snap point.
            _destination = new Line2(_snapPointWorld, _orientation);
            if (_lastHoveredGridPolygon == null)
            {
                _clippedDestinations = null;
                return;
            }
            
            // The orientation across the placed line, passed to the net-component cuts.
            Orientation opposite = Math.Geometry.Orientation.Horizontal;
            
            if (_orientation == Orientation.Horizontal)
                opposite = Math.Geometry.Orientation.Vertical;

            if (CutByNearestSegments)
            {
                // Nearest-segment mode needs the snap point inside the hovered polygon's contour,
                // otherwise there is nothing to place.
                if (!_lastHoveredGridPolygon.ContourPolygon.ContainsPoint(_snapPointWorld))
                {
                    _clippedDestinations = null;
                    return;
                }

                
                // Any exception while finding the bounding segments or cutting leaves no pieces,
                // so nothing is previewed or added.
                try
                {
                    Vect2 leftTop, rightBottom;
                    _lastHoveredGridPolygon.TryGetClosestSegmentIntersectionPoints(_snapPointWorld, null, _orientation, out leftTop, out rightBottom);
                    _destination = new LineSegment2(leftTop, rightBottom);

                    _clippedDestinations = CutBySelectedNetComponents ? 
                        _lastHoveredGridPolygon.CutByContourAndSelectedNetComponents(_destination, _snapPointWorld, opposite) :
                        _lastHoveredGridPolygon.ContourPolygon.CutByContour(_destination);
                }
                catch
                {
                    _clippedDestinations = null;
                }
            }
			else if (CutBySelectedNetComponents)
			{
				// Cuts by contour and selected net components, within ClipGp alone or across the
				// hovered polygon's command group.
				_clippedDestinations = (ClipGp == null) ? 
					GridPolygonGroup.CutByContourAndSelectedNetComponents(_destination, GridPolygonGroup.CommandGroupOf(_lastHoveredGridPolygon), _snapPointWorld, opposite) :
					ClipGp.CutByContourAndSelectedNetComponents(_destination, _snapPointWorld, opposite);
			}
			else
			{
				// Plain contour cut, again within ClipGp alone or across the command group.
				_clippedDestinations = (ClipGp == null) ? 
					GridPolygonGroup.CutByContour(_destination, GridPolygonGroup.CommandGroupOf(_lastHoveredGridPolygon), true) : 
					ClipGp.ContourPolygon.CutByContour(_destination);
			}
			
			// Reached only on the paths that produce a cut; the early returns above skip this
			// repaint.
			mControl.Refresh();
        }

		public override void DrawFeedback()
		{
			// Feedback is suppressed once the mouse has left the control, unless the dialog is
			// open.
			if (MouseLeft && !mShowingPopupWindow) return;
			base.DrawFeedback();
			if (!_isInside || _clippedDestinations == null || _clippedDestinations.Count == 0) { return; }
			using (var g = GetGraphics()) {
				FeedbackDrawer.DrawSegmentFeedback(GridPolygonGroup, _clippedDestinations, g);
                // Dimension lines use the coordinate that fixes the line's position: y for
                // horizontal lines, x for vertical ones.
                if (_orientation == Orientation.Horizontal)
					FeedbackDrawer.DrawHDynamicDimensionLines(GridPolygonGroup, _snapPointWorld.y, g);
				else
					FeedbackDrawer.DrawVDynamicDimensionLines(GridPolygonGroup, _snapPointWorld.x, g);
                if(_isInside)
                    FeedbackDrawer.DrawReferenceLinesToSegments(_lastHoveredGridPolygon, null, _snapPointWorld, g, _orientation);
			}
		}
    }
}
