using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{

    /// <summary>
    /// Base for tools that place segments inside grid polygons, tracking the hovered polygon,
    /// snapping and an optional clip polygon chosen by SegmentClipMode.
    /// </summary>
    public abstract class XSegmentPlacementToolBase : XFeedbackDrawerTool
    {
        public enum ClipMode
        {
            /// <summary>
            /// clip is off
            /// </summary>
            Never,
            /// <summary>
            /// clip by selected gridpolygon
            /// </summary>
            ClipBySelectedGridPolygon,
            /// <summary>
            /// clip by last hovered gridpolygon
            /// </summary>
            ClipByHoveredGridPolygon,
            /// <summary>
            /// clip by last hovered gridpolygon if shift is pressed
            /// </summary>
            ClipByHoveredGridPolygonWhenShiftPressed,
            /// <summary>
            /// is determined by concrete implementation
            /// </summary>
            DefinedByMultiSegmentDataProvider,

            // The names the RenviRen division tools use: a segment extended to the polygon's
            // contour is not clipped; a landing deck lies in the polygon under the mouse.
            Extend = Never,
            ExtendToBothEnds = Never,
            RoofSpan = Never,
            LandingDeck = ClipByHoveredGridPolygon,

            // The names 039's division managers use: the multisegment tools take the clip mode
            // from their data provider, which answers Second (the hovered polygon) for the
            // rectangle placement and First (the hovered polygon with Shift) otherwise.
            MultisegmentAdapting = DefinedByMultiSegmentDataProvider,
            Multi = DefinedByMultiSegmentDataProvider,
            Second = ClipByHoveredGridPolygon,
            First = ClipByHoveredGridPolygonWhenShiftPressed,
            None = Never,
            Radial = Never
        }

        #region Fields

        protected GridPolygon _lastHoveredGridPolygon;
        protected List<LineSegment2> _clippedDestinations = new List<LineSegment2>();

        protected bool _isInside;
        protected bool _wasOutside = true;

        #endregion

        public XSegmentPlacementToolBase(ViewManager viewManager)
            : base(viewManager)
        {
        }

        /// <summary>
        /// The group of the hovered polygon is passed when SnapToSameCmdGroupOnly is set, otherwise
        /// -1.
        /// </summary>
        protected int GetActualSnappingCmdGroup()
        {
            return SnapToSameCmdGroupOnly ? GridPolygonGroup.CommandGroupOf(_lastHoveredGridPolygon) : -1;
        }

        public bool SnapToSameCmdGroupOnly
        {
            get;
            set;
        }

        public ClipMode SegmentClipMode
        {
            get;
            set;
        }

        protected abstract GMEntities SnapTo { get; }

        protected virtual GridPolygon ClipGp
        {
            get
            {
                return GetGridPolygonByClipMode(SegmentClipMode);
            }
        }

        /// <summary>
        /// Returns null for Never, for DefinedByMultiSegmentDataProvider, and for the shift mode
        /// while shift is up; a null clip polygon therefore has to be handled by callers.
        /// </summary>
        protected GridPolygon GetGridPolygonByClipMode(ClipMode clipMode)
        {
            if (clipMode == ClipMode.ClipBySelectedGridPolygon)
            {
                return GridPolygonGroup.SelectedGridPolygon;
            }
            else if (clipMode == ClipMode.ClipByHoveredGridPolygon || (clipMode == ClipMode.ClipByHoveredGridPolygonWhenShiftPressed && GdiDrawingControl.ShiftKeyPressed))
            {
                return _lastHoveredGridPolygon;
            }

            return null;
        }

        protected Graphics GetGraphics()
        {
            return Graphics.FromHdc((Device as GdiDrawingControl.GdiDrawingDevice).Hdc);
        }

        #region User inputs

        //we need this becausue we see no intersection points, when the grid poly edges are "too far", but we still want to be able
        //to start/end drawing
        protected virtual double GpSnapEpsilon
        {
            get
            {
                // Five times the snap range; with a snap range of 2 world units, polygons up to 10
                // units away still count as hovered.
                return 5 * SnapRangeInWorld;
            }
        }

        protected virtual bool StrictSnapping
        {
            get
            {
                return true;
            }

        }

        private bool _snappedPreviously;
        public override void OnMouseMove(Vect2 pMousepos, MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);

            // Hover search ignores command groups (-1), unlike the snap below.
            _lastHoveredGridPolygon = GridPolygonGroup.GetNearestGridPolygon(MouseposWorld, -1, GpSnapEpsilon);

            //so this can be also used for interior segments

            _isInside = _lastHoveredGridPolygon != null && Filters.Apply(this, GpGroup).Contains(_lastHoveredGridPolygon);

            if (_lastHoveredGridPolygon != null)
            {
                int cmdGroup = GetActualSnappingCmdGroup();

                var snap = GridPolygonGroup.Snap(MouseposWorld, SnapTo, SnapRangeInWorld, cmdGroup: cmdGroup);
                GridPolygon gp;
                if (StrictSnapping)
                {
                    // With strict snapping the polygon has to contain the snap point, or the mouse
                    // if nothing snapped; otherwise the hovered polygon is enough.
                    gp = snap == IntersectionType.Intersection ? GridPolygonGroup.GetGridPolygonOnPosition(snap.GetVect2()) : GridPolygonGroup.GetGridPolygonOnPosition(MouseposWorld);
                }
                else
                {
                    gp = _lastHoveredGridPolygon;
                }

                if (gp != null)
                {
                    _wasOutside = false;
                    if (snap == IntersectionType.Intersection)
                    {
                        Console.WriteLine("ah SNAP!");
                        _snapped = true;
                        _snapPointWorld = snap.GetVect2();
                    }
                    else
                    {
                        snap = GridPolygonGroup.Snap(MouseposWorld, SnapTo, SnapRangeInWorld, cmdGroup:cmdGroup);
                        _snapped = false;
                        _snapPointWorld = MouseposWorld;
                    }

                    _snappedPreviously = _snapped;
                }
                else
                {
                    _snapped = false;
                    // Off every polygon, the last snapped point is kept if the previous move
                    // snapped, so the preview does not jump back to the cursor.
                    if (!_snappedPreviously)
                    {
                        _snapPointWorld = MouseposWorld;
                    }

                }

                // Lines are recalculated only while a polygon is hovered; otherwise the previous
                // lines remain.
                CalculateLines();
            }
            else
            {
                _wasOutside = true;
                _isInside = false;
                _snapped = false;
            }
        }

        //reset clip and start placement
        //calculate dims on shift change
        public override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Shift can switch the hovered-polygon clip mode on or off, so lines are recalculated
            // when it is pressed or released.
            if (e.KeyCode == Keys.ShiftKey)
            {

                CalculateLines();
                mControl.Refresh();
            }

            if (e.KeyCode == Keys.Escape)
            {
                Reset();
            }
        }

        public override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (e.KeyCode == Keys.ShiftKey)
            {
                CalculateLines();
                mControl.Refresh();
            }
        }

        #endregion



        protected abstract void CalculateLines();

    }
}
