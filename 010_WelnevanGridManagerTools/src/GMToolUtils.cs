/*
 * Static helpers shared by the grid tools. One renders a grid polygon group's objects into a
 * bitmap. Two others open a sum-holder dialog for the gaps on either side of an item and turn the
 * user's change into a new position. Dialog creation is passed in as a delegate, so each caller
 * picks the dialog type while these helpers work out the distances and apply the result.
 */
using System;
using System.Drawing;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.Tools.Dialogs;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using GdiDrawingControl;
using Welnevan.GridManager.GridObjects;
using VisualDrawing.Graphics;

namespace Welnevan.GridManager.Tools
{
    public static class GMToolUtils
    {
        /// <summary>
        /// Grows the bounding box along its diagonal at each end by pMarginRate times the diagonal
        /// length, then keeps the box's aspect ratio in the bitmap. Example: a box 0..100 by 0..50
        /// with rate 0.1 gives margins (10, 5) and a box -10..110 by -5..55. For width 400 that
        /// gives a height of 200; the height is truncated to int.
        /// </summary>
        public static Bitmap RenderObjects(int pDesiredWidth, GridPolygonGroup pGpGroup, GMEntities pObjects, double pMarginRate)
        {
            AABB2 aabb = pGpGroup.BoundingBox;

            // scale margins in direction vector
            Vect2 margins = aabb.Max - aabb.Min;
            margins.Normalize();
            Vect2 marginsScaled = margins * aabb.DiagonalLength * pMarginRate;

            // calculate bitmap of desired with
            aabb.Min = aabb.Min - marginsScaled;
            aabb.Max = aabb.Max + marginsScaled;
            double whRatio = aabb.Height / aabb.Width;
            int height = (int)(pDesiredWidth * whRatio);

            BitmapDrawingDevice dd = new BitmapDrawingDevice(pDesiredWidth, height, aabb);
            
            pGpGroup.RenderObjects(pObjects, dd);
            return dd.Bitmap;
        }

        /// <summary>
        /// b and a are the neighbours before and after the handle. dist1 is the gap to b and dist2
        /// the gap to a, both rounded to measurement units when a configuration is given. The
        /// dialog's change is in measurement units, so it is divided by World2MeasurementUnitScale
        /// and negated; e.g. TopChange 500 with scale 1000 moves the handle by -0.5 world units.
        /// Returns null when the dialog is cancelled.
        /// </summary>
        public static GNcMovementDescriptor PopupNchMovementDialogAndCreateDesciptor(GridPolygonGroup GpGroup, NetComponentHandle mHandle, CreateSumHolderDialogDelegate CreateDialog, ViewConfiguration configuration = null)
        {
            double world2msu = configuration == null ? 1.0D : configuration.World2MeasurementUnitScale;
            GNcMovementDescriptor movementDescriptor = null;
            NetComponentHandle a, b;
            GpGroup.GetNeighbours(mHandle, out b, out a);
            double dist1 = mHandle.Position - b.Position;
            double dist2 =  a.Position- mHandle.Position;
            if (configuration != null)
            {
                dist1 = configuration.ToRoundedMeasurementUnits(dist1);
                dist2 = configuration.ToRoundedMeasurementUnits(dist2);
            }

            // Horizontal handles get a vertical dialog with the two gaps swapped and read
            // TopChange; all other handles read BottomChange.
            if (mHandle.Orientation == Orientation.HORIZONTAL) 
            {
                ISumHolderDialog dlg = CreateDialog(dist2, dist1, Orientation.VERTICAL);
            
                if (dlg.OpenPopup())
                {
                    movementDescriptor = new GNcMovementDescriptor(GpGroup, -1, mHandle.Orientation, mHandle.Position,
                        -dlg.TopChange / world2msu, false);
                }
            } else 
            {
                ISumHolderDialog dlg = CreateDialog(dist1, dist2, Orientation.HORIZONTAL);

                if (dlg.OpenPopup())
                {
                    movementDescriptor = new GNcMovementDescriptor(GpGroup, -1, mHandle.Orientation, mHandle.Position,
                        -dlg.BottomChange / world2msu, false);
                }
            }

            return movementDescriptor;
        }

        /// <summary>
        /// Measures the gaps from the snap point to the closest segments across pOrientation and
        /// scales them by FeedbackScaleFactor for display. It then moves the snap point by the
        /// dialog's change divided back by that factor. Example: bottom 0, top 10, snap y 4 and
        /// factor 100 show 600 and 400, and a BottomChange of 50 moves y to 4.5. pSnapPointWorld
        /// changes, and true is returned, only when the dialog is confirmed.
        /// </summary>
        public static bool PopupSegmentPlacementDialog(GridPolygon pGridPolygon, double FeedbackScaleFactor, CreateSumHolderDialogDelegate CreatePopupDialog,
                                        Orientation pOrientation, StraightSegment pDontCare, ref Vect2 pSnapPointWorld)
        {
            if (pOrientation == Orientation.HORIZONTAL)
            {
                Vect2 bottom, top;
                pGridPolygon.TryGetClosestSegmentIntersectionPoints(pSnapPointWorld, pDontCare, Orientation.VERTICAL, out bottom, out top);
                double dist1 = top.y - pSnapPointWorld.y;
                double dist2 = pSnapPointWorld.y - bottom.y;
                dist1 = dist1 * FeedbackScaleFactor;
                dist2 = dist2 * FeedbackScaleFactor;

                ISumHolderDialog dlg = CreatePopupDialog(dist1, dist2, Orientation.HORIZONTAL);
                if (dlg.OpenPopup())
                {
                    pSnapPointWorld.y = pSnapPointWorld.y + dlg.BottomChange * (1d / FeedbackScaleFactor);
                    return true;
                }
            } else
            {
                Vect2 left, right;
                pGridPolygon.TryGetClosestSegmentIntersectionPoints(pSnapPointWorld, pDontCare, Orientation.HORIZONTAL, out left, out right);
                double dist1 = pSnapPointWorld.x - left.x;
                double dist2 = right.x - pSnapPointWorld.x;
                dist1 = dist1 * FeedbackScaleFactor;
                dist2 = dist2 * FeedbackScaleFactor;

                ISumHolderDialog dlg = CreatePopupDialog(dist1, dist2, Orientation.VERTICAL);
                if (dlg.OpenPopup())
                {
                    pSnapPointWorld.x = pSnapPointWorld.x + dlg.TopChange * (1d / FeedbackScaleFactor);
                    return true;
                }
            }


            return false;
        }
    }
}
