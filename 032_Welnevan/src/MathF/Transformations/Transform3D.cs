using System;
using Welnevan.H3D;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Transformations
{
    /// <summary>
    /// A 3-D transform given by its 4x4 matrix (row vectors, as Matrix4x4). The derived classes
    /// hold the values the matrix is made of; this base gives the matrix based defaults for the
    /// inverse, applying it to a point, storing it in an H3D file and converting it to a
    /// CompositeTransform3D.
    /// </summary>
    [Serializable]
    public abstract class Transform3D : Transform, IH3DSerializable, IDuplicatable
    {
        public abstract Matrix4x4 GetValue();

        public abstract object Duplicate(DuplicationContext context);

        /// <summary>
        /// By default the matrix transform of the inverted matrix.
        /// </summary>
        public virtual Transform3D Inverse3D
        {
            get { return new MatrixTransform3D(GetValue().Inverse); }
        }

        public override Transform Inverse
        {
            get { return Inverse3D; }
        }

        public virtual Vect3 Apply(Vect3 point)
        {
            return GetValue().HomogeneTransform(point);
        }

        #region H3D

        /// <summary>
        /// By default the matrix is stored.
        /// </summary>
        protected virtual Transform3DProxy ToProxy(H3DSerializationContextBase context)
        {
            Matrix4x4 m = GetValue();
            return new MatrixTransform3DProxy(ref m);
        }

        IH3DProxy IH3DSerializable.ToProxy(H3DSerializationContextBase context)
        {
            return ToProxy(context);
        }

        #endregion

        #region Conversion to CompositeTransform3D

        /// <summary>
        /// By default the matrix is decomposed; it must be affine with a uniform scale.
        /// </summary>
        protected virtual CompositeTransform3D TryConvertToCompositeTransformImpl(ref ApproximateComparer apx, out string errorMsg)
        {
            Matrix4x4 m = GetValue();
            if (!apx.IsZero(m.m14) || !apx.IsZero(m.m24) || !apx.IsZero(m.m34) || !apx.Equals(m.m44, 1.0))
            {
                errorMsg = "The transformation is not affine. Cannot convert it to CompositeTransform3D!";
                return null;
            }
            Vect3 scale, translation;
            Quat rotation;
            if (!m.Decompose(out scale, out rotation, out translation, ref apx))
            {
                errorMsg = "The transformation is singular. Cannot convert it to CompositeTransform3D!";
                return null;
            }
            if (!apx.Equals(scale.x, scale.y) || !apx.Equals(scale.y, scale.z))
            {
                errorMsg = "The transformation contains non-uniform scale. Cannot convert it to CompositeTransform3D!";
                return null;
            }
            errorMsg = null;
            return CompositeTransform3D.Create(scale.x, ref translation, ref rotation);
        }

        /// <summary>
        /// The same transform as a CompositeTransform3D, or null with the reason in errorMsg.
        /// </summary>
        public CompositeTransform3D TryConvertToCompositeTransform(ref ApproximateComparer apx, out string errorMsg)
        {
            return TryConvertToCompositeTransformImpl(ref apx, out errorMsg);
        }

        public CompositeTransform3D ToCompositeTransform()
        {
            return ToCompositeTransform(ref ApproximateComparer.Default);
        }

        /// <summary>
        /// The same transform as a CompositeTransform3D; InvalidOperationException when it has
        /// none.
        /// </summary>
        public CompositeTransform3D ToCompositeTransform(ref ApproximateComparer apx)
        {
            string errorMsg;
            var result = TryConvertToCompositeTransformImpl(ref apx, out errorMsg);
            if (result == null)
                throw new InvalidOperationException(errorMsg);
            return result;
        }

        #endregion
    }
}
