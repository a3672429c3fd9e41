/*
 * Holds a 2D transform that scales, then rotates by an angle in radians, then adds the translation
 * kept by Translation2D. Apply works out that chain directly with cosine and sine. Get2DValue and
 * Get3DValue express the same mapping as matrices, and Inverse2D inverts the 3x3 matrix. Setters
 * call NotifyChanged so each edit is reported. IsIdentity tolerates small differences through the
 * default approximate comparer, while Equals compares exactly.
 */
using System;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Transformations
{
  public class AffineTransform2D: Translation2D, IEquatable<AffineTransform2D>
  {
    /// <summary>
    /// Rotation in radians; ToString converts it to degrees for display.
    /// </summary>
    double _rotationAngle;

    public double RotationAngle
    {
      get {
        return _rotationAngle;
      }
      set {
        _rotationAngle = value;
        NotifyChanged();
      }
    }

    public Vect2 Scale
    {
      get {
        return _scale;
      }
      set {
        _scale = value;
        NotifyChanged();
      }
    }

    public override bool IsIdentity
    {
      get { return base.IsIdentity && ApproximateComparer.Default.IsZero(_rotationAngle) && ApproximateComparer.Default.Equals(_scale, Vect2.One); }
    }

    public override Transform2D Inverse2D
    {
      get {
        // The inverse comes back as a general matrix transform, not as another AffineTransform2D.
        return new MatrixTransform2D(Get2DValue().Inverse);
      }
    }

    Vect2 _scale = Vect2.One;

    public AffineTransform2D() { }

    public AffineTransform2D(double scaleX, double scaleY, double rotationAngle, Vect2 translation)
      : base(ref translation)
    {
      _scale = new Vect2(scaleX, scaleY);
      _rotationAngle = rotationAngle;
    }

    AffineTransform2D(double scaleX, double scaleY, double rotationAngle, ref Vect2 translation)
      : base(ref translation)
    {
      _scale = new Vect2(scaleX, scaleY);
      _rotationAngle = rotationAngle;
    }

    public override Vect2 Apply(Vect2 point)
    {
      double scaledX = point.x * _scale.x;
      double cos = System.Math.Cos(_rotationAngle);
      double sin = System.Math.Sin(_rotationAngle);
      // Scale is applied before rotation: with angle 90°, scale (2,1) and zero translation, the
      // point (1,0) becomes (2,0) and then (0,2).
      return new Vect2(cos * point.x * _scale.x - sin * point.y * _scale.y + _translation.x, sin * scaledX + cos * point.y * _scale.y + _translation.y);
    }

    public override Matrix3x3 Get2DValue()
    {
      return Matrix3x3.CreateAffineTransform(_translation, _rotationAngle, _scale);
    }

    public override Matrix4x4 Get3DValue()
    {
      Matrix4x4 m = new Matrix4x4();
      double cos = System.Math.Cos(_rotationAngle);
      double sin = System.Math.Sin(_rotationAngle);
      // Rows hold the transformed axes and row 4 holds the translation, so a row vector times this
      // matrix gives the same result as Apply.
      m.m11 = cos * _scale.x;
      m.m12 = sin * _scale.x;
      m.m21 = -sin * _scale.y;
      m.m22 = cos * _scale.y;
      m.m33 = 1.0;
      m.m41 = _translation.x;
      m.m42 = _translation.y;
      m.m44 = 1.0;
      return m;
    }

    public override object Duplicate(DuplicationContext context = null)
    {
      // Builds a new instance from the current scale, angle and inherited translation through the
      // private constructor.
      return new AffineTransform2D(_scale.x, _scale.y, _rotationAngle, ref _translation);
    }

    public override string ToString()
    {
      return String.Format("AffTrans2D Rot: {0} Scale: {1} Transl: {2}", BaseMath.Rad2DegString(_rotationAngle), _scale, _translation);
    }

    // ReSharper disable CompareOfFloatsByEqualityOperator
    public bool Equals(AffineTransform2D other)
    {
      // Compares every component exactly, unlike IsIdentity, which uses the approximate comparer.
      return other != null && _scale.EqualsExactly(other._scale) && _rotationAngle == other._rotationAngle && _translation.EqualsExactly(ref other._translation);
    }
    // ReSharper restore CompareOfFloatsByEqualityOperator

    public override bool Equals(object obj)
    {
      // Requires the exact runtime type, so an instance of a derived class never equals a base
      // instance.
      if(obj == null || GetType() != obj.GetType())
        return false;
      return Equals((AffineTransform2D)obj);
    }

    public override int GetHashCode()
    {
      return HashCodeUtil.Hash(_rotationAngle, _scale.x, _translation.x, _translation.y);
    }
  }
}
