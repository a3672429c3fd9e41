/*
 * Represents scaling of both planar axes by one factor. Apply multiplies the point by the factor,
 * the 3x3 and 4x4 matrices come from the library's uniform-scale routines, and Inverse2D returns
 * the reciprocal factor. The Scale setter calls NotifyChanged, but the constructor, whose factor
 * defaults to 1, does not.
 */
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;
using System;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using System.Globalization;

namespace Welnevan.MathF.Transformations {
    public class UniformScale2D : Transform2D, IEquatable<UniformScale2D> {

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
                return ApproximateComparer.Default.Equals(_scale, 1);
            }
        }

        public UniformScale2D(double scale = 1.0) {
            _scale = scale;
        }
        #region implemenation of Transform2D

        public override Transform2D Inverse2D {
            get {
                // Takes the reciprocal in double arithmetic: a factor of 4 gives 0.25, and a
                // factor of 0 gives positive infinity instead of throwing.
                return new UniformScale2D(1 / _scale);
            }
        }

        public override Vect2 Apply(Vect2 point) {
            return point * _scale;
        }

        public override Matrix3x3 Get2DValue() {
            return Matrix3x3.CreateUniformScale(_scale);
        }

        public override Matrix4x4 Get3DValue() {
            return Matrix4x4.CreateUniformScale(_scale);
        }


        #endregion

        #region implemenation of IDuplicatable

        public override object Duplicate(DuplicationContext context = null) {
            return new UniformScale2D(_scale);
        }
        #endregion


        public override string ToString() {
            // Formats with the installed UI culture, so the decimal separator follows the
            // machine's language settings and 1.5 may print as 1,5.
            return String.Format(CultureInfo.InstalledUICulture, "UniScale2D {0}", _scale);
        }

        #region IEquatable implementation

        public bool Equals(UniformScale2D other) {
            // Compares exactly, whereas IsIdentity accepts any factor approximately equal to 1.
            return other != null && other._scale == _scale;
        }

        public override bool Equals(object obj) {
            if(obj == null || GetType() != obj.GetType()) { return false; }
            return Equals((UniformScale2D)obj);
        }

        public override int GetHashCode() {
            return _scale.GetHashCode();
        }

        #endregion
    }
}
