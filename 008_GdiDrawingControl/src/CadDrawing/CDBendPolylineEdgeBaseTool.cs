/*
 * Base class for tools that bend one edge of a polyline. It holds the chosen edge, the straight
 * chord between that edge's end vertices, and the polyline's edge list, which derived tools
 * rebuild when the user clicks. When the cursor comes near the chord, a mouse move snaps it onto
 * the chord's line. DrawFeedback then previews either the straight edge or an arc through the
 * cursor. Edge must be set before any mouse move or redraw, because both read _edge and _baseEdge.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;

namespace GdiDrawingControl.CadDrawing
{
    public class CDBendPolylineEdgeBaseTool : CDBendingTool
    {
        protected VisualCurve _edge;
        /// <summary>
        /// Chord from the edge's start vertex to its end vertex, rebuilt by the Edge setter;
        /// BaseSegment, snapping and feedback all measure against it.
        /// </summary>
        protected LineSegment2 _baseEdge;
        protected List<VisualCurve> _edges;
        protected List<VisualCurve> _additionalEdges = new List<VisualCurve>();
        /// <summary>
        /// When true, PrepareForPlacement accepts any point without consulting CausesIntersection.
        /// </summary>
        protected bool _allowIntersection;

        public override LineSegment2 BaseSegment {
            get { return _baseEdge; }
        }

        public VisualCurve Edge {
            get { return _edge; }
            set {
                _edge = value;
                _baseEdge = new LineSegment2(_edge.GetStartVertex(), _edge.GetEndVertex());
            }
        }

        public List<VisualCurve> Edges {
            get { return _edges; }
            set { _edges = value; }
        }

        public List<VisualCurve> AdditionalEdges {
            get { return _additionalEdges; }
            set { _additionalEdges = value; }
        }

        public CDBendPolylineEdgeBaseTool(VisualDrawingTool.ApplicationExecute appExec) : base(appExec) {}

        public override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Escape)
                Terminate();
        }

        public override void OnMouseMove(Vect2 pMousepos, VisualDrawingTool.MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);

            // do snapping
            if (!mIsSnapEnabled)
                return;

            // Turns mSnapRange into a world length by transforming the vector (mSnapRange, 0)
            // without translation and taking its length, so the tolerance follows the current
            // zoom.
            double range = mControl.Device.TransformToWorld.AffineTransformWithoutTranslation(
                                                                new Vect2(mSnapRange, 0)).Length;
            // Snaps to the perpendicular foot on the chord's line only when the cursor lies within
            // that range of the segment and no element or hotspot snap was found; those snaps keep
            // priority.
            if (_baseEdge.Distance(mControl.LastMouseposWorld).NearZero(range) &&
                mSnapResult.Type != SnapType.FromElements && mSnapResult.Type != SnapType.HotSpot)
            {
                mSnapResult = new SnapResult(Guid.NewGuid(), SnapType.PerpendicularFoot,
                                new Line2(_baseEdge).ProjectPoint(mControl.LastMouseposWorld));
            }
        }

        public override void DrawFeedback()
        {
            base.DrawFeedback();

            Vect2 actualMousePos = ActualMouseposWorld;
            // With the cursor on either end vertex or anywhere on the chord's line, the straight
            // edge is previewed.
            if (ApproximateComparer.Default.Equals(_edge.GetStartVertex(), actualMousePos) ||
                ApproximateComparer.Default.Equals(_edge.GetEndVertex(), actualMousePos))
            {
                mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity,
                    FeedbackStrongRsc, _edge.GetStartVertex(), _edge.GetEndVertex()).Draw(Device);
            }
            else if (_baseEdge.Line.ContainsPoint(actualMousePos))
            {
                mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity,
                    FeedbackStrongRsc, _edge.GetStartVertex(), _edge.GetEndVertex()).Draw(Device);
            }
            else
            {
                // The arc's signed parameter is the cursor's distance from the chord's line, with
                // its sign set by Vect2.IsLeft. For start (0,0), end (10,0) and a cursor 3 units
                // away, the value is +3 or -3 depending on the side.
                double sign = Vect2.IsLeft(_edge.GetEndVertex() - _edge.GetStartVertex(),
                    actualMousePos - _edge.GetStartVertex()) ? 1 : -1;
                VisualSimpleArc va = mDrawing.Factory.GetVisualSimpleArc(_layer, _drawingPriority, null, Matrix3x3.Identity,
                    FeedbackStrongRsc, _edge.GetStartVertex(), _edge.GetEndVertex(), sign * _baseEdge.Line.Distance(actualMousePos));
                va.Draw(mControl.Device);

                // The dotted guide links the arc's middle vertex to the cursor and is skipped when
                // the two coincide.
                if (!ApproximateComparer.Default.Equals(ref actualMousePos, va.GetMiddleVertex()))
                {
                    mDrawing.Factory.GetVisualLine(
                        _layer, _drawingPriority, null, Matrix3x3.Identity,
                        FeedbackDottedRsc, va.GetMiddleVertex(), actualMousePos).Draw(Device);
                }

            }
        }

        /// <summary>
        /// Derived tools call this before building anything; false leaves the tool active and
        /// unchanged.
        /// </summary>
        protected bool PrepareForPlacement(Vect2 point)
        {
            return (_allowIntersection || !CausesIntersection(point));
        }

        protected bool CausesIntersection(Vect2 point)
        {
            return false;
        }
    }
}
