/*
 * Represents a planar rotation by a single angle, stored in radians, as the degree conversion in
 * ToString shows. Apply, Get2DValue and Get3DValue each pass that angle to the matching library
 * routine, and the 3D form rotates about the Z axis. Inverse2D returns a new rotation by the
 * negated angle. Setting Angle through the property calls NotifyChanged, while the constructors
 * set the field without notifying.
 */
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math;

namespace Welnevan.MathF.Transformations {
    public class Rotation2D : Transform2D, IEquatable<Rotation2D> {

        private double _angle;

        public double Angle {
            get {
                return _angle;
            }
            set {
                _angle = value;
                NotifyChanged();
            }
        }

        public override bool IsIdentity {
            get {
                // Identity is judged approximately, so a tiny nonzero angle counts as identity
                // even though Equals, which compares angles exactly, still tells it apart from
                // zero.
                return ApproximateComparer.Default.IsZero(_angle);
            }
        }

        public Rotation2D()  {
        }

        public Rotation2D(double angle) {
            _angle = angle;
        }
        #region implemenation of Transform2D

        public override Transform2D Inverse2D {
            get {
                return new Rotation2D(-_angle);
            }
        }

        public override Vect2 Apply(Vect2 point) {
            return Vect2.Rotate(point, _angle);
        }

        public override Matrix3x3 Get2DValue() {
            return Matrix3x3.CreateRotation(_angle);
        }

        public override Matrix4x4 Get3DValue() {
            return Matrix4x4.CreateRotationZ(_angle);
        }


        #endregion

        #region implemenation of IDuplicatable

        public override object Duplicate(DuplicationContext context = null) {
            // The context is not used, and the copy carries only the angle.
            return new Rotation2D(_angle);
        }
        #endregion


        public override string ToString() {
            return "Rot2D " + BaseMath.Rad2DegString(_angle);
        }

        #region IEquatable implementation

        public bool Equals(Rotation2D other) {
            return other != null && _angle == other._angle;
        }

        public override bool Equals(object obj) {
            if (obj == null || obj.GetType() != GetType()) { return false; }

            return Equals((Rotation2D)obj);
        }

        public override int GetHashCode() {
            return _angle.GetHashCode();
        }

        #endregion
    }
}
