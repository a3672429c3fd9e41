/*
 * Stands for the 3D transform that leaves every point unchanged. Having no state, it returns
 * itself as inverse and duplicate, and it serializes as an IdentityTransform3DProxy.
 */
using Welnevan.Math.LinearAlgebra;
using System;
using Welnevan.ProductModeling;
using Welnevan.H3D;

namespace Welnevan.MathF.Transformations
{
  public sealed class IdentityTransform3D: Transform3D
  {
    public override bool IsIdentity
    {
      get { return true; }
    }

    public override Transform3D Inverse3D
    {
      get { return this; }
    }

    public override Vect3 Apply(Vect3 point)
    {
      // Skips the matrix entirely, since the identity matrix would return the same point.
      return point;
    }

    public override Matrix4x4 GetValue()
    {
      return Matrix4x4.Identity;
    }

    public override object Duplicate(DuplicationContext context)
    {
      return this;
    }

    protected override Transform3DProxy ToProxy(H3DSerializationContextBase context)
    {
      return new IdentityTransform3DProxy();
    }

    public override string ToString()
    {
      return "IDENTITY 3D";
    }
  }
}
