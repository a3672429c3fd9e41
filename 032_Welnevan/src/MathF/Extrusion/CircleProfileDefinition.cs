/*
 * Builds the evaluated profile of a CircleShape by reusing the ellipse outline with both semi-axes
 * set to the radius. The resulting points are wrapped in a single Loop that carries the shape's
 * smoothing.
 */
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.Extrusion
{
    public class CircleProfileDefinition : ProfileDefinition<CircleShape>
    {
        public static readonly CircleProfileDefinition Instance = new CircleProfileDefinition();

        protected override ProfileShape CreateProductObject(CircleShape parameters)
        {
            return new ProfileShape(new Loop(EllipseProfileDefinition.Outline(parameters.Center, parameters.Radius, parameters.Radius,
                parameters.Resolution), parameters.Smoothing));
        }
    }
}
