/*
 * Evaluates a ModifiedShape by first evaluating its base profile and then passing that profile
 * through the shape's Modifiers. Apply's result is returned directly.
 */
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Extrusion
{
    public class ModifiedProfileManager : ProfileDefinition<ModifiedShape>
    {
        public static readonly ModifiedProfileManager Instance = new ModifiedProfileManager();

        protected override ProfileShape CreateProductObject(ModifiedShape parameters, ICreationContext creationContext)
        {
            // The creation context is used for evaluating the base only when it is an
            // IObjectContext, otherwise Library is used.
            return parameters.Modifiers.Apply(parameters.BaseProfile.EvaluateProfile(creationContext as IObjectContext ?? Library));
        }
    }
}
