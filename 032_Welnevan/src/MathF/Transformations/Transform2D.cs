/*
 * Base for planar transforms: subclasses supply the inverse, the point mapping, the 3x3 and 4x4
 * matrices and copying. The base routes the general Inverse to Inverse2D, converts to itself as a
 * Transform2D, and reports its identity hint from IsIdentity.
 */
using System;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.Transformations {

    public abstract class Transform2D : Transform, ITransform2DConvertible, ProductModeling.IDuplicatable {

        public abstract Transform2D Inverse2D {
            get;
        }

        public override Transform Inverse {
            get {
                return Inverse2D;
            }
        }

        public abstract Vect2 Apply(Vect2 point);

        public abstract Matrix3x3 Get2DValue();

        public abstract Matrix4x4 Get3DValue();

        public abstract object Duplicate(ProductModeling.DuplicationContext context = null);

        Transform2D ITransform2DConvertible.ToTransform2D() {
            return this;
        }

        public override bool GetHintIsIdentity() {
            return IsIdentity;
        }
    }
}
