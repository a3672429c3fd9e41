/*
 * Represents a shift in space by a fixed vector. Apply adds the vector to the point, GetValue
 * builds the matching 4x4 translation matrix, and Inverse3D returns a new translation by the
 * negated vector. Equality and hashing both use the vector compared exactly, while IsIdentity
 * tests it against zero approximately.
 */
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math;

namespace Welnevan.MathF.Transformations {

    public class Translation3D : Transform3D, IEquatable<Translation3D> {
        private Vect3 _translation;

        public override bool IsIdentity {
            get {
                return ApproximateComparer.Default.Equals(_translation, Vect3.Zero);
            }
        }

        public Vect3 Translation {
            get {
                return _translation;
            }
            set {
                _translation = value;
            }
        }

        /// <summary>
        /// Defaults to the zero vector, so a new instance reports IsIdentity as true.
        /// </summary>
        public Translation3D() : this(Vect3.Zero) {
        }

        public Translation3D(Vect3 translation) {
            _translation = translation;
        }
        #region implemenation of Transform3D

        public override Transform3D Inverse3D {
            get {
                return new Translation3D(-_translation);
            }
        }

        public override Vect3 Apply(Vect3 point) {
            return point + _translation;
        }

        public override Matrix4x4 GetValue() {
            return Matrix4x4.CreateTranslation(_translation);
        }


        #endregion
        #region implemenation of IDuplicatable

        public override object Duplicate(DuplicationContext context) {
            // The context is ignored, and the copy is a new instance with the same vector.
            return new Translation3D(_translation);
        }
        #endregion

        #region IEquatable implementation

        public bool Equals(Translation3D other) {
            // An offset that differs from zero only by rounding counts as identity under
            // IsIdentity, but here it is still unequal to a zero translation.
            return other != null && _translation.EqualsExactly( ref other._translation);
        }

        public override bool Equals(object obj) {
            if(obj == null || GetType() != obj.GetType()) { return false; }

            return Equals( (Translation3D)obj);
        }

        public override int GetHashCode() {
            return _translation.GetHashCode();
        }

        #endregion

        public override string ToString() {
            return String.Format("Translation3D: {0}", _translation);
        }
    }
}
