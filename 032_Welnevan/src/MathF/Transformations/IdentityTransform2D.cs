/*
 * Stands for the 2D transform that leaves every point unchanged. Having no state, it returns
 * itself as its own inverse and duplicate, and both its 3x3 and 4x4 matrices are the identity.
 */
using Welnevan.Math.LinearAlgebra;
using System;
using Welnevan.ProductModeling;
using Welnevan.NativeUtils;

namespace Welnevan.MathF.Transformations
{
  public sealed class IdentityTransform2D: Transform2D
  {
    public override bool IsIdentity
    {
      get { return true; }
    }

    public override Transform2D Inverse2D
    {
      get { return this; }
    }

    public override Vect2 Apply(Vect2 point)
    {
      return point;
    }

    public override Matrix3x3 Get2DValue()
    {
      return Matrix3x3.Identity;
    }

    public override Matrix4x4 Get3DValue()
    {
      return Matrix4x4.Identity;
    }

    public override object Duplicate(DuplicationContext context = null)
    {
      return this;
    }

    public override string ToString()
    {
      return "IDENTITY 2D";
    }
  }
}
