/*
 * Evaluates a TransformedShape by first evaluating its base profile, then rebuilding the contour
 * and every hole with each vertex mapped through the shape's Transform2D. The vertex order and the
 * per-vertex smoothing are carried over unchanged.
 */
using System.Linq;
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Extrusion
{
    public class TransformedProfileShapeManager : ProfileDefinition<TransformedShape>
    {
        public static readonly TransformedProfileShapeManager Instance = new TransformedProfileShapeManager();

        protected override ProfileShape CreateProductObject(TransformedShape parameters, ICreationContext creationContext)
        {
            ProfileShape profile = parameters.BaseProfile.EvaluateProfile(creationContext as IObjectContext ?? Library);
            var transform = parameters.Transform;
            return new ProfileShape(Transform(profile.Contour, transform), profile.Holes.Select(h => Transform(h, transform)));
        }

        private static Loop Transform(Loop loop, Transformations.Transform2D transform)
        {
            // Copies the loop's SmoothMask into a SmoothByMask, so vertex i keeps its smoothing
            // flag after the transform. Vertices are mapped eagerly into a new array.
            return new Loop(loop.Vertices.Select(transform.Apply).ToArray(), new SmoothByMask(loop.SmoothMask));
        }
    }
}
