/*
 * Represents a planar shift by a fixed offset vector. Apply adds the offset to the point, the 3x3
 * matrix comes from the library's translation routine, and the 4x4 form puts the offset in x and y
 * with zero in z. Inverse2D gives a new translation by the negated offset. Only the Translation
 * setter calls NotifyChanged.
 */
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math;

namespace Welnevan.MathF.Transformations {
    public class Translation2D : Transform2D, IEquatable<Translation2D> {

        protected Vect2 _translation;

        /// <summary>
        /// Gets the translation.
        /// </summary>
        /// <value>The translation.</value>
        public Vect2 Translation {
            get {
                return _translation;
            }
            set {
                _translation = value;
                NotifyChanged();
            }
        }

        public override bool IsIdentity {
            get {
                // Compares to zero approximately, whereas Equals compares offsets exactly.
                return ApproximateComparer.Default.Equals(_translation, Vect2.Zero);
            }
        }

        /// <summary>
        /// The parameterless form starts at the zero offset, which IsIdentity reports as identity.
        /// </summary>
        public Translation2D() : this(Vect2.Zero) {        
        }

        public Translation2D(Vect2 translation) {
            _translation = translation;
        }

        public Translation2D(double x, double y) : this(new Vect2(x, y)) {
        }

        public Translation2D(ref Vect2 translation) {
            _translation = translation;
        }
        #region implemenation of Transform2D

        public override Transform2D Inverse2D {
            get {
                return new Translation2D(-_translation);
            }
        }

        public override Vect2 Apply(Vect2 point) {
            return point + _translation;
        }

        public override Matrix3x3 Get2DValue() {
            return Matrix3x3.CreateTranslation(_translation);
        }

        public override Matrix4x4 Get3DValue() {
            return Matrix4x4.CreateTranslation(_translation.x, _translation.y, 0);
        }


        #endregion

        #region implemenation of IDuplicatable

        public override object Duplicate(DuplicationContext context = null) {
            // Carries over only the offset and never reads the context, so the context may be
            // null.
            return new Translation2D(_translation);
        }
        #endregion

        public override string ToString() {
            return String.Format("Transl2D {0}", _translation);
        }

        #region IEquatable implementation

        public bool Equals(Translation2D other) {
            return other != null && _translation.EqualsExactly( ref other._translation);
        }

        public override bool Equals(object obj) {
            if(obj == null || obj.GetType() != GetType()) { return false; }

            return Equals((Translation2D)obj);
        }

        public override int GetHashCode() {
            // Hashes only the offset, which is the same field Equals compares.
            return _translation.GetHashCode();
        }

        #endregion
    }
}
