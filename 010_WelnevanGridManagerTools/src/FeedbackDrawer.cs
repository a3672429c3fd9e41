/*
 * Draws GDI+ feedback for grid tools: coloured segment previews, reference lines from a point to
 * the nearest segments, dimension lines beside the group's bounding box, and a line labelled with
 * its length. Each method maps world coordinates to control pixels through the owning tool's
 * device transform and truncates them to integer Points. Reference and dimension labels show world
 * distances multiplied by FeedbackScaleFactor and formatted with the configured format strings.
 * Style settings are public fields read on every call, so a change takes effect on the next draw;
 * apart from them, the drawer keeps only the tool reference.
 */
using System;
using System.Drawing;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.GridObjects;
using VisualDrawing;

namespace Welnevan.GridManager.Tools
{
    /// <summary>
    /// Class encapsulating drawing logic for GM's visual tools. 
    /// </summary>
    class FeedbackDrawer
    {
        /// <summary>
        /// Multiplies world distances before labelling, e.g. 0.25 becomes 250 and prints as "250"
        /// with "{0:0}"; DrawLineWithDistanceLabel does not apply it.
        /// </summary>
        public double FeedbackScaleFactor = 1000;

        public Pen RefLinesPen = new Pen(Color.Red);
        public Font RefLinesFont = new Font("Arial", 8);
        public Brush FeedbackBrush = Brushes.Red;
        public string RefLinesFormatString = "{0:0}";

        /// <summary>
        /// Read only by DrawVDynamicDimensionLines; BOT and any other value pick opposite sides of
        /// the box.
        /// </summary>
        public TopBottom HorizontalDimensionLinePosition;
        /// <summary>
        /// Read only by DrawHDynamicDimensionLines; LEFT offsets the line from tr.x, any other
        /// value offsets it from bl.x.
        /// </summary>
        public LeftRight VerticalDimensionLinePosition;
        /// <summary>
        /// Pixel gap between the bounding box edge and the dimension line.
        /// </summary>
        public double DimensionLineDistance = 15;
        public string DimensionFormatString = "{0:0}";
        public Font DimensionFont = new Font("Arial", 8);
        /// <summary>
        /// Pixel half-length of the tick marks; it also extends the dimension line past the box and
        /// offsets the labels.
        /// </summary>
        public double DimensionCrossLineLenghth = 10;

        public Pen DefaultSegmentPen = new Pen(Color.Green, 2);
        public Pen InvalidSegmentPen = new Pen(Color.Red, 2);
        public Pen BackroundSegmentPen = new Pen(Color.LightGreen, 1);
        public Pen BackgroundInvalidPen = new Pen(Color.Red, 1);

        /// <summary>
        /// Source of the world-to-control transforms used by every drawing method.
        /// </summary>
        VisualDrawingTool mTool;

        public FeedbackDrawer(VisualDrawingTool pTool)
        {
            mTool = pTool;
        }

        /// <summary>
        /// Maps a feedback type to its pen; an unrecognised type falls back to the default pen.
        /// </summary>
        private Pen GetPen(FeedbackType feedbackType)
        {
            switch (feedbackType)
            {
                case FeedbackType.Default:
                    return DefaultSegmentPen;
                case FeedbackType.Background:
                    return BackroundSegmentPen;
                case FeedbackType.Invalid:
                    return InvalidSegmentPen;
                case FeedbackType.BackgroundInvalid:
                    return BackgroundInvalidPen;
                default:
                    return DefaultSegmentPen;
            }
        }

        /// <summary>
        /// Each segment's endpoints are transformed and joined with the pen for feedbackType; an
        /// empty sequence draws nothing.
        /// </summary>
        public void DrawSegmentFeedback(GridPolygonGroup pGpGroup, System.Collections.Generic.IEnumerable<LineSegment2> feedbackLines, Graphics g, FeedbackType feedbackType = FeedbackType.Default)
        {
            Matrix3x3 worldToControlTransform = mTool.DrawingControl.Device.TransformToDevice;
            foreach (LineSegment2 seg in feedbackLines)
            {
                Vect2 start = worldToControlTransform.HomogeneTransform(seg.Start);
                Vect2 end = worldToControlTransform.HomogeneTransform(seg.End);

                Pen pen = GetPen(feedbackType);

                g.DrawLine(pen, ToGDI(start), ToGDI(end));
            }
        }

        /// <summary>
        /// Draws a line through destPoint, running across pSegmentOrientation, between the closest
        /// segments on either side, skipping pDontCareSegment, and labels both distances. It only
        /// draws when the point lies inside the contour.
        /// </summary>
        public void DrawReferenceLinesToSegments(GridPolygon gp, StraightSegment pDontCareSegment, Vect2 destPoint, Graphics g, Orientation pSegmentOrientation)
        {
            // A point outside the contour draws nothing.
            if (!gp.ContourPolygon.ContainsPoint(destPoint))
            {
                return;
            }

            Matrix3x3 worldToControlTransform = mTool.DrawingControl.Device.TransformToDevice;

            Vect2 destPointCtrl = worldToControlTransform.HomogeneTransform(destPoint);
            Point destPointGDI = new Point((int)destPointCtrl.x, (int)destPointCtrl.y);
            if (pSegmentOrientation == Orientation.HORIZONTAL)
            {
                Vect2 pt1W, pt2W;

                try
                {
                    // Here the out arguments are in the reverse order of the vertical branch, so
                    // pt2W receives the first result; pt1W's distance is labelled above the point
                    // and pt2W's below it.
                    gp.TryGetClosestSegmentIntersectionPoints(destPoint, pDontCareSegment, BaseMath.OppositeOrientation(pSegmentOrientation), out pt2W, out pt1W);
                }
                catch
                {
                    // Any exception from the lookup ends the drawing silently, leaving only what
                    // is already drawn.
                    return;
                }

                Vect2 pt1Ctrl = worldToControlTransform.HomogeneTransform(pt1W);
                Vect2 pt2Ctrl = worldToControlTransform.HomogeneTransform(pt2W);

                Point pt1 = ToGDI(pt1Ctrl);
                Point pt2 = ToGDI(pt2Ctrl);

                // A vertical line in destPoint's pixel column, spanning the two hits' rows.
                g.DrawLine(RefLinesPen, new Point(destPointGDI.X, (int)pt2Ctrl.y), new Point(destPointGDI.X, (int)pt1Ctrl.y));

                double dist = System.Math.Abs(destPoint.y - pt1W.y) * FeedbackScaleFactor;
                // A zero distance gets no label, so a point lying on a segment shows no "0".
                if (dist != 0.0)
                {
                    g.DrawString(string.Format(RefLinesFormatString, dist),
                        RefLinesFont, FeedbackBrush, destPointGDI.X + 5, destPointGDI.Y - 30);
                }

                dist = System.Math.Abs(destPoint.y - pt2W.y) * FeedbackScaleFactor;
                if (dist != 0.0)
                {
                    g.DrawString(string.Format(RefLinesFormatString, dist),
                        RefLinesFont, FeedbackBrush, destPointGDI.X + 5, destPointGDI.Y + 20);
                }
            }
            else
            {
                Vect2 pt1W, pt2W;
                try
                {
                    gp.TryGetClosestSegmentIntersectionPoints(destPoint, pDontCareSegment, BaseMath.OppositeOrientation(pSegmentOrientation), out pt1W, out pt2W);
                }
                catch
                {
                    return;
                }

                Vect2 pt1Ctrl = worldToControlTransform.HomogeneTransform(pt1W);
                Vect2 pt2Ctrl = worldToControlTransform.HomogeneTransform(pt2W);

                // A horizontal line in destPoint's pixel row, spanning the two hits' columns.
                g.DrawLine(RefLinesPen, new Point((int)pt1Ctrl.x, destPointGDI.Y), new Point((int)pt2Ctrl.x, destPointGDI.Y));

                double dist = System.Math.Abs(destPoint.x - pt1W.x) * FeedbackScaleFactor;
                if (dist != 0.0)
                {
                    // The pt1W label goes 35 pixels left of the point and the pt2W label 5 pixels
                    // right of it.
                    g.DrawString(string.Format(RefLinesFormatString, dist),
                        RefLinesFont, FeedbackBrush, destPointGDI.X - 35, destPointGDI.Y - 20);
                }

                dist = System.Math.Abs(destPoint.x - pt2W.x) * FeedbackScaleFactor;
                if (dist != 0.0)
                {
                    g.DrawString(string.Format(RefLinesFormatString, dist),
                        RefLinesFont, FeedbackBrush, destPointGDI.X + 5, destPointGDI.Y - 20);
                }
            }
        }

        /// <summary>
        /// For world height position, draws a dimension line beside the box covering its full
        /// height, ticks at both ends and at the position, and two rotated labels giving the
        /// distances from position to box.Max.y and box.Min.y.
        /// </summary>
        public void DrawHDynamicDimensionLines(GridPolygonGroup pGpGroup, double position, Graphics g)
        {
            var container = pGpGroup.Drawing;

            Matrix3x3 worldToControlTransform = mTool.DrawingControl.Device.TransformToDevice;
            Matrix3x3 controlToWorldTransform = mTool.DrawingControl.Device.TransformToWorld;

            // Only y matters, since only the pixel row of this point is used.
            Vect2 posWorld = new Vect2(0, position);
            Vect2 posctrl = worldToControlTransform.HomogeneTransform(posWorld);
            Point pos = new Point((int)posctrl.x, (int)posctrl.y);

            AABB2 box = pGpGroup.BoundingBox;
            // bl holds the device image of box.Max and tr that of box.Min.
            Vect2 bl = worldToControlTransform.HomogeneTransform(box.Max);
            Vect2 tr = worldToControlTransform.HomogeneTransform(box.Min);

            Point posL, posR;
            // With tr.x 100 and a distance of 15, LEFT puts the line at x 85; both ends reach one
            // tick length past bl.y and tr.y.
            if (VerticalDimensionLinePosition == LeftRight.LEFT)
            {
                posL = new Point((int)(tr.x - DimensionLineDistance), (int)(bl.y - DimensionCrossLineLenghth));
                posR = new Point((int)(tr.x - DimensionLineDistance), (int)(tr.y + DimensionCrossLineLenghth));
            }
            else
            {
                posL = new Point((int)(bl.x + DimensionLineDistance), (int)(bl.y - DimensionCrossLineLenghth));
                posR = new Point((int)(bl.x + DimensionLineDistance), (int)(tr.y + DimensionCrossLineLenghth));
            }

            // End ticks span one tick length either side of the line, at rows bl.y and tr.y.
            Point posLL = new Point(posL.X - (int)DimensionCrossLineLenghth, (int)bl.y);
            Point posLR = new Point(posL.X + (int)DimensionCrossLineLenghth, (int)bl.y);
            Point posRL = new Point(posR.X - (int)DimensionCrossLineLenghth, (int)tr.y);
            Point posRR = new Point(posR.X + (int)DimensionCrossLineLenghth, (int)tr.y);

            // The middle tick marks the position's row.
            Point posBL = new Point(posLL.X, pos.Y);
            Point posBR = new Point(posLR.X, pos.Y);

            // E.g. box.Max.y 2.0 and position 1.5 give 0.5 × 1000 = 500.
            double topDist = System.Math.Abs(box.Max.y - posWorld.y) * FeedbackScaleFactor;
            double botDist = System.Math.Abs(box.Min.y - posWorld.y) * FeedbackScaleFactor;

            g.DrawLine(Pens.Red, posL, posR);
            g.DrawLine(Pens.Red, posLL, posLR);
            g.DrawLine(Pens.Red, posRL, posRR);
            g.DrawLine(Pens.Red, posBL, posBR);

            // posLR.X minus 2.5 tick lengths is 1.5 tick lengths left of the line, e.g. 85 − 15 =
            // 70; the −π/2 rotation makes the text run vertically, centred between the bl.y tick
            // and the position row.
            Matrix3x3 t = Matrix3x3.CreateAffineTransform(new Vect2(posLR.X - DimensionCrossLineLenghth * 2.5, (posLL.Y + pos.Y) * 0.5), -System.Math.PI / 2);
            // The affine part is copied into the Graphics transform so a string drawn at (0, 0)
            // lands at the anchor chosen above.
            g.Transform = new System.Drawing.Drawing2D.Matrix((float)t.m11, (float)t.m12, (float)t.m21, (float)t.m22, (float)t.m31, (float)t.m32);

            g.DrawString(string.Format(DimensionFormatString, topDist), DimensionFont, Brushes.Red, 0, 0);

            // posBR.X equals posLR.X, so the second label sits in the same column, centred between
            // the tr.y tick and the position row.
            t = Matrix3x3.CreateAffineTransform(new Vect2(posBR.X - DimensionCrossLineLenghth * 2.5, (posRL.Y + pos.Y) * 0.5), -System.Math.PI / 2);
            g.Transform = new System.Drawing.Drawing2D.Matrix((float)t.m11, (float)t.m12, (float)t.m21, (float)t.m22, (float)t.m31, (float)t.m32);

            g.DrawString(string.Format(DimensionFormatString, botDist), DimensionFont, Brushes.Red, 0, 0);

            // Without this reset, later drawing on the same Graphics would stay rotated.
            g.ResetTransform();
        }

        /// <summary>
        /// Counterpart for world x position: a horizontal dimension line beside the box with ticks
        /// and unrotated labels giving the distances to box.Min.x and box.Max.x.
        /// </summary>
        public void DrawVDynamicDimensionLines(GridPolygonGroup mGpGroup, double position, Graphics g)
        {
            var container = mGpGroup.Drawing;

            Matrix3x3 worldToControlTransform = mTool.DrawingControl.Device.TransformToDevice;

            Vect2 posWorld = new Vect2(position, 0);
            Vect2 posctrl = worldToControlTransform.HomogeneTransform(posWorld);
            Point pos = new Point((int)posctrl.x, (int)posctrl.y);

            AABB2 box = mGpGroup.BoundingBox;
            Vect2 bl = worldToControlTransform.HomogeneTransform(box.Max);
            Vect2 tr = worldToControlTransform.HomogeneTransform(box.Min);

            worldToControlTransform.AffineTransformWithoutTranslation(new Vect2((box.Height + box.Width) * 0.025, 0));

            Point posT, posB;
            // BOT offsets the line by +DimensionLineDistance from tr.y; otherwise it is offset by
            // −DimensionLineDistance from bl.y. Both ends extend one tick length past the box.
            if (HorizontalDimensionLinePosition == TopBottom.BOT)
            {
                posT = new Point((int)(tr.x - DimensionCrossLineLenghth), (int)(tr.y + DimensionLineDistance));
                posB = new Point((int)(bl.x + DimensionCrossLineLenghth), (int)(tr.y + DimensionLineDistance));
            }
            else
            {
                posT = new Point((int)(tr.x - DimensionCrossLineLenghth), (int)(bl.y - DimensionLineDistance));
                posB = new Point((int)(bl.x + DimensionCrossLineLenghth), (int)(bl.y - DimensionLineDistance));
            }

            Point posTL = new Point((int)tr.x, posT.Y - (int)DimensionCrossLineLenghth);
            Point posTR = new Point((int)tr.x, posT.Y + (int)DimensionCrossLineLenghth);
            Point posBL = new Point((int)bl.x, posB.Y - (int)DimensionCrossLineLenghth);
            Point posBR = new Point((int)bl.x, posB.Y + (int)DimensionCrossLineLenghth);

            Point posLL = new Point(pos.X, posTL.Y);
            Point posLR = new Point(pos.X, posTR.Y);

            // E.g. box.Min.x 0 and position 0.3 give topDist 300.
            double topDist = System.Math.Abs(box.Min.x - posWorld.x) * FeedbackScaleFactor;
            double botDist = System.Math.Abs(box.Max.x - posWorld.x) * FeedbackScaleFactor;

            g.DrawLine(Pens.Red, posT, posB);
            g.DrawLine(Pens.Red, posTL, posTR);
            g.DrawLine(Pens.Red, posBL, posBR);
            g.DrawLine(Pens.Red, posLL, posLR);

            // Each label is centred between an end tick and the position column, half a tick
            // length above the tick's upper end.
            g.DrawString(string.Format(DimensionFormatString, topDist), DimensionFont, Brushes.Red, (float)((posTL.X + pos.X) * 0.5), (float)(posTL.Y - DimensionCrossLineLenghth * 0.5));
            g.DrawString(string.Format(DimensionFormatString, botDist), DimensionFont, Brushes.Red, (float)((pos.X + posBL.X) * 0.5), (float)(posBL.Y - DimensionCrossLineLenghth * 0.5));
        }

        /// <summary>
        /// Casting truncates toward zero, e.g. 12.9 becomes 12 and −0.5 becomes 0.
        /// </summary>
        private static Point ToGDI(Vect2 v)
        {
            return new Point((int) v.x, (int) v.y);
        }

        /// <summary>
        /// Its label is the world length rounded by Math.Round, with no scale factor or format
        /// string, e.g. 1234.6 becomes "1235" and 2.5 becomes "2".
        /// </summary>
        public void DrawLineWithDistanceLabel(Vect2 start, Vect2 end, Graphics g)
        {
            // The distance is measured before the transform, so it is in world units.
            var dist = Vect2.Distance(start, end);

            start = mTool.Device.TransformToDevice.HomogeneTransform(start);
            end = mTool.Device.TransformToDevice.HomogeneTransform(end);

            var a = ToGDI(start);
            var b = ToGDI(end);


            g.DrawLine(Pens.Red, a, b);

            var line = new LineSegment2(start, end);
            // Endpoints are put in a fixed order, with smaller y first for non-horizontal lines
            // and smaller x first for horizontal ones, so the label's placement does not depend on
            // argument order.
            if (!line.IsHorizontal() && line.Start.y > line.End.y ||
                line.IsHorizontal() && line.Start.x > line.End.x)
            {
                line.Revert();
            }

            var txt = System.Math.Round(dist).ToString();
            var txtSize = g.MeasureString(txt, DimensionFont);
            // Half the text size is subtracted so the text box is centred 11 pixels against the
            // normal from the midpoint.
            var txtSizeVec = new Vect2(txtSize.Width, txtSize.Height) * 0.5;
            var pos = ToGDI(line.Center - line.NormalVector * 11.0 - txtSizeVec);

            g.DrawString(txt, DimensionFont, Brushes.Red, pos);
        }
    }
}
