/*
 * Lets the user fit a perspective camera to a photo by pairing up to eight 3D model points with 2D
 * screen points. In PointsOnModel, a left click snaps to one of the points given to
 * SetModelPoints, stores it at CurrentIndex and projects it to a photo point. Entering MatchCamera
 * through the ActualState setter saves the current camera. After that, each drag of a photo point
 * refits the camera through Calibrator17. _points3d and _points2d are parallel lists sharing one
 * index. Circles are drawn as scene feedback while placing points, and matching markers are drawn
 * into a bitmap top layer on the control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Shapes;
using Circle = Welnevan.VisualModeler3.Shapes.Circle;
using Welnevan.VisualModeler3.Tools;
using Welnevan.VisualModeler3.Utils.PhotoMatching;
using Welnevan.VisualModeler3.Utils.PhotoMatching.Calibrator17;

namespace Welnevan.VisualModeler3.Utils.CameraMatching
{
    public class ComplexCameraMatchingTool : DefaultCameraTool
    {
        /// <summary>
        /// Upper bound on placed points: SetModelPointAt ignores any index from this value on, so
        /// slot 7 is the last one.
        /// </summary>
        public static readonly int MaxPointNumber = 8;

        public bool IsAttached { get; private set; }

        public float ApexRadius { get; set; }

        public int CurrentIndex { get; set; }

        /// <summary>
        /// Raised after a model point is stored. The argument is idx + 1 when a new point was
        /// appended below the last slot, and otherwise the slot itself. The tool never advances
        /// CurrentIndex itself; only Clear resets it.
        /// </summary>
        public Action<int> OnPointPlaced;
        public Action OnCameraCalibrated;
        private State _state = State.PointsOnModel;
        /// <summary>
        /// Set once a click fills the last slot; both click branches still store the point at
        /// CurrentIndex.
        /// </summary>
        private bool _lastIdxReached;
        private bool _moving;
        private bool _isCalibrated;
        /// <summary>
        /// Control size recorded at attach or by NotifyResize, used as the divisor when
        /// Points2dDownscaled normalises photo points.
        /// </summary>
        private float _actWidth;
        private float _actHeight;
        private Vect3F[] _modelPoints3d;
        private Vect2F[] _modelPoints2d;
        private readonly List<PointPair> _pointPairs = new List<PointPair>(MaxPointNumber);
        private static readonly Welnevan.Utils.ILog Log = Welnevan.Utils.Log.ForClass<ComplexCameraMatchingTool>(false);

        public State ActualState
        {
            get { return _state; }
            private set
            {
                // Going from PointsOnModel to MatchCamera saves the camera and fits it, and going
                // back restores it. MatchCamera to Retouch and Retouch to MatchCamera keep the
                // fitted camera, while Retouch to PointsOnModel restores it. These hooks run
                // before _state changes, so they still see the old state.
                if (value == State.MatchCamera && _state != State.MatchCamera && _state != State.Retouch)
                {
                    StartMatchCamera();
                }
                else if (_state == State.MatchCamera && value != State.MatchCamera && value != State.Retouch)
                {
                    EndMatchCamera();
                }
                else if (value == State.Retouch)
                {
                    InitRetouch();
                }
                else if (_state == State.Retouch && value != State.Retouch)
                {
                    InitCalibration();
                    if (value != State.MatchCamera)
                    {
                        EndMatchCamera();
                    }
                }
                _state = value;
                // NotifyResize reprojects every model point through the current camera, which
                // replaces any dragged photo points with those projections.
                NotifyResize();
                RedrawTopLayer(_state);
            }
        }
        private List<Vect3> _points3d;

        private readonly List<Vect2> _points2d;

        /// <summary>
        /// The comparison is strict: with the default MinNrSelectedPoints of 5, six photo points
        /// are needed.
        /// </summary>
        public bool HasEnoughPoints => _points2d.Count > MinNrSelectedPoints;

        public int MinNrSelectedPoints = 5;

        /// <summary>
        /// Photo points as fractions of the recorded size, e.g. x 400 on an 800-pixel-wide control
        /// gives 0.5. The setter scales back by the current Control size, so after a resize to 1000
        /// pixels that point lands at 500.
        /// </summary>
        public IEnumerable<Vect2> Points2dDownscaled
        {
            get
            {
                foreach (Vect2 point2D in _points2d)
                {
                    yield return
                        new Vect2(point2D.x / _actWidth,
                            point2D.y / _actHeight);
                }
            }

            private set
            {
                _points2d.Clear();
                foreach (Vect2 vect2 in value)
                {
                    double ptsw = vect2.x * Control.Width;
                    double ptsh = vect2.y * Control.Height;
                    _points2d.Add(new Vect2(ptsw, ptsh));
                }
            }
        }

        public IEnumerable<Vect3> Points3D
        {
            get { return _points3d; }
        }

        /// <summary>
        /// Setting model points also allocates a screen-position array of the same length, which
        /// ProjectModelPoints fills only while placing points.
        /// </summary>
        private Vect3F[] ModelPoints
        {
            set
            {
                _modelPoints3d = value;
                _modelPoints2d = new Vect2F[value.Length];
            }
        }

        /// <summary>
        /// Camera saved when matching starts; EndMatchCamera and ResetCameraMatching assign clones
        /// of it back to the control.
        /// </summary>
        private PerspectiveCamera _lastValidCamera;
        public enum State
        {
            PointsOnModel,
            MatchCamera,
            Retouch
        }
        private bool _enableUserInteraction = true;
        private Bitmap _topImage;
        private Graphics _topImageGraphics;
        /// <summary>
        /// Pixel distance within which a press picks an existing photo point for dragging.
        /// </summary>
        private const float SnapDistance = 7;
        /// <summary>
        /// Index of the photo point being dragged, or -1 when none is; RedrawTopLayer draws that
        /// point in dark green.
        /// </summary>
        private int _movedIdx = -1;
    
        public ComplexCameraMatchingTool(VisualScene scene) : base(scene)
        {
            _points3d = new List<Vect3>(MaxPointNumber);
            _points2d = new List<Vect2>(MaxPointNumber);
            ApexRadius = 5;
            Clear();
        }
        
        protected override void DrawFeedbackCore()
        {
            RedrawFeedback();
        }

        protected override void OnAttached()
        {
            // The size at attach is the base for Points2dDownscaled until NotifyResize updates it.
            _actWidth = Control.Width;
            _actHeight = Control.Height;
            IsAttached = true;
        }

        protected override void OnDetached()
        {
            IsAttached = false;
        }

        protected override bool OnLeftButtonDown(Vect2F mousepos)
        {
            Vect2F pos = mousepos;
            if (_state == State.PointsOnModel)
            {
                Vect3F snapPoint;
                // Snap3D reports the first model point whose projection lies within its range of
                // the click; a click anywhere else places nothing.
                if (Snap3D.Snap(_modelPoints3d, pos, out snapPoint, Control.Renderer))
                {
                    var snap = new Vect3(snapPoint.x, snapPoint.y, snapPoint.z);
                    // Both branches store at CurrentIndex; this one also records when the last
                    // slot has been filled.
                    if (!_lastIdxReached && CurrentIndex < MaxPointNumber)
                    {
                        SetModelPointAt(CurrentIndex, snap);
                        if (CurrentIndex >= (MaxPointNumber - 1))
                        {
                            _lastIdxReached = true;
                        }
                    }
                    else
                    {
                        SetModelPointAt(CurrentIndex, snap);
                    }
                }
            }
            else if (_state == State.MatchCamera)
            {
                // Only a press near an existing photo point starts a drag.
                int idx = PickPhotoPoint(pos);
                if (idx >= 0)
                {
                    StartMovingPoint(idx);
                    _moving = true;
                }
            }
            return true;
        }

        protected override bool OnLeftButtonUp(Vect2F mousepos)
        {
            if (_state != State.PointsOnModel)
            {
                // Assigns the field directly, so releasing the button in Retouch returns to
                // MatchCamera without running the setter's hooks, NotifyResize or a redraw.
                _state = State.MatchCamera;
            }
            if (_moving)
            {
                EndMovingPoint();
                _moving = false;
                RedrawTopLayer(ActualState);
            }
            return true;
        }

        protected override bool OnMouseMove(Vect2F mousepos, MouseButtons button)
        {
            if (_moving)
            {
                // Dragging needs the left button held; any other button state ends the drag
                // without a refit.
                if (button == MouseButtons.Left)
                {
                    MovePhotoPoint(mousepos);
                    if (_state == State.MatchCamera)
                    {
                        // Refits on every move so the camera follows the dragged point; in Retouch
                        // the point moves without a refit.
                        Calibrate();
                    }
                    RedrawTopLayer(ActualState);
                }
                else
                {
                    EndMovingPoint();
                    _moving = false;
                }
            }
            else if (_enableUserInteraction)
            {
                // Navigation reaches the base tool only while interaction is enabled, and
                // StartMatchCamera disables it. Right or middle drags reproject the points so the
                // circles follow the view.
                base.OnMouseMove(mousepos, button);
                if (RightMouseButtonPressed || MiddleMouseButtonPressed)
                {
                    Refresh();
                }
            }
            return true;
        }

        protected override bool OnMouseWheel(int delta)
        {
            base.OnMouseWheel(delta);
            // Zooming changes the projection, so the point positions are recomputed.
            Refresh();
            return true;
        }

        public override void Reset()
        {
            ActualState = State.PointsOnModel;
            Clear();
        }

        private void RedrawFeedback()
        {
            FeedbackGroup.Clear();
            // In MatchCamera the markers live in the bitmap top layer, so the scene feedback is
            // left empty.
            if (ActualState == State.MatchCamera)
            {
                return;
            }
            if (_points2d.Count > 0)
            {
                for (int i = 0; i < _points2d.Count; i++)
                {
                    DrawCircle(_points2d[i], Vect4F.Black);
                }
            }
            for (int i = 0; i < _modelPoints2d.Length; i++)
            {
                // Model points appear as half-transparent grey circles the size of the photo-point
                // circles.
                DrawCircle(_modelPoints2d[i], new Vect4F(0.3f, 0.3f, 0.3f, 1f), 1, 0.5f);
            }
            Scene.CommitChanges();
        }

        private void DrawCircle(Vect2 dest, Vect4F color, float mul = 1, float alpha = 1)
        {
            // A 32-segment circle of radius ApexRadius times mul, using the colour's first three
            // channels as its diffuse colour.
            var circle = new Circle(ApexRadius * mul, 32,
                new VisualMaterial { DiffuseColor = color.XYZ, Alpha = alpha });
            circle.Transform.Translation = dest;
            FeedbackGroup.Add(circle);
        }

        private void ProjectPointAt(int idx, Vect3F vect3)
        {
            Vect2 point2d = PresentationUtils.ProjectToViewport(Control.Renderer,
                vect3);

            // Replaces an existing slot, or otherwise appends at the end, so _points2d keeps step
            // with _points3d when both grow together.
            if (_points2d.Count > idx)
            {
                _points2d[idx] = point2d;
            }
            else
            {
                _points2d.Add(point2d);
            }
        }

        private void ProjectPoints()
        {
            for (int i = 0; i < _points3d.Count; i++)
            {
                ProjectPointAt(i, (Vect3F)_points3d[i]);
            }
            ProjectModelPoints();
        }

        private void ProjectModelPoints()
        {
            // Model-point circles are shown only while placing points, so they are reprojected
            // only in that state.
            if (ActualState == State.PointsOnModel)
            {
                for (int i = 0; i < _modelPoints3d.Length; i++)
                {
                    _modelPoints2d[i] = PresentationUtils.ProjectToViewport(Control.Renderer, _modelPoints3d[i]);
                }
            }
        }

        private void SetModelPointAt(int idx, Vect3 point)
        {
            if (idx >= MaxPointNumber)
            {
                return;
            }
            // A slot at or past the current count is appended at the end, not inserted at idx.
            bool append = _points3d.Count <= idx;
            if (append)
            {
                _points3d.Add(point);
            }
            else
            {
                _points3d[idx] = point;
            }
            ProjectPointAt(idx, (Vect3F)point);
            DrawFeedback();
            // Example: a new point placed in slot 2 reports 3, while replacing slot 2 or filling
            // slot 7 reports the same index.
            if (append && idx < MaxPointNumber - 1)
            {
                idx++;
            }
            OnPointPlaced?.Invoke(idx);
        }

        private void RedrawTopLayer(State pState)
        {
            // The bitmap is rebuilt when missing, or when the control size changed and its height
            // is non-zero. Otherwise it is cleared to transparent and reused.
            if (_topImage == null ||
                _topImage.Size != Control.Size &&
                Control.Height != 0)
            {
                _topImage = new Bitmap(Control.Width, Control.Height);
                if (_topImageGraphics != null)
                {
                    _topImageGraphics.Dispose();
                }
                _topImageGraphics = Graphics.FromImage(_topImage);
            }
            else
            {
                _topImageGraphics.Clear(Color.Transparent);
            }
            if (pState == State.MatchCamera)
            {
                // Markers pair entries by index, so lists of differing length throw instead of
                // drawing a mismatched overlay.
                if (_points2d.Count == _points3d.Count)
                {
                    for (int i = 0; i < _points2d.Count; i++)
                    {
                        // Each photo point gets a 20-pixel cross, and a 10-pixel circle marks
                        // where its model point projects through the current camera. A connecting
                        // line is added when the two are more than 10 pixels apart.
                        Pen pen = new Pen(new SolidBrush(i == _movedIdx ? Color.DarkGreen : Color.Black)) { Width = 2 };
                        _topImageGraphics.DrawLine(pen, (int)_points2d[i].x - 10 ,(int)_points2d[i].y, (int)_points2d[i].x + 10, (int)_points2d[i].y);
                        _topImageGraphics.DrawLine(pen, (int)_points2d[i].x, (int)_points2d[i].y - 10, (int)_points2d[i].x, (int)_points2d[i].y + 10);
                        Vect2 point = PresentationUtils.ProjectToViewport(Control.Renderer, (Vect3F)_points3d[i]);
                        double dist = Vect2.Distance(_points2d[i], point);
                        if (dist > 10)
                        {
                            _topImageGraphics.DrawLine(pen, (int)_points2d[i].x, (int)_points2d[i].y, (int)point.x, (int)point.y);
                        }
                        _topImageGraphics.DrawEllipse(pen, new RectangleF((float)point.x - 5, (float)point.y - 5, 10, 10));
                    }
                }
                else
                {
                    throw new Exception("List sizes do not match!");
                }
            }
           
            Control.TopImage = _topImage;
            Control.Invalidate();
        }

        private int PickPhotoPoint(Vect2 pos)
        {
            // Later indices overwrite earlier ones, so if points 2 and 5 are both within 7 pixels,
            // 5 is picked.
            int retval = -1;
            
            for (int i = 0; i < _points2d.Count; i++)
            {
                if (Vect2.Distance(_points2d[i], pos) < SnapDistance)
                {
                    retval = i;
                }
            }
            return retval;
        }

        private void StartMovingPoint(int idx)
        {
            _movedIdx = idx;
        }

        private void EndMovingPoint()
        {
            _movedIdx = -1;
        }

        private void MovePhotoPoint(Vect2 target)
        {
            _points2d[_movedIdx] = target;
        }

        /// <summary>
        /// Pairs each model point with the photo point of the same index.
        /// </summary>
        private void FillPointLists()
        {
            _pointPairs.Clear();
            // Stops at the shorter list, so unmatched points are left out of the fit.
            for (int i = 0; i < _points3d.Count && i < _points2d.Count; i++)
            {
                _pointPairs.Add(new PointPair(_points3d[i], _points2d[i]));
            }
        }

        /// <summary>
        /// Fits the camera so that the model points show on their photo points. A failed or
        /// degenerate fit leaves the camera as it was.
        /// </summary>
        private void Calibrate()
        {
            FillPointLists();
            var calibrator = new Calibrator17(Control.Renderer);
            try
            {
                calibrator.Calibrate(_pointPairs);
            }
            catch (Exception e)
            {
                Log.Error(e);
                return;
            }
            // A negative vertical field of view counts as a failed fit.
            if (calibrator.CameraParameters.FovY < 0)
            {
                return;
            }
            Control.Camera = calibrator.Camera;
            // Listeners are told only after the fitted camera is set on the control.
            OnCameraCalibrated?.Invoke();
        }

        private void StartMatchCamera()
        {
            // Guard so that entering again does not overwrite the saved camera with an already
            // fitted one.
            if (_isCalibrated)
            {
                return;
            }

            _lastValidCamera = ((PerspectiveCamera)Control.Camera).Clone();

            _isCalibrated = true;

            // Photo points start at their projections through the saved camera, so the first fit
            // starts from an exact match.
            ProjectPoints();
            Calibrate();
            RedrawTopLayer(ActualState);
            // Disables camera navigation in OnMouseMove while matching.
            _enableUserInteraction = false;
            Control.Invalidate();
        }

        private void EndMatchCamera()
        {
            if (!_isCalibrated)
            {
                return;
            }
            _enableUserInteraction = true;
            _isCalibrated = false;
            // The flags are reset before this check, so a detached tool still leaves match mode
            // but cannot restore the camera.
            if (Control == null)
            {
                return;
            }

            Control.Camera = _lastValidCamera.Clone();

            Control.Invalidate();
        }

        private void InitRetouch()
        {
        }

        private void InitCalibration()
        {
        }

        private void Clear()
        {
            _points3d.Clear();
            _points2d.Clear();
            CurrentIndex = 0;

        }

        public void SwitchToPlacePoints()
        {
            ActualState = State.PointsOnModel;
        }

        public void SwitchToMatchCamera()
        {
            ActualState = State.MatchCamera;
        }

        public void SwitchToRetouch()
        {
            ActualState = State.Retouch;
        }

        public void Refresh()
        {
            ProjectPoints();
            DrawFeedback();
        }

        public void NotifyResize()
        {
            _actWidth = Control.Width;
            _actHeight = Control.Height;
            ProjectPoints();
            DrawFeedback();
        }

        public void RedrawTopLayer()
        {
            RedrawTopLayer(ActualState);
        }

        public void ResetCameraMatching()
        {
            // Only in MatchCamera: restores the saved camera, resets the photo points to its
            // projections and refits from them.
            if (ActualState == State.MatchCamera)
            {
                Control.Camera = _lastValidCamera.Clone();

                ProjectPoints();
                Calibrate();
                RedrawTopLayer(ActualState);
                Control.Invalidate();
            }
        }

        public void RestoreState(ICamera camera, IEnumerable<Vect3> points3d, IEnumerable<Vect2> points2d, State state)
        {
            var pcamera = camera as PerspectiveCamera;
            // Only a PerspectiveCamera is applied; any other camera leaves the current one in
            // place.
            if (pcamera != null)
            {
                Control.Camera = pcamera.Clone();
            }
            _points3d.Clear();
            if (points3d != null)
            {
                // With null points3d the model points stay cleared.
                _points3d = new List<Vect3>(points3d);
            }
            if (points2d != null)
            {
                // Copied to a list so the same points can be applied twice, before and after the
                // state change.
                points2d = new List<Vect2>(points2d);
                Points2dDownscaled = points2d;
            }
            // Points must be loaded before the state is set, because the setter reprojects and
            // redraws them; the restored photo points are applied again afterwards.
            ActualState = state;
            if (points2d != null)
            {
                Points2dDownscaled = points2d;
            }
            // A restored MatchCamera state is refitted from the restored pairs.
            if (state == State.MatchCamera)
            {
                Calibrate();
            }
            RedrawTopLayer(ActualState);
        }

        public void SetModelPoints(IEnumerable<Vect3> points)
        {
            // Converted to single precision for snapping and projection.
            ModelPoints = points.Select(e => (Vect3F)e).ToArray();
        }
    }
}
