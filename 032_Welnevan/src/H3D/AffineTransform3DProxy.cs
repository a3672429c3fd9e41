/*
 * Serializable snapshot of an affine 3D transform: vector scale, translation and an axis-angle
 * rotation, passed in that order to the AffineTransform3D constructor on load.
 */
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Transformations;

namespace Welnevan.H3D
{
    [Serializable]
    public class AffineTransform3DProxy : Transform3DProxy
    {
        public Vect3 Translation;
        public Vect3 RotationAxis;
        public double RotationAngle;
        public Vect3 Scale;

        protected override Transform3D ToObject(H3DDeserializationContextBase context)
        {
            return new AffineTransform3D(Scale, Translation, RotationAxis, RotationAngle);
        }
    }
}
