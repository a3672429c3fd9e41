/*
 * Serializable snapshot of a composite 3D transform whose scale is a single double. It is rebuilt
 * on load as CompositeTransform3D from scale, translation, axis and angle.
 */
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Transformations;

namespace Welnevan.H3D
{
    [Serializable]
    public class CompositeTransform3DProxy : Transform3DProxy
    {
        public Vect3 Translation;
        public Vect3 RotationAxis;
        public double RotationAngle;
        public double Scale;

        protected override Transform3D ToObject(H3DDeserializationContextBase context)
        {
            return new CompositeTransform3D(Scale, Translation, RotationAxis, RotationAngle);
        }
    }
}
