/*
 * Common base for grid manager tools. It holds the edited grid polygon group, turns a pixel snap
 * range into world units and picks net nodes and objects under the mouse. It draws a snap marker
 * at _snapPointWorld once a derived tool has set _snapped. It also exposes the control's screen
 * location and size for placing popups, and a ClickAway event for derived tools to raise.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ViewManagement;
using VisualDrawing;


namespace Welnevan.GridManager.Tools
{
    public abstract class GridManagerTool : GDISubtool
    {
        protected Vect2 _snapPointWorld;
        protected bool _snapped;
        /// <summary>
        /// Snap tolerance in screen pixels; SnapRangeInWorld scales it to world units at the
        /// current zoom.
        /// </summary>
        private double _snapRangeInPixels = 3;
        protected ApproximateComparer Apx;

        /// <summary>
        /// Static and forwarded to GridManagerLocalization, so setting it changes the culture for
        /// every tool at once.
        /// </summary>
        public static CultureInfo CurrentCulture 
        {
            get
            {
                return GridManagerLocalization.Culture;
            }
            set
            {
                GridManagerLocalization.Culture = value;
            }
        }

        /// <summary>
        /// Only this constructor sets Apx and turns the base snap feedback off.
        /// </summary>
        protected GridManagerTool(CommandStack pCommandStack, GridPolygonGroup pGpGroup): base(pCommandStack)
        {
            mShowSnapFeedback = false;

            GridPolygonGroup = pGpGroup;
            Apx = pGpGroup.Apx;
        }

        protected GridManagerTool(GridPolygonGroup pGpGroup)
        {
            GridPolygonGroup = pGpGroup;
        }

        protected GridPolygonGroup GridPolygonGroup { get; private set; }

        public double SnapRangeInPixels
        {
            get { return _snapRangeInPixels; }
            set { _snapRangeInPixels = value; }
        }

        protected double SnapRangeInWorld
        {
            get
            {
                // Uses m11 of the device's to-world transform as the scale; e.g. 3 pixels with m11
                // = 0.5 gives 1.5 world units.
                double scale = mControl.Device.TransformToWorld.m11;
                return SnapRangeInPixels * scale;
            }
        }

        protected NetNode PickNetNode(int cmdGroup = -1)
        {
            return GpGroup.PickNetNode(MouseposWorld, cmdGroup, SnapRangeInWorld);
        }

        protected virtual GridObject PickObject(GMEntities pLookFor)
        {
            throw new NotImplementedException("Code based on old tightly coupled drawing. Need to reimplement based on views!");
        }

        public override bool IsStandby { get { return true; } }
        public GridPolygonGroup GpGroup
        {
            get { return GridPolygonGroup; }
            // Reset runs before the group is replaced, so the tool's state for the old group is
            // cleared first.
            set
            {
                Reset();
                GridPolygonGroup = value;
            }
        }

        public Point ControlsScreenLocation
        {
            get { return GdiDrawingControl.PointToScreen(new Point(0, 0)); }
        }

        public Size ControlsSize
        {
            get { return GdiDrawingControl.Size; }
        }

        public delegate void ClickAwayDelegate();
        public event ClickAwayDelegate ClickAway;
        protected void ExecClickAway()
        {
            if (ClickAway != null) ClickAway();
        }

        public override void OnMouseLeave()
        {
            mControl.Refresh();
        }

        public override void OnMouseEnter()
        {
            mControl.Refresh();
        }

        protected GridObject PickAtLastMousepos(GMEntities pLookFor)
        {
            // Returns null when the group has no view manager.
            return GridPolygonGroup.ViewManager != null ? GridPolygonGroup.ViewManager.PickObject(mControl.LastMouseposCtrl, pLookFor, GMViewTypes.All, true) : null;
        }


        /// <summary>
        /// Draws nothing unless a derived tool has set _snapped. Each draw builds a new SnapResult
        /// with a fresh Guid at _snapPointWorld.
        /// </summary>
        protected override void DrawSnapFeedback()
        {
            if (_snapped)
            {
                mSnapResult = new SnapResult(Guid.NewGuid(), SnapType.PointWorld, _snapPointWorld);
                base.DrawSnapFeedback();
            }
        }
    }
}
