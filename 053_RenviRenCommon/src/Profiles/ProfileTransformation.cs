/*
 * Holds an immutable planar placement for a profile (rotation angle, translation and two mirror
 * flags) with value equality. Default is the placement built by the private constructor, with no
 * rotation, zero offset and no mirroring.
 */
using Welnevan.MathF.LinearAlgebra;
using System;

namespace RenviRen.Common.Profiles
{
    public class ProfileTransformation : IProfileTransformation
    {
        public float RotationAngle { get; private set; }
        public Vect2F Translation { get; private set; }
        public bool MirrorX { get; private set; }
        public bool MirrorY { get; private set; }

        private ProfileTransformation()
        {
            RotationAngle = 0f;
            Translation = Vect2F.Zero;
            MirrorX = false;
            MirrorY = false;
        }

        /// <summary>
        /// Vect2F is a value type here, so the default translation is its default struct value.
        /// </summary>
        public ProfileTransformation(float rotationAngle = 0f, Vect2F translation = new Vect2F(), bool mirrorX = false, bool mirrorY = false)
        {
            RotationAngle = rotationAngle;
            Translation = translation;
            MirrorX = mirrorX;
            MirrorY = mirrorY;
        }

        public static readonly ProfileTransformation Default = new ProfileTransformation();
        
        /// <summary>
        /// XOR of the offset and mirror flag hashes; the angle is left out because Equals
        /// compares it approximately.
        /// </summary>
        public override int GetHashCode()
        {
            return Translation.GetHashCode()
                ^ MirrorX.GetHashCode()
                ^ MirrorY.GetHashCode()
                ;
        }

        /// <summary>
        /// Any object that is not a ProfileTransformation, including null, compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = true;
            var transformation = obj as ProfileTransformation;
            if (transformation == null)
            {
                return false;
            }

            // The angle goes through the approximate comparer so rounding differences still match;
            // translation and the flags must be exactly equal.
            result &= Welnevan.MathF.ApproximateComparerF.Default.Equals(RotationAngle, transformation.RotationAngle);
            result &= Translation == transformation.Translation;
            result &= MirrorX == transformation.MirrorX;
            result &= MirrorY == transformation.MirrorY;

            return result;
        }
    }
}
