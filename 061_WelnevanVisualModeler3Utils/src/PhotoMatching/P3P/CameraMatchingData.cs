using Welnevan.Math;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching.P3P
{
    /// <summary>
    /// A camera found by matching, and the world transform that makes the object appear through
    /// the real camera as it appears through the found one.
    /// </summary>
    public class CameraMatchingData
    {
        public PerspectiveCamera CalculatedCamera { get; private set; }

        public CompositeTransform3D CalibratedWorldTransform { get; private set; }

        /// <summary>
        /// The object keeps its place relative to the camera: its new world matrix is the current
        /// one moved by the found camera's view and back by the real camera's view; both cameras
        /// have the same projection.
        /// </summary>
        public static CameraMatchingData Create_AssumingOnlyViewMatrixHasChanged(PerspectiveCamera calculatedCamera, IRenderData realRenderData,
            Transform3D currentWorldTransform, ApproximateComparer apx)
        {
            var world = currentWorldTransform.GetValue();
            var calculatedView = (Welnevan.Math.LinearAlgebra.Matrix4x4) calculatedCamera.ViewMatrix;
            var realViewInverse = ((Welnevan.Math.LinearAlgebra.Matrix4x4) realRenderData.Camera.ViewMatrix).Inverse;
            var calibrated = world * calculatedView * realViewInverse;
            return new CameraMatchingData
            {
                CalculatedCamera = calculatedCamera,
                CalibratedWorldTransform = CompositeTransform3D.Create(ref calibrated, ref apx)
            };
        }
    }
}
