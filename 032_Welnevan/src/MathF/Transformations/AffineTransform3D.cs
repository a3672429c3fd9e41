/*
 * Combines a per-axis scale, the axis-angle rotation inherited from Rotation3D and a translation
 * into one 3D affine transform. The Create overloads all end in Create(scale, ref translation, ref
 * orientation), which turns a quaternion into a normalized axis and an angle. The matrix overload
 * first decomposes a 4x4 matrix within a tolerance. GetValue builds the 4x4 matrix that Apply and
 * Inverse3D use, and the CreateModified methods return new instances rather than changing this
 * one.
 */
using Welnevan.H3D;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Transformations
{
  public sealed class AffineTransform3D: Rotation3D
  {
    private Vect3 _translation;
    private Vect3 _scale;

    public Vect3 Translation
    {
      get {
        return _translation;
      }
      set {
        _translation = value;
        NotifyChanged();
      }
    }

    public Vect3 Scale
    {
      get {
        return _scale;
      }
      set {
        _scale = value;
        NotifyChanged();
      }
    }

    public override Transform3D Inverse3D
    {
      get {
        return new MatrixTransform3D(GetValue().Inverse);
      }
    }

    public override bool IsIdentity
    {
      get { return base.IsIdentity && ApproximateComparer.Default.Equals(_scale, Vect3.One) && ApproximateComparer.Default.Equals(_translation, Vect3.Zero); }
    }

    /// <summary>
    /// Defaults to the identity: unit scale, zero translation and a zero-angle rotation about Z.
    /// </summary>
    public AffineTransform3D(): base(Vect3.UnitZ, 0.0)
    {
      _scale = Vect3.One;
      _translation = Vect3.Zero;
    }

    public AffineTransform3D(Vect3 scale, Vect3 translation, Vect3 axis, double angle): base(ref axis, angle)
    {
      _scale = scale;
      _translation = translation;
    }

    public AffineTransform3D(Vect3 scale, ref Vect3 translation, ref Vect3 axis, double angle): base(ref axis, angle)
    {
      _scale = scale;
      _translation = translation;
    }

    public static AffineTransform3D Create(Vect3 position, Vect3 upDir)
    {
      return Create(ref position, ref upDir);
    }

    public static AffineTransform3D Create(ref Vect3 position, ref Vect3 upDir)
    {
      // The orientation is the quaternion built from Vect3.UnitZ and upDir; the scale is left at
      // one.
      var orientation = new Quat(Vect3.UnitZ, upDir);
      return Create(Vect3.One, ref position, ref orientation);
    }

    public static AffineTransform3D Create(Vect3 translation, Quat orientation)
    {
      return Create(Vect3.One, ref translation, ref orientation);
    }

    public static AffineTransform3D Create(ref Vect3 translation, ref Quat orientation)
    {
      return Create(Vect3.One, ref translation, ref orientation);
    }

    public static AffineTransform3D Create(Vect3 scale, Vect3 translation, Quat orientation)
    {
      return Create(scale, ref translation, ref orientation);
    }

    public static AffineTransform3D Create(Vect3 scale, ref Vect3 translation, ref Quat orientation)
    {
      // Only the normalized axis and the angle of the quaternion are kept.
      return new AffineTransform3D(scale, translation, orientation.Axis.Normalized, orientation.Angle);
    }

    public static AffineTransform3D Create(ref Matrix4x4 affineMatrix, ref ApproximateComparer apx)
    {
      Vect3 scale;
      Quat q;
      Vect3 transl;
      // Splits the matrix into scale, rotation and translation, judged with the given tolerance.
      affineMatrix.Decompose(out scale, out q, out transl, ref apx);
      return Create(scale, ref transl, ref q);
    }

    public AffineTransform3D CreateModifiedRotation(Vect3 rotAxis, double rotAngle)
    {
      // The new axis is normalized here, while CreateModifiedScale and CreateModifiedTranslation
      // reuse the stored axis as it is.
      return new AffineTransform3D(Scale, Translation, rotAxis.Normalized, rotAngle);
    }

    public AffineTransform3D CreateModifiedScale(Vect3 scale)
    {
      return new AffineTransform3D(scale, Translation, RotationAxis, RotationAngle);
    }

    public AffineTransform3D CreateModifiedTranslation(Vect3 translation)
    {
      return new AffineTransform3D(Scale, translation, RotationAxis, RotationAngle);
    }

    public override Matrix4x4 GetValue()
    {
      Matrix4x4 m = Matrix4x4.CreateRotation(_axis, _angle);
      // Scaling each row of the rotation matches a separate scale step applied before the
      // rotation.
      m.m11 *= _scale.x;
      m.m12 *= _scale.x;
      m.m13 *= _scale.x;
      m.m21 *= _scale.y;
      m.m22 *= _scale.y;
      m.m23 *= _scale.y;
      m.m31 *= _scale.z;
      m.m32 *= _scale.z;
      m.m33 *= _scale.z;
      // Row 4 carries the translation, so a row vector (x, y, z, 1) times this matrix is scaled,
      // rotated and then moved.
      m.m41 = _translation.x;
      m.m42 = _translation.y;
      m.m43 = _translation.z;
      return m;
    }

    protected override CompositeTransform3D TryConvertToCompositeTransformImpl(ref ApproximateComparer apx, out string errorMsg)
    {
      errorMsg = null;
      // Only a uniform scale, within the comparer's tolerance, fits CompositeTransform3D. For
      // example, (2, 2, 2) converts with factor 2, while (2, 2, 3) returns null and an error
      // message.
      if(!apx.Equals(_scale.x, _scale.y) || !apx.Equals(_scale.y, _scale.z)) {
        errorMsg = "Affine transformation contains non-uniform scale. Cannot convert it to CompositeTransform3D!";
        return null;
      }
      // The x component stands for the uniform factor.
      return new CompositeTransform3D(_scale.x, ref _translation, ref _axis, _angle);
    }

    public override object Duplicate(DuplicationContext context)
    {
      return new AffineTransform3D(_scale, ref _translation, ref _axis, _angle);
    }

    public override string ToString()
    {
      return string.Format("Axis: {0} Angle: {1} Scale: {2} Translation: {3}", RotationAxis, BaseMath.Rad2DegString(RotationAngle), Scale, Translation);
    }

    protected override Transform3DProxy ToProxy(H3DSerializationContextBase context)
    {
      // Serialization keeps the four values that define the transform, not the matrix.
      return new AffineTransform3DProxy { RotationAngle = RotationAngle, RotationAxis = RotationAxis, Scale = Scale, Translation = Translation };
    }

    public override Vect3 Apply(Vect3 point)
    {
      // Goes through the full matrix, so the result always agrees with GetValue.
      return GetValue().HomogeneTransform(point);
    }
  }
}
