/*
 * Interactive tool for positioning photo placements over the 3D scene. After a placement under the
 * cursor is picked, left drags go first to that placement's matching controller for point and edge
 * editing, and otherwise pan the placement. Middle drags also pan, right drags rotate and the
 * wheel zooms. One controller per placement is created lazily and cached until the next attach.
 * After each change the controller's camera goes onto the selected placement, its views are
 * refreshed and feedback is redrawn. Identity-camera rendering is forced on while attached and
 * restored on detach.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Tools;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching.Calibrator17
{
    public class PhotoMatchingTool17 : GraphicsControlTool
    {
        private enum State
        {
            StandBy,
            ControllerDriven,
            Dragging,
            Rotating
        }

        public PhotoMatchingToolSettings Settings { get; set; } = new PhotoMatchingToolSettings();

        private IEnumerable<PhotoPlacement> Placements { get { return _placements.Placements; } }
        public PhotoPlacement SelectedPlacement { get; private set; }
        public bool IsFeedbackVisible
        {
            get { return FeedbackGroup.IsVisible; }
            set { FeedbackGroup.IsVisible = value; }
        }

        /// <summary>
        /// Cache of controllers keyed by placement; OnAttached clears it, so each attach starts
        /// with newly created controllers.
        /// </summary>
        private readonly Dictionary<PhotoPlacement, PhotoMatchingController> _controllerMap = new Dictionary<PhotoPlacement, PhotoMatchingController>();

        /// <summary>
        /// On a cache miss, the placement gets control points if it has none, then the new
        /// controller is projected and calibrated once before it is stored.
        /// </summary>
        private PhotoMatchingController GetController(PhotoPlacement placement)
        {
            PhotoMatchingController controller;
            if (!_controllerMap.TryGetValue(placement, out controller))
            {
                if (placement.ControlPoints == null)
                    placement.RecreateControlPoints();

                controller = PhotoMatchingUtils.CreateController(placement, Settings);
                controller.Project();
                controller.Calibrate();

                _controllerMap[placement] = controller;
            }

            return controller;
        }

        /// <summary>
        /// Null when nothing is selected; otherwise it may create the controller on first access.
        /// </summary>
        private PhotoMatchingController CurrentController
        {
            get
            {
                if (SelectedPlacement == null)
                    return null;

                return GetController(SelectedPlacement);
            }
        }

        public event Action SelectionChanged;

        /// <summary>
        /// Last mouse position, used as the start of each drag delta.
        /// </summary>
        private Vect2F _prevMousepos;
        /// <summary>
        /// Rotation of the selected placement when the right button went down. Rotate always starts
        /// from it, and it is null outside a right drag or when the press hit nothing.
        /// </summary>
        private YawPitchRollRotation3D _startingRotation;

        private State _state;

        private readonly VisualNode _rootWorld;
        protected readonly IVisualNodePlacementCollection _placements;

        public PhotoMatchingTool17(VisualScene scene, IVisualNodePlacementCollection placements, VisualNode rootWorld) : base(scene)
        {
            _placements = placements;
            _rootWorld = rootWorld;
        }

        public PhotoMatchingTool17(VisualScene scene, IVisualNodePlacementCollection placements, VisualNode rootWorld, PhotoMatchingToolSettings settings)
            : this(scene, placements, rootWorld)
        {
            Settings = settings;
        }

        protected override void DrawFeedbackCore()
        {
            if (CurrentController == null)
                return;

            FeedbackGroup.Add(CurrentController.GetFeedbackVisuals());
        }

        /// <summary>
        /// UseIdentityCameraRendering value from before attach, restored in OnDetaching.
        /// </summary>
        private bool _useIdentityCameraRenderingPrevState = false;

        protected override void OnAttached()
        {
            _useIdentityCameraRenderingPrevState = Renderer.RenderingSettings.UseIdentityCameraRendering;
            Renderer.RenderingSettings.UseIdentityCameraRendering = true;

            _state = State.StandBy;
            _controllerMap.Clear();
            UpdateVisualization();

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            ClearSelection();
            Renderer.RenderingSettings.UseIdentityCameraRendering = _useIdentityCameraRenderingPrevState;

            base.OnDetaching();
        }

        protected override bool OnResized(Vect2F oldSize, Vect2F newSize)
        {
            // Placements are resized relative to the old size first, then views refresh without
            // rebuilding the camera frustum from the renderer.
            UpdatePlacementSizes(oldSize);
            UpdateVisualization(Placements, recreateCameraTransform: false);

            return true;
        }

        protected override bool OnLeftButtonDown(Vect2F mousepos)
        {
            bool visualizationDirty = false;

            _prevMousepos = mousepos;

            // The controller gets the first chance at the press, so grabbing a control point or
            // edge beats selecting or dragging a placement.
            if (CurrentController?.OnLeftMouseDown(mousepos) == true)
            {
                visualizationDirty = true;
                _state = State.ControllerDriven;
            }
            else if (TryPickPlacement(mousepos))
            {
                visualizationDirty = true;
                _state = State.Dragging;
            }
            else
            {
                _state = State.StandBy;
            }

            // Only the selected placement is reprojected and redrawn.
            if (visualizationDirty && SelectedPlacement != null)
                UpdateVisualization(new[] { SelectedPlacement });

            return true;
        }

        protected override bool OnLeftButtonUp(Vect2F mousepos)
        {
            // Lets the controller end its drag and reproject before the feedback is redrawn.
            CurrentController?.OnLeftMouseUp();
            DrawFeedback();

            _state = State.StandBy;

            return base.OnLeftButtonUp(mousepos);
        }

        protected override bool OnMiddleButtonDown(Vect2F mousepos)
        {
            _prevMousepos = mousepos;
            if (TryPickPlacement(mousepos))
            {
                _state = State.Dragging;
                UpdateVisualization(new[] { SelectedPlacement });
            }

            return true;
        }

        protected override bool OnMiddleButtonUp(Vect2F mousepos)
        {
            _state = State.StandBy;
            return true;
        }

        protected override bool OnRightButtonDown(Vect2F mousepos)
        {
            if (TryPickPlacement(mousepos))
            {
                _state = State.Rotating;

                SelectedPlacement.InvalidateViews();

                UpdateVisualization(new[] { SelectedPlacement });
            }
            else
            {
                _state = State.StandBy;
            }

            // After a failed pick no placement is selected, so this is null and later mouse moves
            // will not rotate.
            _startingRotation = SelectedPlacement?.Rotation?.DuplicateMe();

            return true;
        }

        protected override bool OnRightButtonUp(Vect2F mousepos)
        {
            _state = State.StandBy;
            _startingRotation = null;

            return true;
        }

        protected override bool OnKeyUp(KeyEventArgs e)
        {
            PhotoPlacement placement = SelectedPlacement;

            if (e.KeyCode == Keys.Delete && placement != null)
            {
                // Deselects before removal so that selection state and feedback no longer refer to
                // the removed placement.
                ClearSelection();

                ProjectElement parent = placement.Parent;

                _placements.Remove(placement);
                parent?.UpdateViews();

                Scene.CommitChanges();
                Control.Invalidate();
            }

            return base.OnKeyUp(e);
        }

        protected override bool OnMouseMove(Vect2F mousepos, MouseButtons buttons)
        {
            if (SelectedPlacement == null)
                return true;

            // When the controller consumed the move, it has already recalibrated, so only its
            // camera is copied and views refresh with project: false.
            if (_state == State.ControllerDriven && CurrentController.OnMouseMove(mousepos))
            {
                ApplyControllerCamera();
                UpdateVisualization(new[] { SelectedPlacement }, project: false);

                return true;
            }

            // These are exact button masks: holding left and right together fails both tests and
            // drops to StandBy.
            if (_state == State.Dragging && (buttons == MouseButtons.Left || buttons == MouseButtons.Middle))
            {
                Vect2F delta = mousepos - _prevMousepos;

                CurrentController.Drag(delta);

                ApplyControllerCamera();
                UpdateVisualization(new[] { SelectedPlacement }, project: false);
            }
            else if (_state == State.Rotating && buttons == MouseButtons.Right && _startingRotation != null)
            {
                Rotate(mousepos);
            }
            else
            {
                _state = State.StandBy;
            }

            _prevMousepos = mousepos;
            return true;
        }

        protected override bool OnMouseWheel(int delta)
        {
            if (SelectedPlacement == null)
                return true;

            // The step grows with the view size, and only the wheel direction counts. With
            // ZoomSpeed 0.001 and an 800x600 view, d is 1.4, or -1.4 when scrolling back.
            double d = Settings.ZoomSpeed * (Renderer.Width + Renderer.Height);
            if (delta < 0)
                d *= -1;

            CurrentController.Zoom(d);
            
            ApplyControllerCamera();
            UpdateVisualization(new[] { SelectedPlacement });

            return true;
        }

        public void UpdateVisualization()
        {
            UpdateVisualization(Placements);
        }

        /// <summary>
        /// project reprojects each placement's controller first, creating it if needed.
        /// recreateCameraTransform rebuilds each frustum from the renderer before the views update.
        /// </summary>
        private void UpdateVisualization(IEnumerable<PhotoPlacement> placements2Update, bool project = true, bool recreateCameraTransform = true)
        {
            if (project)
            {
                foreach (var placement in placements2Update)
                {
                    var controller = GetController(placement);
                    if (controller?.PointPairs != null)
                    {
                        controller.Project();
                    }
                }
            }
            
            foreach (var placement in placements2Update)
            {
                if (recreateCameraTransform)
                    placement.UpdateCameraFrustrum(Renderer);

                placement.UpdateViews();
            }
            DrawFeedback();
        }

        /// <summary>
        /// Selects the first placement whose 3D view objects appear among the ray hits. Picking the
        /// current placement again returns early without raising SelectionChanged. Otherwise the
        /// old selection is cleared, which raises the event once, and the event is raised again for
        /// the new pick, which may be null.
        /// </summary>
        private bool TryPickPlacement(Vect2F mousepos)
        {
            var ray = Renderer.PickRay(mousepos);
            var hits = _rootWorld.Pick(ray, Renderer.Camera, false);

            var current = SelectedPlacement;
            var picked = _placements.Placements.FirstOrDefault(
                p => hits.Any(h => p.Views.OfType<IView3D>().Select(v => v.VisualObject).Any(h.Contains))
            );
            if (picked == current)
                return SelectedPlacement != null;

            if (current != null)
                ClearSelection();

            this.SelectedPlacement = picked;
            picked?.SetSelection(true);

            SelectionChanged?.Invoke();

            return SelectedPlacement != null;
        }

        /// <summary>
        /// Also resets the drag state, so callers that pick a placement set their state afterwards.
        /// </summary>
        public void ClearSelection()
        {
            SelectedPlacement?.SetSelection(false);
            SelectedPlacement = null;
            SelectionChanged?.Invoke();

            FeedbackGroup.Clear();

            _state = State.StandBy;
        }

        /// <summary>
        /// Does nothing until the controller has a camera; the placement gets the result of
        /// DuplicateMe, not the controller's Camera instance.
        /// </summary>
        private void ApplyControllerCamera()
        {
            if (CurrentController.Camera == null)
                return;
            
            SelectedPlacement.Camera = CurrentController.Camera.DuplicateMe();
        }

        /// <summary>
        /// Offsets are measured from the mouse-down position and applied to the rotation captured
        /// then, so they do not add up between moves. With sensitivity 0.01, moving 50 px right
        /// adds 0.5 to roll, or to pitch with Shift; vertical motion changes yaw.
        /// </summary>
        private void Rotate(Vect2F mousepos)
        {
            Vect2F delta = mousepos - MouseDownPos;

            YawPitchRollRotation3D rotation = _startingRotation.DuplicateMe();
            if (ShiftKeyPressed)
                rotation.Pitch += delta.x * Settings.RotationSensitivity;
            else
                rotation.Roll += delta.x * Settings.RotationSensitivity;

            rotation.Yaw += delta.y * Settings.RotationSensitivity;

            SelectedPlacement.Rotation = rotation;
            // Control points are recomputed for the new rotation through the controller before the
            // views are invalidated.
            SelectedPlacement.UpdateControlPoints(CurrentController);
            SelectedPlacement.InvalidateViews();

            UpdateVisualization(new[] { SelectedPlacement });
        }

        /// <summary>
        /// Unless skipSizeUpdate is set, every placement is resized to the renderer's aligned
        /// maximum size. Control points and views are then recomputed for all placements and
        /// everything is redrawn.
        /// </summary>
        public void EndRetouch(Vect2 fromScaledUpSize, bool skipSizeUpdate = false)
        {
            if (!skipSizeUpdate)
            {
                var rendSize = PhotoMatchingUtils.GetAlignedMaxSize(Renderer);
                UpdatePlacementSizes(rendSize, Renderer);
            }

            foreach (var placement in Placements)
            {
                var controller = GetController(placement);
                placement.UpdateControlPoints(controller);
                placement.InvalidateViews();
            }

            UpdateVisualization();
        }

        /// <summary>
        /// Takes the current renderer size as the original size and the given render data as the
        /// target; views are updated but controllers are not reprojected.
        /// </summary>
        public void RescaleAllPhotoPlacements(IRenderData rescaledRenderData)
        {
            UpdatePlacementSizes(Renderer.Size(), rescaledRenderData);

            foreach (PhotoPlacement placement in Placements)
                placement.UpdateViews();
            
            DrawFeedback();
        }

        /// <summary>
        /// Each controller adapts from originalSize to the target render data. When it ends up with
        /// a camera, that camera's DuplicateMe result replaces the placement's camera.
        /// </summary>
        private void UpdatePlacementSizes(Vect2 originalSize, IRenderData rendererOverride = null)
        {
            rendererOverride = rendererOverride ?? Renderer;

            foreach (var photoPlacement in Placements)
            {
                var controller = GetController(photoPlacement);
                controller.Resize(originalSize, rendererOverride, photoPlacement);
                if (controller.Camera != null)
                    photoPlacement.Camera = controller.Camera.DuplicateMe();
            }
        }
    }
}
