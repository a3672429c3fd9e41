/*
 * Adds an extension on ILibrary that calls Register once for each of eight profile and path types
 * from Welnevan.MathF.Extrusion, in the listed order. Registering a further type means adding
 * another Register line here.
 */
using Welnevan.MathF.Extrusion;

namespace Welnevan.ProductModeling.Extensions
{
    public static class MathFExtensions
    {
        public static void RegisterProfileAndPathManagers(this ILibrary library)
        {
            library.Register<CircleProfileDefinition>();
            library.Register<EllipseProfileDefinition>();
            library.Register<ModifiedProfileManager>();
            library.Register<TransformedProfileShapeManager>();
            library.Register<VeryConcreteProfileDefinition>();
            library.Register<RectProfileManager>();
            library.Register<PathManagerFromProfile>();
            library.Register<ConcretePathDefinition>();
        }
    }
}
