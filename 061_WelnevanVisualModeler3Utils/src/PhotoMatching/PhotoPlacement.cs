using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching
{
    /// <summary>
    /// A photo placed in the project by matching its camera: the control points whose screen
    /// positions the user drags, the camera found for the photo and the rotation of the placed
    /// object. What the control points are and how the placement is shown is the subclass' matter.
    /// </summary>
    public abstract class PhotoPlacement : ProjectElement
    {
        public abstract Vect3F[] ControlPoints { get; }

        public abstract void RecreateControlPoints();

        public abstract void UpdateControlPoints(PhotoMatchingController controller);

        public abstract PerspectiveCameraTransform CameraTransform { get; }

        public abstract PerspectiveCamera Camera { get; set; }

        public abstract YawPitchRollRotation3D Rotation { get; set; }

        /// <summary>
        /// Fits the camera frustum to the renderer's canvas.
        /// </summary>
        public abstract void UpdateCameraFrustrum(IRenderer renderer);
    }
}
