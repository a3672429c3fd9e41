using Welnevan.ProductModeling;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// A profile shape used as a path runs along the contour of its evaluated profile.
    /// </summary>
    public class PathManagerFromProfile : StaticDefinitionManager<IProfileShape, IEvaluatedPath>
    {
        public static readonly PathManagerFromProfile Instance = new PathManagerFromProfile();

        protected override IEvaluatedPath CreateProductObject(IProfileShape parameters, ICreationContext creationContext)
        {
            return parameters.EvaluateProfile(creationContext as IObjectContext ?? Library).Contour;
        }
    }
}
