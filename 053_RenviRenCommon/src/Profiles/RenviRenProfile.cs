/*
 * Pairs a profile shape with a name, placement and material id taken from a Ruby script
 * definition, and produces transformed copies of the shape. FromScriptProfile is the public way to
 * build one, and Duplicate copies it with the shape duplicated through the context. GetProfile
 * works from the transformation passed in, not from the stored Translation, Rotation and Mirror
 * values.
 */
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductConfigurator.CommonTypes;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Typing;

namespace RenviRen.Common.Profiles
{
    public class RenviRenProfile : IDuplicatable
    {
        public string ProfileName { get; private set; }
        public Vect2F Translation { get; private set; }
        public float Rotation { get; private set; }
        public bool Mirror { get; private set; }
        public string MaterialId { get; private set; }

        private IProfileShape _profile;
        public IProfileShape Profile { get { return _profile; } }

        /// <summary>
        /// The shape is wrapped rather than changed, so _profile stays untouched. Steps are
        /// appended as mirror X, mirror Y, rotation, translation; reordering them changes the
        /// result because these transforms do not commute.
        /// </summary>
        public ModifiedShape GetProfile(IProfileTransformation transformation)
        {
            var modifiedShape = new ModifiedShape(_profile);

            if (transformation.MirrorX)
            {
                // Scaling by (-1, 1) negates x; for example, (2, 3) becomes (-2, 3).
                modifiedShape.Modifiers.PlanarTransformations.AppendScale(new Vect2F(-1f, 1f));
            }

            if(transformation.MirrorY)
            {
                modifiedShape.Modifiers.PlanarTransformations.AppendScale(new Vect2F(1f, -1f));
            }

            // Near-zero angles and offsets add no step, so an identity transformation yields just
            // the wrapped shape.
            if (!ApproximateComparer.Default.IsZero(transformation.RotationAngle))
            {
                modifiedShape.Modifiers.PlanarTransformations.AppendRotation(transformation.RotationAngle);
            }

            if (!ApproximateComparer.Default.IsZero(transformation.Translation))
            {
                modifiedShape.Modifiers.PlanarTransformations.AppendTranslation(transformation.Translation);
            }

            return modifiedShape;

        }

        private RenviRenProfile(IProfileShape profile, string profileName, Vect2F translation, float rotation, bool mirror, string materialId)
        {
            _profile = profile;
            ProfileName = profileName;
            Translation = translation;
            Rotation = rotation;
            Mirror = mirror;
            MaterialId = materialId;
        }

        /// <summary>
        /// profileDef is read by position: 0 is the name, 1 and 2 are translation x and y, 3 is the
        /// rotation, 4 is the mirror flag and 5 is the material id. A name or material that does
        /// not convert to a string becomes null.
        /// </summary>
        public static RenviRenProfile FromScriptProfile(ScriptProfile profile, IronRuby.Builtins.RubyArray profileDef, ScriptInterpreter interpreter)
        {
            var profileShape = (IProfileShape)ProfileType.Instance.ConvertToFrameworkObject(profile, interpreter);
            var profileName = TextType.Instance.ConvertToFrameworkObject(profileDef[0], interpreter) as string;
            var translation = new Vect2F(NumericType.ToSingle(profileDef[1]), NumericType.ToSingle(profileDef[2]));
            var rotation = NumericType.ToSingle(profileDef[3]);
            var mirror = BooleanType.ToBoolean(profileDef[4]);
            var materialId = TextType.Instance.ConvertToFrameworkObject(profileDef[5], interpreter) as string;
            return new RenviRenProfile(profileShape, profileName, translation, rotation, mirror, materialId);
        }

        public object Duplicate(DuplicationContext ctx)
        {
            // Only the shape goes through ctx.Duplicate; the rest are strings or value types
            // passed as they are.
            return new RenviRenProfile(ctx.Duplicate(Profile), ProfileName, Translation, Rotation, Mirror, MaterialId);
        }
    }
}
