using System;
using System.Linq;

using Welnevan.MathF.Transformations;
using Welnevan.NativeUtils;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// A modified shape is based on another shape and modifies it, but the current shape
    /// cannot be continuously manipulated.
    /// </summary>
    public sealed class ModifiedShape : ProfileShapeBase
    {

        /// <summary>
        /// The base profile.
        /// </summary>
        public IProfileShape BaseProfile { get; }

        /// <summary>
        /// All modifiers applied to the base shape.
        /// </summary>
        public ShapeModifiers Modifiers { get; }

        /// <summary>
        /// Don't use! This is only for the parser.
        /// </summary>
        private ModifiedShape() { }

        /// <summary>
        /// Create a modified shape without modifiers.
        /// </summary>
        /// <param name="baseProfile"></param>
        public ModifiedShape(IProfileShape baseProfile)
            : this(baseProfile, new ShapeModifiers())
        { }

        /// <summary>
        /// Create a modified shape.
        /// </summary>
        /// <param name="baseProfile"></param>
        /// <param name="modifiers"></param>
        public ModifiedShape(IProfileShape baseProfile, ShapeModifiers modifiers)
        {
            // Rejected early because equality, hashing, ToString and smoothing all dereference the
            // base profile.
            if (baseProfile == null) throw new ArgumentNullException("baseProfile");
            BaseProfile = baseProfile;
            Modifiers = modifiers;
        }

        /// <summary>
        /// Passes the smoothing change on to the base profile.
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="smoothingTechnique"></param>
        public override void ChangeSmoothing(int idx, SmoothingTechnique smoothingTechnique)
        {
            // The shape holds no smoothing of its own, so the change lands on the wrapped
            // instance. Any other holder of that same base profile object sees it too.
            BaseProfile.ChangeSmoothing(idx, smoothingTechnique);
        }

        /// <summary>
        /// Accept the visitor...
        /// </summary>
        /// <param name="visitor"></param>
        public override void Accept(IProfileShapeVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Access a definition manager for this kind of object.
        /// </summary>
        public override IDefinitionManager ProfileDefinition
        {
            get { return ModifiedProfileManager.Instance; }
        }

        /// <summary>
        /// Allow for a duplication component to create stand-alone deep copies, e.g., for instantiation.
        /// </summary>
        /// <param name="context">The command object used for duplicating</param>
        public override IProfileShape Duplicate(DuplicationContext context)
        {
            // Both parts go through the context, so the copy follows the deep-copy contract for
            // the base and the modifiers alike.
            return new ModifiedShape(context.Duplicate(BaseProfile), context.Duplicate(Modifiers));
        }

        /// <summary>
        /// Indicates whether the object equals another.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ModifiedShape;
            // Only another ModifiedShape can match. A bare profile is never equal to a wrapper
            // around it, even one with no modifiers.
            return other != null && BaseProfile.Equals(other.BaseProfile) && Modifiers.Equals(other.Modifiers);
        }

        /// <summary>
        /// Return a hash code for the object.
        /// </summary>
        public override int GetHashCode()
        {
            // Equal shapes get equal hashes as long as the base profile and the modifiers hash in
            // step with their own Equals.
            return BaseProfile.GetHashCode() ^ Modifiers.GetHashCode();
        }

        /// <summary>
        /// Return a string representation.
        /// </summary>
        public override string ToString()
        {
            // Shows only how many transformations there are, not their values.
            return string.Format("(ModifiedProfile, base:{0}, tranCnt:{1})", BaseProfile, Modifiers.PlanarTransformations.Count);
        }

        /// <summary>
        /// a functional way to create a transformed shape based on another one
        /// </summary>
        public static ModifiedShape CreateTransformed(IProfileShape baseProfile, params Transform2D[] transformations)
        {
            // Starts with empty modifiers and appends the transformations in argument order.
            // Passing none yields an unmodified wrapper.
            var shp = new ModifiedShape(baseProfile);
            foreach (var t in transformations) shp.Modifiers.PlanarTransformations.Append(t);
            return shp;
        }

    }
}
