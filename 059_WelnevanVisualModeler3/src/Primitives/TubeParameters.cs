using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.MathF.Extrusion;

namespace Welnevan.VisualModeler3.Primitives
{
   /// <summary>
   /// Saves several parameters defining a tube depending on a profile shape and a path definition with further information.
   /// </summary>
   public sealed class TubeParameters : PrimitiveParameters
   {

      /// <summary>
      /// Holds the default resolution value for such an object.
      /// </summary>
      public static readonly int DefaultResolution = 36;

      /// <summary>
      /// Returns the profile used by this parameter object.
      /// </summary>
      public readonly IProfileShape BaseShape;

      /// <summary>
      /// Returns the path used by this parameter object.
      /// </summary>
      public readonly IPath Path;

      /// <summary>
      /// Returns the used angle technique.
      /// </summary>
      public AngleTechnique AngleTechnique { get; }

      /// <summary>
      /// Determines if the mesh data should be evaluated by using the more complex definition, by allowing pinch offs at the middle.
      /// </summary>
      public bool ComplexDefinition { get; }

      /// <summary>
      /// Deternmines if the profile should be mirrored, which is useful because the viewer is only capable of showing visible sites.
      /// </summary>
      public bool MirrorProfile { get; }

      /// <summary>
      /// Determines if this tube is marked as an arc or not.
      /// </summary>
      public bool IsArc { get; }

      /// <summary>
      /// Creates a new instance of <see cref="TubeParameters"/> with given base shape and path, also optional angle definition, switch to determine if the definition
      /// and mirroring should be used.
      /// </summary>
      public TubeParameters(IProfileShape baseShape, IPath path, double angle = 0, bool complexDef = false, bool mirrorProfile = false, bool isArc = false)
      {
         BaseShape = baseShape;
         Path = path;
         // Both constructors set every field, and the class is sealed, so the fields can be read
         // right after construction without null checks for the flags.
         AngleTechnique = new AngleTechnique(angle);
         ComplexDefinition = complexDef;
         MirrorProfile = mirrorProfile;
         IsArc = isArc;
      }
      /// <summary>
      /// Creates a new instance of <see cref="TubeParameters"/> with given base shape and path, also optional angle definition, switch to determine if the definition
      /// and mirroring should be used.
      /// </summary>
      public TubeParameters(IProfileShape baseShape, IPath path, double[] angles, bool complexDef = false, 
         bool mirrorProfile=false, bool isArc = false)
      {
         BaseShape = baseShape;
         Path = path;
         AngleTechnique = new AngleTechnique(angles);
         ComplexDefinition = complexDef;
         MirrorProfile = mirrorProfile;
         IsArc = isArc;
      }

      /// <summary>
      /// Mixes the details of <see cref="PrimitiveParameters.ToString()"/> with the fields of this class
      /// resulting in a list of all important parameters prefixed with the type name.
      /// </summary>
      public override string ToString()
      {
         return $"(ProfileParameters={BaseShape}, PathParameters={Path}, AngleTechnique={AngleTechnique}, ComplexDefinition={ComplexDefinition}, MirrorProfile={MirrorProfile})";
      }


      /// <summary>
      /// Returns the hashcode fed by profile shape and angle technique hash codes.
      /// </summary>
      public override int GetHashCode()
      {
         // The hash uses only fields that Equals also compares, so equal parameters always hash
         // equally. Parameters that differ only in path or flags share a hash code.
         return BaseShape.GetHashCode() ^ AngleTechnique.GetHashCode();
      }

      /// <summary>Determines if the objects are equal by assembling the complete property properties.</summary>
      public override bool Equals(object obj)
      {
         if (!(obj is TubeParameters tp))
            return false;
         // Equals calls BaseShape.Equals and Path.Equals directly, so both must be non-null on the
         // instance it is called on.
         return BaseShape.Equals(tp.BaseShape) && Path.Equals(tp.Path) && AngleTechnique.Equals(tp.AngleTechnique) &&
                ComplexDefinition.Equals(tp.ComplexDefinition) && MirrorProfile.Equals(tp.MirrorProfile) &&
                IsArc.Equals(tp.IsArc);
      }

      /// <summary>
      /// The manager is <see cref="TubeManager"/>.
      /// </summary>
      public override IObjectManager Manager => TubeManager.Instance;
      /// <summary>
      /// Creates a wrapping instance of the type <see cref="PrimitiveEvaluationContext"/> thus this object becomes complete evaluable.
      /// </summary>
      protected internal override object CreateExtendedParameters(PrimitiveEvaluationContext ctx)
      {
         // This wraps these parameters together with the evaluation context, so evaluation sees
         // both.
         return new _ExtendedPrimitiveParameters<TubeParameters>(this, ctx);
      }

      /// <summary>
      /// Creates an immutable exactly equal copy of this instance.
      /// </summary>
      protected internal override PrimitiveParameters DuplicateCore()
      {
         // This picks the constructor matching the stored angle form. A single angle stays single,
         // and an angle array is passed on as the array. That way the copy compares equal to this
         // instance.
         return AngleTechnique.IsSingle ? new TubeParameters(BaseShape, Path, AngleTechnique.Angle, ComplexDefinition, MirrorProfile, IsArc) :
            new TubeParameters(BaseShape, Path, AngleTechnique.Angles, ComplexDefinition, MirrorProfile, IsArc);
      }
   }
}
