/*
 * Bends a single standalone curve into an arc through the clicked point, or straightens it when
 * the click lies on the line through its end vertices. The tool keeps its own chord in
 * _baseSegment and snaps the cursor to the perpendicular foot on that chord. DrawFeedback previews
 * the result the same way as the polyline edge tools. On click, a new VisualLine or
 * VisualSimpleArc is built with the segment's layer, priority and graphics resource, and a
 * BendSegmentCommand inside a BatchCommand swaps it in through the application delegate. Segment
 * must be assigned first, because its setter computes the chord that every other method reads.
 */
using System;
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using GdiDrawingControl.CadDrawing.Commands;


namespace GdiDrawingControl.CadDrawing
{
    public class CDBendSegmentTool : CDBendingTool
    {
        private VisualCurve _segment;

        /// <summary>
        /// Chord from the segment's start vertex to its end vertex, recomputed each time Segment is
        /// assigned.
        /// </summary>
        private LineSegment2 _baseSegment;

        public VisualCurve Segment
        {
            get { return _segment; }
            set {
                _segment = value;
                _baseSegment = new LineSegment2(_segment.GetStartVertex(), 
                                                _segment.GetEndVertex());
            }
        }

        public override LineSegment2 BaseSegment { get { return _baseSegment; } }

        public CDBendSegmentTool(VisualDrawingTool.ApplicationExecute appExec) : base(appExec) {
            _name = "Bend segment";
            _type = CDTools.BendSegment;
        }

        public override void OnLeftButtonDown(Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);
            // The click position comes from CalculateActualPoint rather than directly from
            // pMousepos.
            Vect2 point = CalculateActualPoint();
            HandleButtonDown(point);
        }

        public override void OnMouseMove(Vect2 pMousepos, VisualDrawingTool.MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);
            if (mIsSnapEnabled)
            {
                // Converts mSnapRange into a world length through the device-to-world transform
                // without translation, so the snap distance stays constant on screen at any zoom.
                double range = mControl.Device.TransformToWorld.AffineTransformWithoutTranslation(
                                                                    new Vect2(mSnapRange, 0)).Length;
                // Replaces the snap only when the cursor is within that range of the segment and
                // no element or hotspot snap already applies. The new point is the projection onto
                // the chord's infinite line.
                if (_baseSegment.Distance(mControl.LastMouseposWorld).NearZero(range) &&
                    mSnapResult.Type != SnapType.FromElements && 
                    mSnapResult.Type != SnapType.HotSpot)
                {
                    mSnapResult = new SnapResult(Guid.NewGuid(), SnapType.PerpendicularFoot,
                                    new Line2(_baseSegment).ProjectPoint(mControl.LastMouseposWorld));
                }
            }
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Escape ends the tool after the base class has handled the key, leaving the segment
            // untouched.
            if (e.KeyCode == Keys.Escape)
                Terminate();
        }

        public override void DrawFeedback()
        {
            base.DrawFeedback();

            Vect2 actualMousePos = ActualMouseposWorld;
            // While the cursor sits on either end vertex, nothing is previewed. Elsewhere, a point
            // on the chord's line shows a straight line and any other point shows an arc.
            if(!ApproximateComparer.Default.Equals(ref actualMousePos, _segment.GetStartVertex()) &&
               !ApproximateComparer.Default.Equals(ref actualMousePos, _segment.GetEndVertex()))
            {
                if(_baseSegment.Line.ContainsPoint(actualMousePos))
                {
                    mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity, 
                                       FeedbackStrongRsc, _segment.GetStartVertex(), _segment.GetEndVertex())
                    .Draw(Device);
                }
                else
                {
                    // The sign comes from Vect2.IsLeft and the magnitude from the distance to the
                    // chord's line. For chord (0,0)-(10,0) and a cursor at distance 3, the arc
                    // parameter is +3 or -3 by side.
                    double sign = Vect2.IsLeft(_segment.GetEndVertex() - _segment.GetStartVertex(),
                                                actualMousePos - _segment.GetStartVertex()) ? 1: -1;

                    VisualSimpleArc va = mDrawing.Factory.GetVisualSimpleArc(_layer, _drawingPriority, null, Matrix3x3.Identity,
                                    FeedbackStrongRsc, _segment.GetStartVertex(), _segment.GetEndVertex(),
                                    sign * _baseSegment.Line.Distance(actualMousePos));
                    va.Draw(mControl.Device);

                    if (!ApproximateComparer.Default.Equals(ref actualMousePos, va.GetMiddleVertex()))
                        mDrawing.Factory.GetVisualLine(
                            _layer, _drawingPriority, null, Matrix3x3.Identity,
                            FeedbackDottedRsc, va.GetMiddleVertex(), actualMousePos).Draw(Device);
                }
            }
        }

        internal override void HandleButtonDown(Vect2 point)
        {
            // A click at approximately zero distance from the chord's line produces a straight
            // line from the chord's start to its end.
            if (ApproximateComparer.Default.IsZero(_baseSegment.Line.Distance(point)))
            {
                VisualLine showLine = mDrawing.Factory.GetVisualLine(_segment.LayerId, _segment.DrawingPriority, null,
                    Matrix3x3.Identity, _segment.GraphicsResource, _baseSegment.Start, _baseSegment.End);
                showLine.AddHotSpot(new VisualHotSpot(new Vect2(.5, 0)));
                BendSegmentCommand cmd = new BendSegmentCommand(_segment, showLine, mDrawing);
                mApplicationExecute.Invoke(new BatchCommand(new Command[] { cmd }));
            }
            else
            {
                // Any other click gives an arc with the click's signed distance; for example, a
                // click 2 units away on the side IsLeft rejects yields -2.
                double sign = Vect2.IsLeft(_segment.GetEndVertex() - _segment.GetStartVertex(), 
                                            point - _segment.GetStartVertex()) ? 1 : -1;
                VisualSimpleArc showArc = mDrawing.Factory.GetVisualSimpleArc(
                    _segment.LayerId, _segment.DrawingPriority, null, Matrix3x3.Identity,
                    _segment.GraphicsResource, _segment.GetStartVertex(), _segment.GetEndVertex(),
                    sign * _baseSegment.Line.Distance(point));

                // The arc's hotspot is placed at its middle vertex.
                showArc.AddHotSpot(new VisualHotSpot(showArc.GetMiddleVertex()));
                BendSegmentCommand cmd = new BendSegmentCommand(_segment, showArc, mDrawing);
                mApplicationExecute.Invoke(new BatchCommand(new Command[] { cmd }));
            }
            // Terminate runs after both branches, so a single click always ends the tool.
            Terminate();
        }
    }
}
