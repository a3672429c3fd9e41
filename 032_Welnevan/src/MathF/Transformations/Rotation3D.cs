/*
 * Represents a rotation by an angle about an axis in space, with the Z axis as the default. Apply
 * goes through a quaternion built fresh from the axis and angle on each call, and GetValue builds
 * a 4x4 matrix from the same pair. Inverse3D keeps the axis and negates the angle. The
 * RotationAxis setter normalizes the axis, but the constructors store the given axis unchanged.
 */
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math;

namespace Welnevan.MathF.Transformations {
    public class Rotation3D : Transform3D, IEquatable<Rotation3D> {
        protected Vect3 _axis;

        protected double _angle;

        public override bool IsIdentity {
            get {
                // Both the angle and the axis must match approximately, so a zero angle about the
                // X axis reports false here because the axis differs from UnitZ.
                return ApproximateComparer.Default.IsZero(_angle) && ApproximateComparer.Default.Equals(_axis, Vect3.UnitZ);
            }
        }

        public Quat Quaternion {
            get {
                return Quat.CreateRotationAxis(_axis, _angle);
            }
        }

        public Rotation3D() : this(0) {
        }

        public Rotation3D(double angle) {
            _angle = angle;
            _axis = Vect3.UnitZ;
        }

        /// <summary>
        /// Stores the axis as given, without normalizing, and the by-value constructor forwards
        /// here.
        /// </summary>
        public Rotation3D(ref Vect3 axis, double angle) {
            _angle = angle;
            _axis = axis;
        }

        public Rotation3D(Vect3 axis, double angle) : this(ref axis, angle) {            
        }

        public Vect3 RotationAxis {
            get {
                return _axis;
            }
            set {
                _axis = value;
                _axis.NormalizeInplace();
                NotifyChanged();
            }
        }
        public double RotationAngle {
            get {
                return _angle;
            }
            set {

                _angle = value;
                NotifyChanged();
            }
        }
        #region implemenation of Transform3D

        public override Transform3D Inverse3D {
            get {
                return new Rotation3D(_axis, -_angle);
            }
        }

        public override Vect3 Apply(Vect3 point) {
            return Quaternion.Rotate(point);
        }
        

        public override Matrix4x4 GetValue() {
            return Matrix4x4.CreateRotation(_axis, _angle);
        }


        #endregion
        #region implemenation of IDuplicatable

        public override object Duplicate(DuplicationContext context) {
            return new Rotation3D(ref _axis, _angle);
        }
        #endregion

        public override string ToString() {
            return String.Format("Axis: {0} Angle: {1}", RotationAxis, BaseMath.Rad2DegString(RotationAngle));
        }

        #region IEquatable implementation

        public bool Equals(Rotation3D other) {
            // Axis and angle are compared exactly, unlike the approximate IsIdentity check, so two
            // rotations that differ only by rounding are unequal.
            return other != null && _axis.EqualsExactly(ref other._axis) && _angle == other._angle;
        }

        public override bool Equals(object obj) {
            if (obj == null || GetType() != obj.GetType()) { return false; }

            return Equals((Rotation3D)obj);
        }

        public override int GetHashCode() {
            // Combines the axis and angle hashes with the factor 31. These are the fields Equals
            // compares, so equal rotations get equal hashes.
            return _axis.GetHashCode() * 31 + _angle.GetHashCode();
        }

        #endregion
    }
}
