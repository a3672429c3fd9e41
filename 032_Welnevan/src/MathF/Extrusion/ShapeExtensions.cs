using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Extrusion
{
    public static class ShapeExtensions
    {
        /// <summary>
        /// The evaluated profile of the shape, made by its definition manager in the context.
        /// </summary>
        public static ProfileShape EvaluateProfile(this IProfileShape shape, IObjectContext context)
        {
            return (ProfileShape)shape.ProfileDefinition.CreateProductObject(null, shape, context as ICreationContext);
        }

        /// <summary>
        /// The shape moved by the planar transform.
        /// </summary>
        public static IProfileShape Transform(this IProfileShape shape, Transform2D transform)
        {
            return new TransformedShape(shape, transform);
        }

        /// <summary>
        /// The evaluated path, made by the path's definition manager in the context.
        /// </summary>
        public static IEvaluatedPath EvaluatePath(this IPath path, IObjectContext context)
        {
            return (IEvaluatedPath)path.PathDefinition.CreateProductObject(null, path, context as ICreationContext);
        }
    }
}
