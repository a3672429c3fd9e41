/*
 * Holds a Matrix4x4 copied in through the ref constructor. On load it rebuilds a MatrixTransform3D
 * with that matrix as its Value.
 */
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Transformations;

namespace Welnevan.H3D
{
    [Serializable]
    public class MatrixTransform3DProxy : Transform3DProxy
    {
        public Matrix4x4 Matrix;

        public MatrixTransform3DProxy(ref Matrix4x4 matrix)
        {
            this.Matrix = matrix;
        }

        protected override Transform3D ToObject(H3DDeserializationContextBase context)
        {
            return new MatrixTransform3D { Value = Matrix };
        }
    }
}
