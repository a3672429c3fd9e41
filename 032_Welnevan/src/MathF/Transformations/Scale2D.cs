/*
 * Applies a 2D scale about the origin with separate x and y factors. Apply multiplies each
 * coordinate by its factor, and the 3D matrix adds a fixed z factor of 1. Setting Scale calls
 * NotifyChanged. Equality compares the factors exactly, while IsIdentity compares them
 * approximately.
 */
using System;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Transformations
{
    public class Scale2D : Transform2D, IEquatable<Scale2D>
    {
        private Vect2 _scale;
        public Vect2 Scale
        {
            get => this._scale;
            set { _scale = value; this.NotifyChanged(); }
        }

        /// <summary>
        /// The check is approximate, so factors within tolerance of (1,1) count as identity.
        /// </summary>
        public override bool IsIdentity => ApproximateComparer.Default.Equals( _scale, Vect2.One );

        /// <summary>
        /// The default is (1,1), the identity scale.
        /// </summary>
        public Scale2D() : base()
        {
            this._scale = Vect2.One;
        }

        public Scale2D( Vect2 scale ) : base()
        {
            this._scale = scale;
        }

        public Scale2D( double x, double y ) : base()
        {
            this._scale = new Vect2( x, y );
        }

        public Scale2D( double uniformScale ) : base()
        {
            this._scale = new Vect2( uniformScale );
        }

        /// <summary>
        /// Each axis takes its reciprocal, so (2, 0.5) inverts to (0.5, 2). A zero factor gives an
        /// infinite reciprocal, because double division by zero does not throw.
        /// </summary>
        public override Transform2D Inverse2D => new Scale2D( 1.0 / _scale.x, 1.0 / _scale.y );

        public override Vect2 Apply( Vect2 point )
        {
            return new Vect2( point.x * this._scale.x, point.y * this._scale.y );
        }

        public override Matrix3x3 Get2DValue()
        {
            return Matrix3x3.CreateScale( this._scale );
        }

        /// <summary>
        /// The z factor is fixed at 1, so depth stays unchanged when this 2D scale is used in 3D.
        /// </summary>
        public override Matrix4x4 Get3DValue()
        {
            return Matrix4x4.CreateScale( this._scale.x, this._scale.y, 1.0 );
        }

        public override object Duplicate( DuplicationContext context = null )
        {
            return new Scale2D( _scale );
        }

        public override string ToString()
        {
            return String.Format( "{0} {1}", nameof( Scale2D ), _scale );
        }

        /// <summary>
        /// The components are compared exactly through EqualsExactly, unlike the tolerant
        /// IsIdentity check.
        /// </summary>
        public bool Equals( Scale2D other )
        {
            return other != null && this._scale.EqualsExactly( ref other._scale );
        }

        /// <summary>
        /// The runtime types must match, so an instance of a derived class never equals a plain
        /// Scale2D, even when the factors are the same.
        /// </summary>
        public override bool Equals( object obj )
        {
            if( obj == null || obj.GetType() != this.GetType() )
                return false;
            return this.Equals( (Scale2D)obj );
        }

        public override int GetHashCode()
        {
            return _scale.GetHashCode();
        }
    }
}
