/*
 * Wraps one 3x3 homogeneous matrix as a 2D transform. Apply maps points through that matrix, and
 * Get3DValue builds the matching 4x4 form. Writes through Value raise NotifyChanged, but
 * constructor writes do not. IsIdentity is tolerance-based, while Equals uses the matrix's own
 * Equals.
 */
using System;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;


namespace Welnevan.MathF.Transformations
{
    /// <summary>
    /// A 2D transform represented by a general full 3x3 matrix with 6 free
    /// coefficients. The values indicated in the last row/column must remain 0,0,1.
    /// </summary>
    public class MatrixTransform2D : Transform2D, IEquatable<MatrixTransform2D>
    {
        private Matrix3x3 _value;

        /// <summary>
        /// A 3x3 matrix value for the transformation. The last row/column must remain 0,0,1.
        /// </summary>
        public Matrix3x3 Value
        {
            get { return _value; }
            // Listeners on Changed are told here, such as a TransformChain2D holding this
            // transform; constructors set the field without notifying.
            set { _value = value; NotifyChanged(); }
        }

        public override bool IsIdentity
        {
            // Uses a tolerance, so a matrix with rounding noise still counts as identity even when
            // Equals against Identity would be false.
            get { return ApproximateComparer.Default.Equals(_value, Matrix3x3.Identity); }
        }

        public MatrixTransform2D() : this(Matrix3x3.Identity) {}

        public MatrixTransform2D(Matrix3x3 matrix) { _value = matrix; }

        /// <summary>
        /// Returns a new transform and leaves this one unchanged.
        /// </summary>
        public override Transform2D Inverse2D { get { return new MatrixTransform2D(_value.Inverse); } }

        public override Vect2 Apply(Vect2 point)
        {
            return _value.HomogeneTransform(point);
        }
        public override Matrix3x3 Get2DValue() { return _value; }

        public override Matrix4x4 Get3DValue()
        {
            return Matrix4x4.CreateSpatialTransformMatrix(ref _value);
        }

        public override object Duplicate(DuplicationContext context = null)
        {
            // The duplication context is not used here.
            return new MatrixTransform2D(_value);
        }

        public override string ToString() { return string.Format("MTrans2D {0}", _value); }

        public bool Equals(MatrixTransform2D other)
        {
            return other != null && _value.Equals(other._value);
        }

        public override bool Equals(object obj)
        {
            // Comparing exact runtime types keeps a subclass instance from equalling a plain
            // MatrixTransform2D.
            if (obj == null || GetType() != obj.GetType()) return false;
            return Equals((MatrixTransform2D)obj);
        }

        public override int GetHashCode() { return _value.GetHashCode(); }
    }
}
