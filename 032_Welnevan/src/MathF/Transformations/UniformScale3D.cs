/*
 * Represents scaling of all three spatial axes by one factor, with 1 as the default. Apply
 * multiplies the point by the factor, GetValue builds the uniform-scale 4x4 matrix, and Inverse3D
 * returns a new scale by the reciprocal. Only the Scale setter calls NotifyChanged.
 */
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math;

namespace Welnevan.MathF.Transformations {
    public class UniformScale3D : Transform3D, IEquatable<UniformScale3D> {

        private double _scale;

        public double Scale {
            get {
                return _scale;
            }
            set {
                _scale = value;
                NotifyChanged();
            }
        }

        public override bool IsIdentity {
            get {
                // The check is approximate, so a factor of 1 plus a rounding error counts as
                // identity, while Equals still tells it apart from 1.
                return ApproximateComparer.Default.Equals(_scale, 1);
            }
        }

        public override Transform3D Inverse3D {
            get {
                // In double arithmetic a factor of 0 gives an infinite inverse factor instead of
                // an exception, and -2 gives -0.5.
                return new UniformScale3D(1 / _scale);
            }
        }
        
        public UniformScale3D() : this(1) {
        }

        public UniformScale3D(double scale) {
            _scale = scale;
        }
        #region implemenation of Transform3D

        public override Vect3 Apply(Vect3 point) {
            return point * _scale;
        }

        public override Matrix4x4 GetValue() {
            return Matrix4x4.CreateUniformScale(_scale);
        }


        #endregion
        #region implemenation of IDuplicatable

        public override object Duplicate(DuplicationContext context) {
            return new UniformScale3D(_scale);
        }
        #endregion

        #region IEquatable implementation

        public bool Equals(UniformScale3D other) {
            return other != null && other._scale == _scale;
        }

        public override bool Equals(object obj) {
            if (obj == null || GetType() != obj.GetType()) { return false; }

            return Equals((UniformScale3D)obj);
        }

        public override int GetHashCode() {
            return _scale.GetHashCode();
        }

        #endregion

        public override string ToString() {
            // Unlike UniformScale2D, this formats with the current culture of the thread.
            return String.Format("UniScale3D: {0}", _scale);
        }
    }
}
