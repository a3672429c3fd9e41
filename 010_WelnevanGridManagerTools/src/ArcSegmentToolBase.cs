/*
 * Shared base for the arc segment tools. It declares what each concrete tool must provide: its
 * last valid descriptor, the segment kind it picks, start and end of a drag with a manual flag,
 * and the distance for manual entry. It also supplies the common drawing of the labelled distance
 * line and the popup dialog for entering a distance.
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
using GdiDrawingControl;
using Welnevan.GridManager.Tools.Dialogs;
using VisualDrawing.Elements;

namespace Welnevan.GridManager.Tools
{
    public abstract class ArcSegmentToolBase : FeedbackDrawerTool
    {
        protected abstract ArcSegmentOperationDescriptor LastValidDescriptor { get; }

        /// <summary>
        /// Entity kind the tool works on; the bending tool returns ArcSegment and the creator tool
        /// returns Segment.
        /// </summary>
        protected abstract GMEntities PickedSegments { get; }
        protected abstract double GetDistanceForManualDrag();
        protected abstract void StartDragging(GridPolygon gp, IEnumerable<Segment> segments, bool manual);
        protected abstract void EndDragging(bool manual);

        public ArcSegmentToolBase(GridPolygonGroup pGpGroup)
            : base(pGpGroup)
        {
        }

        /// <summary>
        /// Draws a labelled line from the base line's center along its normal, scaled by the signed
        /// drag, so a negative drag points to the other side. Needs Device to be a GdiDrawingDevice
        /// and LastValidDescriptor to be non-null. The Graphics object is disposed by the using
        /// block after drawing.
        /// </summary>
        protected void DrawFeedbackLine()
        {
            double drag = LastValidDescriptor.CurrentDrag;
            LineSegment2 axisSegment = new LineSegment2(LastValidDescriptor.BaseLine);
            Vect2 n = axisSegment.NormalVector;
            using (Graphics gr = Graphics.FromHdc((Device as GdiDrawingDevice).Hdc))
            {
                mFeedbackDrawer.DrawLineWithDistanceLabel(axisSegment.Center, axisSegment.Center + n * drag, gr);
            }
        }

        #region Mouse Event Handling

        public override void OnRightButtonUp(Vect2 pMousepos)
        {
            base.OnRightButtonUp(pMousepos);
            throw new NotImplementedException("Code based on old tightly coupled drawing. Need to reimplement based on views!");
        }

        #endregion        

        /// <summary>
        /// System.Math.Round uses banker's rounding by default, so a distance of 12.5 appears as 12
        /// and 13.5 as 14.
        /// </summary>
        protected virtual IDistanceDialog CreatePopupDialog(double pDistance)
        {
            return new DistanceDialog(GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize, System.Math.Round(pDistance));
        }

    }
}
