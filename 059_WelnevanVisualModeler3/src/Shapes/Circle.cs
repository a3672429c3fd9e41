/*
 * Builds circles as polygon shapes. Each public constructor wraps radius and resolution in a
 * CircleShape profile and hands it, with the material, to Poly, which turns a profile into
 * geometry. The non-generic Circle fixes the transform type to CompositeTransform2D. Clones come
 * from CreateClone through the protected flag constructor, which only forwards to the base and
 * takes no radius.
 */
namespace Welnevan.VisualModeler3.Shapes {
    using Appearance;
    using GeometryModeling;
    using MathF.Extrusion;
    using MathF.Transformations;
    using Presentation;
    using ProductModeling;
    using ProductModeling.LegacyCMF;
    using SceneGraph;

    public class Circle<TTransform>
        : Poly<TTransform>
        where TTransform : Transform2D, new() {
        public Circle(
                double radius, int resolution = 32,
                IVisualMaterial materialParam = null)
            : base(new CircleShape(radius, resolution, true), materialParam) {
        }

        protected Circle(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning) {
            // don't add code here!
        }

        protected override VisualNode CreateClone() {
            return new Circle<TTransform>(areYouSureThatYouAreCloning: true);
        }
    }
    public class Circle
        : Circle<CompositeTransform2D> {
        public Circle(
                double radius, int resolution = 32,
                IVisualMaterial materialParam = null)
            : base(radius, resolution, materialParam) {
        }

        protected Circle(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning) {
            // don't add code here!
        }

        /// <summary>
        /// Overridden again so that cloning a Circle yields a Circle rather than a
        /// Circle&lt;CompositeTransform2D&gt;.
        /// </summary>
        protected override VisualNode CreateClone() {
            return new Circle(areYouSureThatYouAreCloning: true);
        }
    }
}
