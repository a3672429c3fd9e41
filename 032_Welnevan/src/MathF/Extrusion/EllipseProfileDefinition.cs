/*
 * Evaluates an EllipseShape into a single smoothed Loop and supplies the shared Outline sampler
 * that circles also use. The outline is sampled at equal angular steps, not at equal arc length,
 * so on a flat ellipse the vertices bunch up near the ends of the minor axis.
 */
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.Extrusion
{
    public class EllipseProfileDefinition : ProfileDefinition<EllipseShape>
    {
        public static readonly EllipseProfileDefinition Instance = new EllipseProfileDefinition();

        protected override ProfileShape CreateProductObject(EllipseShape parameters)
        {
            return new ProfileShape(new Loop(Outline(parameters.Center, parameters.SemiAxisA, parameters.SemiAxisB, parameters.Resolution),
                parameters.Smoothing));
        }

        /// <summary>
        /// resolution points of the ellipse counterclockwise from angle 0.
        /// </summary>
        internal static Vect2[] Outline(Vect2 center, double a, double b, int resolution)
        {
            var points = new Vect2[resolution];
            for (int i = 0; i < resolution; i++)
            {
                // Works out the angle as i/resolution of a full turn. With resolution 4 the angles
                // are 0, π/2, π and 3π/2, giving center plus (a, 0), (0, b), (−a, 0) and (0, −b).
                // A resolution of 0 returns an empty array without dividing, and a negative one
                // makes the array allocation throw OverflowException.
                double angle = 2 * System.Math.PI * i / resolution;
                points[i] = center + new Vect2(a * System.Math.Cos(angle), b * System.Math.Sin(angle));
            }
            return points;
        }
    }
}
