/*
 * Applies a 3D transform that scales uniformly, rotates about an axis through the origin and then
 * translates. It keeps Scale and Translation here and the axis and angle in the Rotation3D base.
 * The factory methods build instances from a quaternion, an up direction or a decomposed affine
 * matrix. The CreateModified methods return a new instance with one part replaced and leave the
 * current one untouched. GetValue assembles the combined matrix, and Apply and Inverse3D both
 * derive from it. Changing Scale or Translation through their setters calls NotifyChanged.
 */
using System;
using Welnevan.H3D;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Transformations
{
    public sealed class CompositeTransform3D : Rotation3D
    {
        private Vect3 _translation;
        private double _scale;

        /// <summary>
        /// Setting this raises NotifyChanged, whereas the constructors write the backing fields
        /// directly without notifying.
        /// </summary>
        public Vect3 Translation
        {
            get => this._translation;
            set { this._translation = value; this.NotifyChanged(); }

        }

        public double Scale
        {
            get => this._scale;
            set { this._scale = value; this.NotifyChanged(); }
        }

        public override Transform3D Inverse3D => new MatrixTransform3D( this.GetValue().Inverse );

        /// <summary>
        /// The base rotation must also be identity, and the scale and translation are compared
        /// approximately rather than exactly.
        /// </summary>
        public override bool IsIdentity => base.IsIdentity && ApproximateComparer.Default.Equals( this._scale, 1.0 ) && ApproximateComparer.Default.Equals( this._translation, Vect3.Zero );

        /// <summary>
        /// This is the identity: angle 0 (at which the UnitZ axis has no effect), unit scale and no
        /// offset.
        /// </summary>
        public CompositeTransform3D() : base( Vect3.UnitZ, 0.0 )
        {
            this._scale = 1.0;
            this._translation = Vect3.Zero;
        }

        public CompositeTransform3D( double scale, Vect3 translation, Vect3 axis, double angle ) : base( ref axis, angle )
        {
            this._scale = scale;
            this._translation = translation;
        }

        public CompositeTransform3D( double scale, ref Vect3 translation, ref Vect3 axis, double angle ) : base( ref axis, angle )
        {
            this._scale = scale;
            this._translation = translation;
        }

        public static CompositeTransform3D Create( Vect3 position, Vect3 upDir )
        {
            return Create( ref position, ref upDir );
        }

        /// <summary>
        /// The orientation quaternion is built from UnitZ and upDir, and the scale is fixed at 1.
        /// </summary>
        public static CompositeTransform3D Create( ref Vect3 position, ref Vect3 upDir )
        {
            Quat orientation = new Quat( Vect3.UnitZ, upDir );
            return Create( 1.0, ref position, ref orientation );
        }

        public static CompositeTransform3D Create( Vect3 translation, Quat orientation )
        {
            return Create( 1.0, ref translation, ref orientation );
        }

        public static CompositeTransform3D Create( ref Vect3 translation, ref Quat orientation )
        {
            return Create( 1.0, ref translation, ref orientation );
        }
        public static CompositeTransform3D Create( double scale, Vect3 translation, Quat orientation )
        {
            return Create( scale, ref translation, ref orientation );
        }

        /// <summary>
        /// The quaternion's axis is normalized before it is passed to the constructor, and its
        /// Angle is passed through unchanged.
        /// </summary>
        public static CompositeTransform3D Create( double scale, ref Vect3 translation, ref Quat orientation )
        {
            return new CompositeTransform3D( scale: scale, 
                                             translation: translation,
                                             axis: orientation.Axis.Normalized,
                                             angle: orientation.Angle );
        }

        /// <summary>
        /// The matrix is decomposed and accepted only when all three scale factors agree within
        /// apx, after which scale.x stands for all of them. Example: factors (2,2,3) throw
        /// ArgumentException, while (2,2,2) yield Scale 2 along with the decomposed rotation and
        /// translation.
        /// </summary>
        public static CompositeTransform3D Create( ref Matrix4x4 uniformScaleAffineMatrix, ref ApproximateComparer apx )
        {
            uniformScaleAffineMatrix.Decompose( out Vect3 scale, out Quat rotation, out Vect3 translation, ref apx );
            if( !apx.Equals( scale.x, scale.y ) || !apx.Equals( scale.y , scale.z))
                throw new ArgumentException( "Scale is not uniform!", nameof( uniformScaleAffineMatrix ) );
            return Create( scale.x, ref translation, ref rotation );
        }

        /// <summary>
        /// Only this overload normalizes the axis it is given; the other CreateModified overloads
        /// reuse RotationAxis as it is stored.
        /// </summary>
        public CompositeTransform3D CreateModified( Vect3 rotAxis, double rotAngle )
        {
            return new CompositeTransform3D( scale: this.Scale,
                                             translation: this.Translation,
                                             axis: rotAxis.Normalized,
                                             angle: rotAngle );
        }

        public CompositeTransform3D CreateModified( double scale )
        {
            return new CompositeTransform3D( scale: scale, 
                                             translation: this.Translation,
                                             axis: this.RotationAxis, 
                                             angle: this.RotationAngle );
        }

        public CompositeTransform3D CreateModified( Vect3 translation )
        {
            return new CompositeTransform3D( scale: this.Scale, 
                translation: translation, 
                axis: this.RotationAxis, 
                angle: this.RotationAngle );
        }

        /// <summary>
        /// Result is translation * rotation * scale in row-vector form. The whole rotation block is
        /// multiplied by the scale.
        /// </summary>
        public override Matrix4x4 GetValue()
        {
            //orig order transl * rot * scale
            Matrix4x4 mat = Matrix4x4.CreateRotation( _axis, this._angle );
            // do matrix multiplication manually:
            mat.m11 *= this._scale; mat.m12 *= this._scale; mat.m13 *= this._scale;
            // Multiplying all nine rotation entries by the scale is the same as multiplying by a
            // uniform scale matrix on either side, because uniform scaling commutes with rotation.
            // That is why no separate matrix product is needed.
            mat.m21 *= this._scale; mat.m22 *= this._scale; mat.m23 *= this._scale;
            mat.m31 *= this._scale; mat.m32 *= this._scale; mat.m33 *= this._scale;

            // The translation is written into the fourth row after scaling, so it is neither
            // scaled nor rotated. Example: Scale 2, angle 0 and Translation (1,0,0) map the point
            // (1,1,1) to (3,2,2).
            mat.m41 = _translation.x;
            mat.m42 = _translation.y;
            mat.m43 = _translation.z;

            return mat;
        }

        /// <summary>
        /// The object is already the target type, so the conversion succeeds every time, with a
        /// null error message, and returns a copy built from the current fields.
        /// </summary>
        protected override CompositeTransform3D TryConvertToCompositeTransformImpl( ref ApproximateComparer apx, out string errorMsg )
        {
            errorMsg = null;
            return new CompositeTransform3D( this._scale, ref this._translation, ref this._axis, this._angle );
        }

        /// <summary>
        /// The copy takes scale, translation, axis and angle from the fields; the context is not
        /// used.
        /// </summary>
        public override object Duplicate( DuplicationContext context )
        {
            return new CompositeTransform3D( this._scale, ref this._translation, ref this._axis, this._angle );

        }
        public override string ToString()
        {
            return $"Axis: {RotationAxis} Angle: {BaseMath.Rad2DegString( this.RotationAngle )} Scale: {Scale} Translation: {Translation}";
        }

        /// <summary>
        /// Only the four defining values are carried into the serialization proxy; the assembled
        /// matrix is not stored.
        /// </summary>
        protected override Transform3DProxy ToProxy( H3DSerializationContextBase context )
        {
            return new CompositeTransform3DProxy {
                RotationAngle = this.RotationAngle,
                RotationAxis = RotationAxis,
                Scale = this.Scale,
                Translation = this.Translation
            };
        }

        /// <summary>
        /// The full matrix, including the rotation, is rebuilt on every call before the point is
        /// transformed.
        /// </summary>
        public override Vect3 Apply( Vect3 point )
        {
            return GetValue().HomogeneTransform( point );
        }
    }
}
