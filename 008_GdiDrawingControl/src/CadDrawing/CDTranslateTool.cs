/*
 * Moves or copies the selected elements by a vector picked with two clicks. The first click runs
 * GetReferenceLine and switches the state to GetPoint. After that, mouse moves update snapping and
 * DrawFeedback previews the moved clones. The second click turns the offset from _firstPoint into
 * one TranslateElementsCommand, with copying decided by CopyElements, so Ctrl, ForceCopy and
 * DisallowCopy all apply.
 */
using System;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;

namespace GdiDrawingControl.CadDrawing
{
    using Commands;

    /// <summary>
    /// A <see cref="CadDrawingTool"/> that implements a tool to translate elements.
    /// </summary>
    public class CDTranslateTool : CDTransformationTool
    {

        #region Constructors
        public const CDTools DefaultType = CDTools.Translate;
        public const string DefaultName = "Translate";

        public CDTranslateTool(ApplicationExecute appExec)
            : base(appExec)
        {
            _name = DefaultName;
            _type = CDTools.Translate;
        }
        #endregion

        #region Overridden Methods
        internal override void OnActivate()
        {
            base.OnActivate();

            // Setting Elements copies the list and clones each element into FeedbackElements, so
            // the previews never change the real drawing.
            Elements = this.mDrawing.SelectedElementsCopy;

            Dot = null;
        }

        public override void OnLeftButtonDown(Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);

            switch (_state)
            {
                case State.GetReferenceLine:
                    GetReferenceLine();
                    this._state = State.GetPoint;
                    break;
                case State.GetPoint:
                    Vect2 point = CalculateActualPoint();
                    HandleButtonDown(point);
                    break;
            }
        }

        public override void OnMouseMove(Vect2 pMousepos, VisualDrawingTool.MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);
            // The snap range is in device units. Transforming (mSnapRange, 0) without translation
            // gives its world length, for example 10 units at 0.5 world units per unit gives a
            // radius of 5.
            if (mIsSnapEnabled)
            {
                // calculating the "snapping radius" on the drawing
                double radius = mControl.Device.TransformToWorld.AffineTransformWithoutTranslation(new Vect2(mSnapRange, 0)).Length;
                SnapResult result = Dot.Snap(mControl.LastMouseposWorld, radius, mControl.Device);

                // find the nearest relevant snap point, this is either nothing or a nearby line
                if (result.IsNotNull)
                {
                    // A null result leaves the previous mSnapResult in place.
                    mSnapResult = result;
                }
            }
        }

        public override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                this.Terminate();
            }
        }

        public override void DrawFeedback()
        {
            base.DrawFeedback();

            Vect2 mouse;

            switch (_state)
            {
                case State.GetReferenceLine:
                    break;
                case State.GetPoint:
                    mouse = this.ActualMouseposWorld;

                    // Shift or an angle snap replaces the cursor with CalculateConstrainedPoint
                    // relative to _firstPoint. The optional dotted line shows the gap between the
                    // real cursor and that constrained point.
                    if (this.GdiDrawingControl.ShiftKeyPressed || _snappedToAngle)
                    {
                        mouse = CalculateConstrainedPoint(_firstPoint, mouse);

                        if (_drawConstraintFeedbackLine)
                        {
                            if (!LargeEpsApx.Equals(this.ActualMouseposWorld, mouse))
                            {
                                VisualLine temp2 = mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity,
                                    FeedbackDottedRsc, this.ActualMouseposWorld, mouse);
                                temp2.Draw(this.mControl.Device);
                            }
                        }
                    }

                    if (!LargeEpsApx.Equals(ref _firstPoint, ref mouse))
                    {
                        //draw a visual representation of the translation
                        VisualLine temp = mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity,
                            FeedbackStrongRsc, _firstPoint, mouse);
                        temp.Draw(this.Device);

                        // For example, _firstPoint (1,2) and mouse (4,6) give a translation of
                        // (3,4).
                        Matrix3x3 m = Matrix3x3.CreateTranslation(mouse - _firstPoint);

                        foreach (VisualDrawingElement elem in FeedbackElements)
                        {
                            // Each clone is moved, drawn and then moved back with the inverse, so
                            // it sits at its original place for the next frame. Without the
                            // inverse, the offsets would add up on every redraw.
                            elem.ExecuteTransform(m);
                            elem.Draw(this.Device);
                            elem.ExecuteTransform(m.Inverse);
                        }
                    }
                    break;
            }
        }
        #endregion

        #region Methods
        internal override void HandleButtonDown(Vect2 point)
        {
            // Equal points mean a zero offset, so no command is issued, yet the tool terminates
            // either way.
            if (!(ApproximateComparer.Default.Equals(ref _firstPoint, ref point)))
            {
                TranslateElementsCommand comm = new TranslateElementsCommand(Elements, point - _firstPoint, this.mDrawing, CopyElements);

                mApplicationExecute(new BatchCommand(comm));
            }

            this.Terminate();
        }
        #endregion
    }
}
