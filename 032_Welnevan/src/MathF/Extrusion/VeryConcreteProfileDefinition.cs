using Welnevan.ProductModeling;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// A ProfileShape evaluates to a copy of itself, so that callers may turn the result.
    /// </summary>
    public class VeryConcreteProfileDefinition : ProfileDefinition<ProfileShape>
    {
        public static readonly VeryConcreteProfileDefinition Instance = new VeryConcreteProfileDefinition();

        protected override ProfileShape CreateProductObject(ProfileShape parameters)
        {
            return (ProfileShape)parameters.Duplicate(null);
        }
    }
}
