/*
 * Camera-navigation tool that overlays one matching controller's editable feedback for a fixed set
 * of control points. The controller is made in OnAttached by the given factory or
 * PhotoMatchingController17.Create, so Controller is null before then. Left-button and move events
 * go to the controller first and fall back to ordinary camera navigation when it declines. Any
 * rotate, pan, zoom or resize reprojects so the feedback follows the view.
 */
using System;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Tools;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching.Calibrator17
{
    public class SimplePhotoMatchingCameraTool : DefaultCameraTool
    {
        public PhotoMatchingController Controller { get; private set; }
        public PhotoMatchingToolSettings Settings { get; set; } = new PhotoMatchingToolSettings();

        private readonly Vect3F[] _controlPoints;
        private readonly Func<PhotoMatchingToolSettings, IRenderData, Vect3F[], PhotoMatchingController> _controllerFactory;

        public SimplePhotoMatchingCameraTool(VisualScene scene, Vect3F[] controlPoints, Func<PhotoMatchingToolSettings, IRenderData, Vect3F[], PhotoMatchingController> controllerFactory = null)
            : base(scene)
        {
            _controlPoints = controlPoints;
            _controllerFactory = controllerFactory ?? PhotoMatchingController17.Create;
        }

        protected override void OnAttached()
        {
            Controller = _controllerFactory(Settings, Renderer, _controlPoints);

            // Projected before the base attach so the controller has screen data when feedback is
            // first drawn.
            Project();
            
            base.OnAttached();
        }

        private void Project(bool drawFeedback = true)
        {
            Controller.Project();
            if (drawFeedback)
                DrawFeedback();
        }

        protected override void DrawFeedbackCore()
        {
            var visuals = Controller.GetFeedbackVisuals().ToArray();
            FeedbackGroup.Add(visuals);

            // The controller's visuals are added before the base feedback.
            base.DrawFeedbackCore();
        }

        protected override bool OnResized(Vect2F oldSize, Vect2F newSize)
        {
            Project();
            return base.OnResized(oldSize, newSize);
        }

        protected override void OnRotated()
        {
            Project();
        }

        protected override void OnPanned()
        {
            Project();
        }

        protected override void OnZoomed()
        {
            Project();
        }

        protected override bool OnMouseMove(Vect2F mousepos, System.Windows.Forms.MouseButtons buttons)
        {
            if (Controller.OnMouseMove(mousepos))
            {
                // A copy of the calibrated camera becomes the view camera; until a calibration
                // succeeds the controller has none and the view keeps its camera.
                if (Controller.Camera != null)
                    Renderer.Camera = Controller.Camera.DuplicateMe();
                DrawFeedback();

                return true;
            }

            return base.OnMouseMove(mousepos, buttons);
        }

        protected override bool OnLeftButtonDown(Vect2F mousepos)
        {
            if (Controller.OnLeftMouseDown(mousepos))
            {
                DrawFeedback();

                return true;
            }

            return base.OnLeftButtonDown(mousepos);
        }

        protected override bool OnLeftButtonUp(Vect2F mousepos)
        {
            // Always forwarded, even when the press went to camera navigation, so any controller
            // drag ends.
            Controller.OnLeftMouseUp();
            DrawFeedback();

            return base.OnLeftButtonUp(mousepos);
        }
    }
}
