/*
 * Lets the user place a linear dimension with three left clicks. The first click fixes a start
 * point and the second an end point; the third sets how far the dimension sits from the measured
 * points and adds it to the drawing. mState carries the tool through these steps. OnMouseMove
 * keeps mTextOffset in step with the cursor, while DrawFeedback draws either a rubber-band line or
 * a moved copy of the preview dimension with its extension lines. Clicks use the snap result when
 * one is active, the end point is pulled onto an axis when nearly horizontal or vertical, and
 * Escape returns to the first step.
 */
using VisualDrawing;
using GdiDrawingControl;
using System.Windows.Forms;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using VisualDrawing.Elements;
using Welnevan.Commands;
using VisualDrawing.Commands;
using VisualDrawing.Graphics;
using System;
using DrawingResources = RenviRen.Common.Documentation.DrawingResourceLibrary;

namespace RenviRen.Common.DrawingTools
{
    public class DimensionTool : GdiDrawingTool
    {
        /// <summary>
        /// Passed with TextSize to both the preview and the final dimension; the constructor sets
        /// it to 1.
        /// </summary>
        public double TextSizeMultiplier { get; set; }
        /// <summary>
        /// Set to 3 in the constructor and passed as the text size of the preview and of the
        /// committed dimension.
        /// </summary>
        public double TextSize { get; set; }
        /// <summary>
        /// Layer id given to both the preview and the committed dimension.
        /// </summary>
        private Guid mTargetLayer;

        public Guid TargetLayer
        {
            get { return mTargetLayer; }
            set { mTargetLayer = value; }
        }

        /// <summary>
        /// Drawing priority handed to every dimension this tool builds; it starts at 500.
        /// </summary>
        public int DrawingPriority
        {
            get { return mDrawingPriority; }
            set { mDrawingPriority = value; }
        }
        private int mDrawingPriority = 500;


        /// <summary>
        /// StandBy waits for the start point, FirstPointPlaced for the end point, and
        /// DimensionPlaced for the click that sets the offset.
        /// </summary>
        public enum DimensionToolStates
        {
            StandBy,
            FirstPointPlaced,
            DimensionPlaced
        }

        DimensionToolStates mState;
        /// <summary>
        /// Built at the second click with zero offset. DrawFeedback draws translated clones of it,
        /// so each frame starts from the stored preview.
        /// </summary>
        VisualDrawingElement mFeedbackDimension;
        /// <summary>
        /// World coordinates of the measured points. mSecondPointW is already pulled onto an axis
        /// when it is close to one.
        /// </summary>
        Vect2 mFirstPointW;
        Vect2 mSecondPointW;
        /// <summary>
        /// Distance of the cursor from the dimension line, measured at right angles in world units.
        /// OnMouseMove sets it during the third step, and DrawFeedback resets it to zero while the
        /// tool waits for the end point.
        /// </summary>
        Vect2 mTextOffset;

        /// <summary>
        /// Turns on snapping and its on-screen marker so the first two clicks can pick exact
        /// geometry points.
        /// </summary>
        public DimensionTool(VisualDrawingTool.ApplicationExecute pAppExec)
            : base(pAppExec)
        {
            this.mIsSnapEnabled = true;
            this.mShowSnapFeedback = true;
            this.TextSize = 3;
            this.TextSizeMultiplier = 1;
        }

        public override void OnLeftButtonDown(Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);
            switch (mState)
            {
                case DimensionToolStates.StandBy:
                    // Uses the snapped location when snapping found a target; otherwise it uses
                    // the cursor position in world coordinates.
                    mFirstPointW = (Snapped == true) ? mSnapResult.Location : ActualMouseposWorld;
                    mState = DimensionToolStates.FirstPointPlaced;
                    break;
                case DimensionToolStates.FirstPointPlaced:
                    Vect2 secondPoint = (Snapped == true) ? mSnapResult.Location : ActualMouseposWorld;
                    // Within one degree of an axis, the end point is moved onto the start's
                    // horizontal or vertical, so the preview and the final dimension share that
                    // axis.
                    mSecondPointW = SnapToDirection(mFirstPointW, secondPoint);
                    mFeedbackDimension = GetFeedbackDimension(mFirstPointW, mSecondPointW);
                    mState = DimensionToolStates.DimensionPlaced;
                    break;
                case DimensionToolStates.DimensionPlaced:
                    mFeedbackDimension.ExecuteTransform(Matrix3x3.CreateTranslation(mTextOffset));
                    // Rotating the measured vector (x, y) to (y, -x) gives a perpendicular.
                    // offset1 and offset2 lie one such vector away from each measured point, so
                    // each pair defines the line along which its extension line runs.
                    Vect2 offsetvector = mSecondPointW - mFirstPointW;
                    Vect2 offset1 = mFirstPointW + new Vect2(offsetvector.y, -1 * offsetvector.x);
                    Vect2 offset2 = mSecondPointW + new Vect2(offsetvector.y, -1 * offsetvector.x);
                    // The feet of the perpendiculars from the cursor to those lines become the
                    // offset points. For example, with first (0,0) and second (4,0), offset1 is
                    // (0,-4), and a cursor at (1,3) projects to (0,3).
                    Vect2 firstOffset = PointPerpendicularProjection(ActualMouseposWorld, mFirstPointW, offset1);
                    Vect2 secondOffset = PointPerpendicularProjection(ActualMouseposWorld, mSecondPointW, offset2);
                    var dim = GetDimension(mFirstPointW, mSecondPointW, firstOffset, secondOffset, mTargetLayer, mDrawing, mControl.Device, TextSize);
                    // The finished dimension uses the non-feedback resource and is added through
                    // an AddElementCommand run by the application callback; the tool then waits
                    // for a new start point.
                    mApplicationExecute(new VisualDrawingAction(new AddElementCommand(dim, mDrawing, false)));
                    mState = DimensionToolStates.StandBy;
                    break;
            }
        }

        public override void OnMouseMove(Vect2 pMousepos, VisualDrawingTool.MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);
            if (mState == DimensionToolStates.DimensionPlaced)
            {
                // Works from the mouse argument transformed to world coordinates. Removing the
                // cursor vector's part along the unit dimension direction leaves only the
                // perpendicular part. For example, a line along x from (0,0) with the cursor at
                // (2,5) gives an offset of (0,5).
                Vect2 normDimLine = Vect2.Normalize(mSecondPointW - mFirstPointW);
                Vect2 actualMouse = mControl.Device.TransformToWorld.HomogeneTransform(pMousepos);
                Vect2 offsetvect = normDimLine * ((actualMouse - mFirstPointW) * normDimLine);
                mTextOffset = actualMouse - (mFirstPointW + offsetvect);
            }
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Escape only resets the step; stored points and the preview stay until later clicks
            // overwrite them.
            if (e.KeyCode == Keys.Escape) mState = DimensionToolStates.StandBy;
        }

        public override void DrawFeedback()
        {
            base.Device.SelectResource(DrawingResources.DocumentationDimensionFeedbackResource(mDrawing));
            base.DrawFeedback();
            switch (mState)
            {
                case DimensionToolStates.FirstPointPlaced:
                    // Clears any offset left from an earlier placement, so the preview built at
                    // the next click starts on the measured points.
                    mTextOffset = new Vect2();
                    Vect2 firstPoint = mControl.Device.TransformToDevice.HomogeneTransform(mFirstPointW);
                    // This line is snapped in device coordinates. The one-degree windows are
                    // symmetric about each axis, so a flipped y axis leads to the same choice.
                    Vect2 endPoint = SnapToDirection(firstPoint, ActualMouseposCtrl);
                    base.Device.DrawLine(ref firstPoint, ref endPoint);
                    break;
                case DimensionToolStates.DimensionPlaced:
                    // Only a clone is moved, so the stored preview is not shifted again on every
                    // redraw.
                    var tmpDimension = mFeedbackDimension.Clone();
                    tmpDimension.ExecuteTransform(Matrix3x3.CreateTranslation(mTextOffset));
                    tmpDimension.Draw(Device);
                    DrawLines();
                    break;
            }
        }

        /// <summary>
        /// Draws each extension line from a measured point to the foot of the perpendicular from
        /// the cursor onto the line through that point at right angles to the dimension. The third
        /// click uses the same construction, so the preview matches the result.
        /// </summary>
        private void DrawLines()
        {
            Vect2 offsetvector = mSecondPointW - mFirstPointW;
            Vect2 offset1 = mFirstPointW + new Vect2(offsetvector.y, -1 * offsetvector.x);

            Vect2 projectedFirstPointW = mControl.Device.TransformToDevice.HomogeneTransform(mFirstPointW);
            Vect2 projectedMouse1 =
                mControl.Device.TransformToDevice.HomogeneTransform(PointPerpendicularProjection(ActualMouseposWorld, mFirstPointW, offset1));
            Vect2 offset2 = mSecondPointW + new Vect2(offsetvector.y, -1 * offsetvector.x);

            Vect2 projectedSecondPointW = mControl.Device.TransformToDevice.HomogeneTransform(mSecondPointW);
            Vect2 projectedMouse2 =
                mControl.Device.TransformToDevice.HomogeneTransform(PointPerpendicularProjection(ActualMouseposWorld, mSecondPointW, offset2));

            Device.SelectResource(DrawingResources.DocumentationDimensionFeedbackResource(mDrawing));
            Device.DrawLine(ref projectedFirstPointW, ref projectedMouse1);
            Device.DrawLine(ref projectedSecondPointW, ref projectedMouse2);
        }

        /// <summary>
        /// Gets a feedback dimension between pStart and pEnd.
        /// </summary>
        /// <param name="pStart">Dimension starting point</param>
        /// <param name="pEnd">Dimension ending point</param>
        /// <returns>A dimensions object</returns>
        private VisualDrawingElement GetFeedbackDimension(Vect2 pStart, Vect2 pEnd)
        {
            // Both offset points equal the measured points, so the preview lies on the measured
            // line until DrawFeedback moves it by mTextOffset.
            return
                new RenviRen.Common.DrawingElements.DrawingDimension(mTargetLayer, this.mDrawingPriority, null, Matrix3x3.Identity,
                                         DrawingResources.DocumentationDimensionFeedbackResource(mDrawing),
                                         pStart, pEnd, pStart, pEnd, VisualDimension.EndingTypes.Arrow,
                                         Device, mDrawing.Factory, TextSize, TextSizeMultiplier) { OwnerDrawing = mDrawing };
        }

        /// <summary>
        /// Gets a dimension between pBeginPos and pEndPos positions.
        /// </summary>
        /// <param name="pBeginPos">The point where the dimension begins</param>
        /// <param name="pEndPos">The point where the dimensions end</param>
        /// <param name="pBeginOffset">Offset of the beginning</param>
        /// <param name="pEndOffset">Offset of the end</param>
        public VisualDrawingElement GetDimension(Vect2 pBeginPos, Vect2 pEndPos, Vect2 pBeginOffset,
                                                 Vect2 pEndOffset, Guid pLayerGuid, VisualDrawingDatabase drawing, VisualDrawingDevice device, double textSize)
        {
            // The resource and factory come from the drawing argument, but OwnerDrawing is set
            // from the tool's own mDrawing; priority and TextSizeMultiplier also come from the
            // tool.
            return
                new RenviRen.Common.DrawingElements.DrawingDimension(pLayerGuid, this.mDrawingPriority, null, Matrix3x3.Identity,
                                         DrawingResources.DocumentationDimensionResource(drawing),
                                         pBeginPos, pEndPos, pBeginOffset, pEndOffset, VisualDimension.EndingTypes.Arrow,
                                         device, drawing.Factory, textSize, TextSizeMultiplier) { OwnerDrawing = mDrawing };
        }

        /// <summary>
        /// Returns the foot of the perpendicular from pPoint to the line through pP1 and pP2 by
        /// solving two linear equations with Cramer's rule. One equation puts the foot on the line,
        /// and the other makes the vector from the foot to pPoint perpendicular to the direction
        /// (dx, dy).
        /// </summary>
        private Vect2 PointPerpendicularProjection(Vect2 pPoint, Vect2 pP1, Vect2 pP2)
        {
            Vect2 parallelvect = new Vect2(pP2.x - pP1.x, pP1.y - pP2.y);
            Vect2 normalvect = new Vect2(pP2.y - pP1.y, parallelvect.x);

            // b holds the right-hand sides of dx*x + dy*y = pPoint·(dx,dy) and -dy*x + dx*y =
            // dx*P1.y - dy*P1.x. parallelvect and normalvect are the columns of x and y
            // coefficients.
            Vect2 b = new Vect2((pPoint.x * parallelvect.x) + (pPoint.y * normalvect.x),
                                      (pP1.y * parallelvect.x) - (pP1.x * normalvect.x));

            // D works out to dx²+dy², which is zero only when pP1 equals pP2, and then pPoint
            // comes back unchanged. Example: for the line (0,0)-(0,2) and the point (3,1), b=(2,0)
            // and D=4, giving (0,1).
            double D = parallelvect.x * normalvect.y - normalvect.x * parallelvect.y;
            if (D == 0) return pPoint;

            double x_temp = (b.x * normalvect.y - b.y * normalvect.x) / D;
            double y_temp = (b.y * parallelvect.x - b.x * parallelvect.y) / D;
            return new Vect2(x_temp, y_temp);
        }

        /// <summary>
        /// Within one degree of 0° or ±180°, the end takes the start's y. Within one degree of
        /// ±90°, it takes the start's x. Any other angle leaves it as given. For example, start
        /// (0,0) and end (10,0.1) make about 0.57°, so the end becomes (10,0).
        /// </summary>
        private Vect2 SnapToDirection(Vect2 pStart, Vect2 pEnd)
        {
            double angle = BaseMath.Rad2Deg(new LineSegment2(pStart, pEnd).Angle);

            if (angle >= -1 && angle <= 1
                || (angle >= 179 || angle <= -179))
            {
                pEnd.y = pStart.y;
            }
            else if ((angle >= 89 && angle <= 91)
                || (angle >= -91 && angle <= -89))
            {
                pEnd.x = pStart.x;
            }
            return pEnd;
        }
    }
}
