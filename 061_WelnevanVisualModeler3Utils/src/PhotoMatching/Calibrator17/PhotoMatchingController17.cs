/*
 * Lets the user edit a closed outline of screen points whose pairing with 3D control points drives
 * a camera calibration. A left press first tries to grab a control point near its projected
 * position, then an outline edge near the cursor. While dragging, a point follows the mouse
 * directly; an edge slides parallel to itself and its two endpoints are re-solved against the
 * neighbouring edges. Every move rebuilds the edges and reruns Calibrator17, keeping the last good
 * camera when calibration throws or returns a negative vertical field of view. Releasing clears
 * the drag state and reprojects.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching.Calibrator17
{
    public class PhotoMatchingController17 : PhotoMatchingController
    {
        private enum State
        {
            StandBy,
            MovingPoint,
            MovingLine
        }
        
        private static readonly ILog Log = Welnevan.Utils.Log.ForClass<PhotoMatchingController17>(false);

        public static PhotoMatchingController Create(
            PhotoMatchingToolSettings settings,
            ICameraCanvas renderer,
            Vect3F[] controlPoints)
        {
            return new PhotoMatchingController17(settings, renderer, controlPoints);
        }

        /// <summary>
        /// Index of the grabbed point or edge, and -1 when nothing is being dragged; edge i runs
        /// from point i to point i+1.
        /// </summary>
        private int _movedIndex = -1;

        /// <summary>
        /// Closed outline with one segment per point pair, the last one closing back to the first.
        /// It is built only by UpdateLines, which runs from Project or after a point change, and
        /// hit-testing and feedback read it.
        /// </summary>
        private LineSegment2[] _lines;
        private State _state;

        protected override bool IsControlPointSelected(int controlPointIndex)
        {
            return _state == State.MovingPoint && controlPointIndex == _movedIndex;
        }

        public PhotoMatchingController17(PhotoMatchingToolSettings settings, ICameraCanvas canvas, Vect3F[] controlPoints)
            : base(settings, canvas, controlPoints)
        {

        }

        /// <summary>
        /// Slides edge idx parallel to itself through position and finds its ends by intersecting
        /// with the neighbouring edges. For 4 edges and idx 0, first is 3 and second is 1, so point
        /// 0 lands on edge 3 and point 1 on edge 1.
        /// </summary>
        private void MoveLine(int idx, Vect2F position)
        {
            int first = (idx + _lines.Length - 1)%(_lines.Length);
            int second = (idx + 1)%(_lines.Length);

            // Both neighbour lines are read before either MovePoint call, so both intersections
            // use the outline as it was at the start of this move.
            var firstLine = _lines[first].Line;
            var secondLine = _lines[second].Line;

            var dir = _lines[idx].NormalizedDirectionVector;
            var currentLine = new Line2(position, dir);
            
            var newFirst = IntersectionUtil.Intersect(currentLine, firstLine).GetVect2();
            var newSecond = IntersectionUtil.Intersect(currentLine, secondLine).GetVect2();

            MovePoint(idx, newFirst);
            MovePoint(((idx + 1)%PointPairs.Length), newSecond);
        }

        private void UpdateLines()
        {
            _lines = new LineSegment2[PointPairs.Length];
            for (int i = 0; i < PointPairs.Length; i++)
            {
                var first = PointPairs[i].ScreenPosition;
                // The last point wraps to point 0, so n pairs give n segments rather than n-1.
                var second = (i < PointPairs.Length - 1) ? PointPairs[i + 1].ScreenPosition : PointPairs[0].ScreenPosition;
                _lines[i] = new LineSegment2(first, second);
            }
        }
        
        public override void Project()
        {
            base.Project();
            UpdateLines();
        }

        public override void Calibrate(ICameraCanvas canvasOverride = null)
        {
            // A new calibrator is made on each call, and Camera is replaced only after a solve
            // that neither throws nor is rejected below.
            var calibrator = new Calibrator17(canvasOverride ?? Canvas);
            try
            {
                calibrator.Calibrate(PointPairs);
            }
            catch (System.Exception e)
            {
                Log.Error(e);
                return;
            }

            // A negative field of view counts as a failed solve and leaves the previous camera in
            // place.
            if (calibrator.CameraParameters.FovY < 0)
                return;

            Camera = calibrator.Camera;
        }

        protected override void CollectFeedbackVisualsImpl(List<VisualNode> feedbackVisuals)
        {
            base.CollectFeedbackVisualsImpl(feedbackVisuals);

            switch (_state)
            {
                case State.MovingPoint:
                    {
                        // Highlights both edges that touch the dragged point; for point 0 of 4,
                        // edges 0 and 3 are highlighted.
                        int prevIdx = (_movedIndex - 1 + ControlPoints.Length) % ControlPoints.Length;
                        feedbackVisuals.AddRange(_lines.Select((l, i) => Settings.CreateFeedbackLine(_lines[i], (i == _movedIndex || i == prevIdx))));
                    }
                    break;
                case State.MovingLine:
                    feedbackVisuals.AddRange(_lines.Select((l, i) => Settings.CreateFeedbackLine(_lines[i], i == _movedIndex)));
                    break;
                default:
                    feedbackVisuals.AddRange(_lines.Select((l, i) => Settings.CreateFeedbackLine(_lines[i])));
                    break;
            }
        }

        public override bool OnLeftMouseDown(Vect2F position)
        {
            // Control points take priority over edges. They are tested first, at their positions
            // projected through the current canvas.
            for (int i = 0; i < ControlPoints.Length; i++)
            {
                var p = PresentationUtils.ProjectToViewport(Canvas, ControlPoints[i]);
                if (Vect2F.Distance(ref position, ref p) < Settings.SelectedControlPointRadius)
                {
                    _state = State.MovingPoint;
                    _movedIndex = i;
                    return true;
                }
            }

            for (int i = 0; i < _lines.Length; i++)
            {
                if (_lines[i].Distance(position) < Settings.FeedbackLineSnapTolerance)
                {
                    _state = State.MovingLine;
                    _movedIndex = i;
                    return true;
                }
            }

            // A press that hits nothing also ends any earlier drag state.
            _state = State.StandBy;
            return false;
        }

        public override void OnLeftMouseUp()
        {
            _state = State.StandBy;
            _movedIndex = -1;

            // Reprojecting after release refreshes the point pairs and edges from the camera that
            // the drag produced.
            Project();
        }

        public override bool OnRightMouseDown(Vect2F position)
        {
            // not supported
            return false;
        }

        public override void OnRightMouseUp() { }

        public override bool OnMouseMove(Vect2F position)
        {
            switch (_state)
            {
                case State.MovingPoint:
                    MovePoint(_movedIndex, position);
                    break;
                case State.MovingLine:
                    MoveLine(_movedIndex, position);
                    break;
                default:
                    return false;
            }

            // Reached only after a point or edge moved; it rebuilds the edges and recalibrates so
            // the next move and the feedback use the new outline.
            HandlePointPairsChanged();
            return true;
        }

        protected override void HandlePointPairsChanged(ICameraCanvas canvasOverride = null)
        {
            UpdateLines();
            Calibrate(canvasOverride);
        }
    }
}
