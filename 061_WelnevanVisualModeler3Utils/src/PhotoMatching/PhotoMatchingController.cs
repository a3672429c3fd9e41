/*
 * Keeps a list of 3D control points and their 2D screen positions, and leaves camera calibration
 * and mouse handling to subclasses. Project builds PointPairs by projecting every control point
 * through the canvas. Drag, Zoom and Resize then move the screen side of each pair and call
 * HandlePointPairsChanged, which by default runs Calibrate to recompute the camera. Project must
 * run before those three, since they read PointPairs without a null check.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.DebugUtils;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Shapes;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching {
    public abstract class PhotoMatchingController {
        /// <summary>
        /// Only controlPoints is checked for null; a null canvas or settings is stored as given.
        /// </summary>
        protected PhotoMatchingController(PhotoMatchingToolSettings settings, ICameraCanvas canvas, Vect3F[] controlPoints) {
            Expect.ArgShouldNotBeNull(controlPoints, "controlPoints");
            Canvas = canvas;
            Settings = settings;
            ControlPoints = controlPoints;
        }
        protected ICameraCanvas Canvas { get; }
        public Vect3F[] ControlPoints { get; internal set; }
        public PhotoMatchingToolSettings Settings { get; set; }
        public PerspectiveCamera Camera { get; protected set; }

        /// <summary>
        /// Each pair keeps a world position fixed and carries a screen position that the editing
        /// methods replace.
        /// </summary>
        public PointPair[] PointPairs { get; protected set; }

        public abstract void Calibrate( ICameraCanvas canvasOverride = null );

        public abstract bool OnLeftMouseDown( Vect2F position );
        public abstract void OnLeftMouseUp();
        public abstract bool OnRightMouseDown( Vect2F position );
        public abstract void OnRightMouseUp();
        public abstract bool OnMouseMove( Vect2F position );

        #region visuals
        /// <summary>
        /// Replaces one pair's screen position without recalibrating, unlike Drag, Zoom and Resize.
        /// </summary>
        public void MovePoint( int index, Vect2F targetPosition ) {
            PointPairs[index] = new PointPair( PointPairs[index].WorldPosition, targetPosition );
        }

        protected virtual void CollectFeedbackVisualsImpl( List<VisualNode> feedbackVisuals ) {
            // A null PointPairs (before Project) yields no circles instead of throwing.
            for (int i = 0; i < (PointPairs?.Length ?? 0); i++) {
                // The base IsControlPointSelected returns false, so every circle is drawn
                // unselected unless a subclass overrides it.
                bool selected = IsControlPointSelected(i);
                Vect2 position = PointPairs[i].ScreenPosition;
                feedbackVisuals.Add(Settings.CreateFeedbackCircle(position, selected));
            }
        }
        #endregion
        public virtual void Project() {
            PointPairs = ControlPoints.Select(p => PointPair.CreateProjected(p, Canvas)).ToArray();
        }

        protected virtual bool IsControlPointSelected( int controlPointIndex ) {
            return false;
        }
        
        /// <summary>
        /// Shifts every screen position by the same offset, then recalibrates once.
        /// </summary>
        public void Drag( Vect2F dv ) {
            for (int i = 0; i < PointPairs.Length; i++) {
                Vect2 newPosition = PointPairs[i].ScreenPosition + (Vect2) dv;
                PointPairs[i] = new PointPair( PointPairs[i].WorldPosition, newPosition );
            }
            HandlePointPairsChanged();
        }
        /// <summary>
        /// Moves each point a fixed distance of scale along its direction from the bounding-box
        /// center, so the step does not grow with distance. Center (0,0), point (3,4), scale 2:
        /// direction (0.6,0.8), new position (4.2,5.6). A negative scale pulls points inward.
        /// </summary>
        public void Zoom( double scale ) {
            Vect2 center = (new AABB2( PointPairs.Select( p => p.ScreenPosition ) )).Center;
            for (int i = 0; i < PointPairs.Length; i++) {
                PointPair pp = PointPairs[i];
                Vect2 direction = ( pp.ScreenPosition - center ).Normalized;
                Vect2 offset = direction * scale;
                Vect2 newPosition = pp.ScreenPosition + offset;
                PointPairs[i] = new PointPair( pp.WorldPosition, newPosition );
            }
            HandlePointPairsChanged();
        }

        /// <summary>
        /// The camera transform takes the new renderer dimensions before the points are remapped
        /// through the letterbox transform, and then the controller recalibrates.
        /// </summary>
        internal void Resize( Vect2 originalSize, IRenderData updatedRenderer, PhotoPlacement placement ) {
            placement.CameraTransform.Width = updatedRenderer.Width;
            placement.CameraTransform.Height = updatedRenderer.Height;
            Vect2 newSize = updatedRenderer.Size();
            Vect2 containerSize;
            // With no background image, the original size serves as the letterbox container.
            if (updatedRenderer.BackgroundImage != null) {
                containerSize = new Vect2(updatedRenderer.BackgroundImage.Width, updatedRenderer.BackgroundImage.Height);
            } else {
                containerSize = originalSize;
            }
            CompositeTransform2D letterBox = PhotoMatchingUtils.GetLetterBoxResizingTransform(originalSize, newSize, containerSize);
            Matrix3x3 letterBoxMatrix = letterBox.Get2DValue();
            for (int i = 0; i < PointPairs.Length; i++) {
                PointPair pp = PointPairs[i];
                Vect2 newPosition = letterBoxMatrix.HomogeneTransform(pp.ScreenPosition);
                PointPairs[i] = new PointPair( pp.WorldPosition, newPosition );
            }
            HandlePointPairsChanged();
        }

        protected virtual void HandlePointPairsChanged(ICameraCanvas canvasOverride = null ) {
            Calibrate( canvasOverride );
        }
        public IEnumerable<VisualNode> GetFeedbackVisuals() {
            var feedbackVisuals = new List<VisualNode>();
            CollectFeedbackVisualsImpl( feedbackVisuals );
            return feedbackVisuals;
        }
    }
}
