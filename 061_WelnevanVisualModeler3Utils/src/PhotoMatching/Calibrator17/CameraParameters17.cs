/*
 * Holds a camera pose as a rotation vector and a translation, plus vertical field of view and
 * aspect distortion. It converts that pose to and from a PerspectiveCamera and a flat array of
 * eight doubles used by a least-squares solver. FromPerspectiveCamera decomposes the view matrix,
 * and ToPerspectiveCamera rebuilds the eye and look-at point from rotation and translation alone.
 * The index constants fix the layout that ToArray and both FromArray overloads share.
 */
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching.Calibrator17
{
    public struct CameraParameters17
    {
        public Vect3 RotationVector { get; set; }
        public Vect3 Translation { get; }

        public double FovY { get; }

        public double AspectDistortion { get; }

        public CameraParameters17(Vect3 rotationVector, Vect3 translation, double fovY, double aspectDistortion = 1)
            : this()
        {
            RotationVector = rotationVector;
            Translation = translation;
            FovY = fovY;
            AspectDistortion = aspectDistortion;
        }


        /*NOTE: this method will generate eyespace and worldspace Z-forward, whereas the U_dir will accurately be 0,-1,0*/

        public static CameraParameters17 FromPerspectiveCamera(PerspectiveCamera camera)
        {
            var viewMatrix = (Matrix4x4) camera.ViewMatrix;

            Vect3 scale, translation;
            Quat rotation;

            viewMatrix.Decompose(out scale, out rotation, out translation);

            // The rotation vector is the unit axis scaled by the angle: an angle of 0.5 rad about
            // Z gives (0, 0, 0.5). The decomposed scale is discarded.
            return new CameraParameters17(rotation.Axis.Normalized*rotation.Angle, translation, camera.FovY, camera.AspectDistortion);
        }

        /*NOTE: this method will generate eyespace Y-forward with U_dir Z-N4OZ*/
        public PerspectiveCamera ToPerspectiveCamera(
            double lookatDistance,
            double nearPlaneDistance = 0.01,
            double farPlaneDistance = 1000,
            Vect3 ?upDir = null)
        {
            // Only the rotation goes into this matrix; the translation is applied separately to
            // find the eye.
            var viewMat = (Matrix4F)Matrix4x4.CreateRotation(RotationVector); // (Translation vector was removed from Viewmatrix :) )

            // alternative version - since rotating n's inverse does not work with counter-Z!
            var ePos = (Vect3) viewMat.Inverse.HomogeneTransform(-Translation);
            // The viewing direction is taken from the m13, m23 and m33 entries of the rotation
            // matrix, negated.
            var n = new Vect3(-viewMat.m13, -viewMat.m23, -viewMat.m33);
            var normalizedN = n.Normalized;

            // The direction is normalized, so the look-at point lies exactly lookatDistance from
            // the eye. When upDir is null, UpDir falls back to the Z unit vector.
            return new PerspectiveCamera
            {
                NearPlane = (float) nearPlaneDistance,
                FarPlane =  (float) farPlaneDistance,
                EyeLocation = ePos,
                LookAtPoint = ePos + normalizedN*lookatDistance,
                UpDir = upDir ?? Vect3F.UnitZ,
                FovY = (float)FovY,
                AspectDistortion = (float)AspectDistortion
            };
        }

        public override string ToString()
        {
            return $"[R:{RotationVector} T:{Translation} FovY:{FovY}]";
        }

        /// <summary>
        /// Builds the quaternion from the axis-angle vector, the reverse of the step in
        /// FromPerspectiveCamera.
        /// </summary>
        public Quat GetQuaternion()
        {
            return Quat.CreateFromAxisAngleVector(RotationVector);
        }

        public const int FovYArrayIndex = 0;
        public const int AspectDistortionArrayIndex = 1;
        public const int RotXArrayIndex = 2;
        public const int RotYArrayIndex = 3;
        public const int RotZArrayIndex = 4;
        public const int EyeXArrayIndex = 5;
        public const int EyeYArrayIndex = 6;
        public const int EyeZArrayIndex = 7;

        /// <summary>
        /// The order is FovY, AspectDistortion, rotation x/y/z, then translation x/y/z, matching
        /// the index constants; the translation fills the Eye slots.
        /// </summary>
        public double[] ToArray()
        {
            return new[]{FovY , AspectDistortion , RotationVector.x, RotationVector.y, RotationVector.z, Translation.x , Translation.y , Translation.z};
        }

        /// <summary>
        /// Reads only the first eight entries. A shorter array throws IndexOutOfRangeException, and
        /// any extra entries are ignored.
        /// </summary>
        public static CameraParameters17 FromArray(double[] a)
        {
            return new CameraParameters17(new Vect3(a[RotXArrayIndex], a[RotYArrayIndex], a[RotZArrayIndex]), new Vect3(a[EyeXArrayIndex], a[EyeYArrayIndex], a[EyeZArrayIndex]),
                a[FovYArrayIndex], a[AspectDistortionArrayIndex]);
        }

        /// <summary>
        /// The pointer has no bounds check, so the caller must supply at least eight doubles.
        /// </summary>
        public static unsafe CameraParameters17 FromArray(double *a)
        {
            return new CameraParameters17(new Vect3(a[RotXArrayIndex], a[RotYArrayIndex], a[RotZArrayIndex]), new Vect3(a[EyeXArrayIndex], a[EyeYArrayIndex], a[EyeZArrayIndex]),
                a[FovYArrayIndex], a[AspectDistortionArrayIndex]);

        }

        /// <summary>
        /// Returns a copy with FovY and AspectDistortion passed through each interval's Fit,
        /// keeping rotation and translation. Calibrate applies it before solving, so the start
        /// values match the limits it gives the solver.
        /// </summary>
        public CameraParameters17 Fit(Interval fovYInterval, Interval aspectDistortionInterval)
        {
            double newFovY = fovYInterval.Fit(FovY);
            double newAspectDistortion = aspectDistortionInterval.Fit(AspectDistortion);

            return new CameraParameters17(RotationVector, Translation, newFovY, newAspectDistortion);
        }
    }
}
