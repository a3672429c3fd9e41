/*
 * Describes a 3D rotation by three angles, Yaw about X, Pitch about Y and Roll about Z, and
 * combines them into one matrix. The angles are plain auto-properties, so unlike the affine
 * transforms, changing them sends no change notification. Identity is judged approximately,
 * equality exactly.
 */
using System;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Transformations
{
  public class YawPitchRollRotation3D: Transform3D, IEquatable<YawPitchRollRotation3D>
  {
    /// <summary>Rotation about X axis.</summary>
    public double Yaw { get; set; }
    /// <summary>Rotation about Y axis.</summary>
    public double Pitch { get; set; }
    /// <summary>Rotation about Z axis.</summary>
    public double Roll { get; set; }


    private static ApproximateComparer Apx
    {
      get { return ApproximateComparer.Default; }
    }

    public override bool IsIdentity
    {
      get { return Apx.IsZero(Yaw) && Apx.IsZero(Pitch) && Apx.IsZero(Roll); }
    }


    public YawPitchRollRotation3D(): this(0.0, 0.0, 0.0) { }

    public YawPitchRollRotation3D(double yaw, double pitch, double roll)
    {
      Yaw = yaw;
      Pitch = pitch;
      Roll = roll;
    }

    public override Matrix4x4 GetValue()
    {
      // The product order is Roll, Yaw, Pitch; rotations don't commute, so reordering the factors
      // changes the resulting rotation.
      return Matrix4x4.CreateRotationZ(Roll) * Matrix4x4.CreateRotationX(Yaw) * Matrix4x4.CreateRotationY(Pitch);
    }

    public override object Duplicate(DuplicationContext context)
    {
      return new YawPitchRollRotation3D { Yaw = Yaw, Pitch = Pitch, Roll = Roll };
    }

    #region Equality

    public bool Equals(YawPitchRollRotation3D other)
    {
      if(other == null)
        return false;
      if(ReferenceEquals(this, other))
        return true;
      // Uses double.Equals, so the angles must match exactly, and NaN counts as equal to NaN here.
      return Yaw.Equals(other.Yaw) && Pitch.Equals(other.Pitch) && Roll.Equals(other.Roll);
    }

    public override bool Equals(object obj)
    {
      if(obj == null)
        return false;
      if(ReferenceEquals(this, obj))
        return true;
      return obj.GetType() == GetType() && Equals((YawPitchRollRotation3D)obj);
    }

    public override int GetHashCode()
    {
      unchecked {
        // Combines the three hashes with the multiplier 397; unchecked lets the products wrap on
        // overflow.
        int hashCode = Yaw.GetHashCode();
        hashCode = (hashCode * 397) ^ Pitch.GetHashCode();
        hashCode = (hashCode * 397) ^ Roll.GetHashCode();
        return hashCode;
      }
    }

    #endregion
  }
}
