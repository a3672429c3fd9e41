/*
 * Wraps one 4x4 matrix as a 3D transform. GetValue returns the matrix, and Inverse3D wraps its
 * inverse in a new transform. Writes through Value raise NotifyChanged, and ToProxy turns the
 * matrix into a MatrixTransform3DProxy for H3D serialization. IsIdentity compares with a
 * tolerance, but Equals uses exact comparison.
 */
using System;
using Welnevan.H3D;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;
using System.CodeDom;

namespace Welnevan.MathF.Transformations
{
    /// <summary>
    /// A 3D transform represented by a general full 4x4 matrix with 12 free
    /// coefficients. The values indicated in the last row must remain 0,0,0,1.
    /// </summary>
    public class MatrixTransform3D : Transform3D, IEquatable<MatrixTransform3D>
    {
        private Matrix4x4 _value;

        public override bool IsIdentity
        {
            // Tolerance-based, so two matrices can both report IsIdentity yet still be unequal
            // under the exact Equals.
            get { return ApproximateComparer.Default.Equals(_value, Matrix4x4.Identity); }
        }
        
        public Matrix4x4 Value
        {
            get { return _value; }
            // Notifies Changed listeners; constructors assign without notifying.
            set { _value = value; NotifyChanged(); }
        }

        public override Transform3D Inverse3D { get { return new MatrixTransform3D(_value.Inverse); } }

        public MatrixTransform3D() : this(Matrix4x4.Identity) { }

        public MatrixTransform3D(Matrix4x4 value)
        {
            _value = value;
        }
        public MatrixTransform3D(ref Matrix4x4 value)
        {
            _value = value;
        }

        public override Matrix4x4 GetValue()
        {
            return _value;
        }

        /// <summary>
        /// The context is ignored; only the matrix value is carried over.
        /// </summary>
        public override object Duplicate(DuplicationContext context)
        {
            return new MatrixTransform3D(_value);
        }

        protected override Transform3DProxy ToProxy(H3DSerializationContextBase context)
        {
            // Passes the field itself by ref to the proxy constructor.
            return new MatrixTransform3DProxy(ref _value);
        }
        #region Misc

        public override string ToString() { return string.Format("(MatrixTransform3D, Value={0})", Value); }

        #endregion

        #region IEquatable<MatrixTransform3D>

        public bool Equals(MatrixTransform3D other)
        {
            // ExactEquals compares with no tolerance, unlike IsIdentity.
            return other != null && _value.ExactEquals(ref other._value);
        }

        public override bool Equals(object obj)
        {
            // Exact runtime-type check, so subclasses never compare equal to this class.
            if (obj == null || GetType() != obj.GetType()) return false;
            return Equals((MatrixTransform3D)obj);
        }

        public override int GetHashCode() { return _value.GetHashCode(); }
        #endregion

    }
}
