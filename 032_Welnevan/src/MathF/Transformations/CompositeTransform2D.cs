/*
 * Applies a 2D similarity transform: it scales uniformly, rotates counterclockwise by
 * RotationAngle radians about the origin, and then adds the translation kept by the Translation2D
 * base. Apply and Get3DValue both build that mapping from the cosine and sine premultiplied by
 * Scale. Inverse2D inverts the Get2DValue matrix rather than building a new instance from a
 * negated angle and a reciprocal scale. Equality and hashing compare the raw values exactly, while
 * IsIdentity allows small deviations.
 */
using System;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Transformations
{
    public class CompositeTransform2D : Translation2D, IEquatable<CompositeTransform2D>
    {
        public double RotationAngle
        {
            get;
        }

        public double Scale { get; } = 1.0;

        /// <summary>
        /// The check is approximate, so a tiny leftover angle or a scale off from 1 only by
        /// rounding still counts as identity, even though Equals would report a difference.
        /// </summary>
        public override bool IsIdentity => base.IsIdentity && ApproximateComparer.Default.IsZero( this.RotationAngle ) && ApproximateComparer.Default.Equals( Scale, 1.0 );

        /// <summary>
        /// The result is a general matrix transform rather than a CompositeTransform2D, so the
        /// inverse loses the separate scale, angle and offset.
        /// </summary>
        public override Transform2D Inverse2D => new MatrixTransform2D( Get2DValue().Inverse );

        /// <summary>
        /// RotationAngle stays 0 and Scale keeps its initializer value of 1.0.
        /// </summary>
        public CompositeTransform2D() : base()
        {

        }

        public CompositeTransform2D( double scale, double rotationAngle, Vect2 translation ) : base( ref translation )
        {
            this.Scale = scale;
            this.RotationAngle = rotationAngle;
        }

        public CompositeTransform2D( double scale, double rotationAngle, ref Vect2 translation ) : base( ref translation )
        {
            this.Scale = scale;
            this.RotationAngle = rotationAngle;
        }

        /// <summary>
        /// Cosine and sine are premultiplied by Scale, so one combined rotate-and-scale step comes
        /// before the offset. Example: Scale 2, angle π/2 and translation (1,0) give c=0 and s=2,
        /// so the point (1,0) maps to (0·1 − 2·0 + 1, 2·1 + 0·0 + 0) = (1,2).
        /// </summary>
        public override Vect2 Apply( Vect2 point )
        {
            double c = System.Math.Cos( RotationAngle ) * Scale, s = System.Math.Sin( RotationAngle ) * Scale;
            return new Vect2( c * point.x - s * point.y + this._translation.x,
                s * point.x + c * point.y + this._translation.y );
        }

        public override Matrix3x3 Get2DValue()
        {
            return Matrix3x3.CreateAffineTransform( this._translation, RotationAngle, Scale );
        }

        /// <summary>
        /// The layout is row-vector: (x,y,0,1) times this matrix gives x·c − y·s + tx and x·s + y·c
        /// + ty, which matches Apply. Z passes through unscaled because m33 is 1.
        /// </summary>
        public override Matrix4x4 Get3DValue()
        {
            Matrix4x4 m = new Matrix4x4();
            double c = System.Math.Cos( RotationAngle ) * Scale, s = System.Math.Sin( RotationAngle ) * Scale;
            m.m11 = c;
            m.m12 = s;
            m.m21 = -s;
            m.m22 = c;

            m.m33 = 1.0;
            m.m41 = this._translation.x;
            m.m42 = this._translation.y;
            m.m44 = 1.0;

            return m;
        }

        public override object Duplicate( DuplicationContext context = null )
        {
            return new CompositeTransform2D( Scale, RotationAngle, ref this._translation );
        }

        public override string ToString()
        {
            return
                $"CompTrans2D Rot: {BaseMath.Rad2DegString( this.RotationAngle )} " +
                $"Scale: {Scale} Transl: {this._translation}";
        }

        /// <summary>
        /// Every component is compared exactly, which is consistent with GetHashCode hashing the
        /// same four numbers.
        /// </summary>
        public bool Equals( CompositeTransform2D other )
        {
            return other != null && this.Scale == other.Scale && RotationAngle == other.RotationAngle &&
                   this._translation.EqualsExactly( ref other._translation );
        }

        /// <summary>
        /// The runtime types must be identical, so an instance of a derived class never equals a
        /// plain CompositeTransform2D, even when the values match.
        /// </summary>
        public override bool Equals( object obj )
        {
            if( obj == null ||
                this.GetType() != obj.GetType() )
                return false;
            return this.Equals( (CompositeTransform2D)obj );
        }

        public override int GetHashCode()
        {
            return HashCodeUtil.Hash( this.RotationAngle, this.Scale, this._translation.x, this._translation.y );
        }
    }
}
