using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Extrusion
{
    public static class ShapeExtensions
    {
        /// <summary>
        /// The evaluated profile of the shape, made in the context by the definition manager that
        /// takes such shapes (RegisterProfileAndPathManagers registers them).
        /// </summary>
        public static ProfileShape EvaluateProfile(this IProfileShape shape, IObjectContext context)
        {
            return (ProfileShape)context.GetObject(typeof(ProfileShape), null, shape, context as ICreationContext);
        }

        /// <summary>
        /// The shape moved by the planar transform.
        /// </summary>
        public static IProfileShape Transform(this IProfileShape shape, Transform2D transform)
        {
            return new TransformedShape(shape, transform);
        }

        /// <summary>
        /// The evaluated path, made in the context by the definition manager that takes such
        /// paths.
        /// </summary>
        public static IEvaluatedPath EvaluatePath(this IPath path, IObjectContext context)
        {
            return (IEvaluatedPath)context.GetObject(typeof(IEvaluatedPath), null, path, context as ICreationContext);
        }
    }
}
