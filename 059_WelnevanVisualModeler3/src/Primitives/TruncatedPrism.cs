using Welnevan.MathF.Extrusion;
using Welnevan.Math.Geometry;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Primitives {

    /// <summary>
    /// Generic truncated prism node; TTransform chooses how the node is placed.
    /// </summary>
    public class TruncatedPrism<TTransform> : ParametricPrimitive<TruncatedPrismParameters, TTransform>
        where TTransform : Transform3D, new() {

        public TruncatedPrism(IProfileShape shape, Plane3 topPlane, params IVisualMaterial[] materialParameters) : 
            this(new TruncatedPrismParameters(shape, topPlane), materialParameters) { }

        public TruncatedPrism(IProfileShape shape, Plane3 topPlane, Plane3 bottomPlane, params IVisualMaterial[] materialParameters) :
            this(new TruncatedPrismParameters(shape, topPlane, bottomPlane), materialParameters) { }

        public TruncatedPrism(TruncatedPrismParameters parameters, params IVisualMaterial[] materialParameters) : 
            base(parameters, materialParameters) { }

        public TruncatedPrism(TruncatedPrismParameters parameters, TTransform transform, params IVisualMaterial[] materialParameters) : 
            base(parameters, transform, materialParameters) { }

        #region Cloning

        /// <summary>
        /// Clone-only constructor; the flag is ignored and the state is copied by the clone
        /// machinery.
        /// </summary>
        protected TruncatedPrism(bool areYouSureThatYouAreCloning) : 
            base(true) { }

        protected override VisualNode CreateClone() 
            => new TruncatedPrism<TTransform>(true);

        #endregion
    }

    /// <summary>
    /// Truncated prism placed by a composite transform; it overrides Accept so visitors dispatch to
    /// VisitTruncatedPrism.
    /// </summary>
    public class TruncatedPrism : TruncatedPrism<CompositeTransform3D> {

        public TruncatedPrism(IProfileShape shape, Plane3 topPlane, params IVisualMaterial[] materialParameters) : 
            base(new TruncatedPrismParameters(shape, topPlane), materialParameters) { }

        public TruncatedPrism(IProfileShape shape, Plane3 topPlane, Plane3 bottomPlane, params IVisualMaterial[] materialParameters) :
            base(new TruncatedPrismParameters(shape, topPlane, bottomPlane), materialParameters) { }

        public TruncatedPrism(TruncatedPrismParameters parameters, params IVisualMaterial[] materialParameters) :
            base(parameters, materialParameters) { }

        public TruncatedPrism(TruncatedPrismParameters parameters, CompositeTransform3D transform, params IVisualMaterial[] materialParameters) :
            base(parameters, transform, materialParameters) { }

        public override void Accept(SceneVisitor visitor) { visitor.VisitTruncatedPrism(this); }

        #region Cloning

        /// <summary>
        /// Clone-only constructor; CreateClone needs it so a clone keeps the non-generic type.
        /// </summary>
        protected TruncatedPrism(bool areYouSureThatYouAreCloning) :
            base(true) { }

        protected override VisualNode CreateClone()
            => new TruncatedPrism(true);

        #endregion
    }

    /// <summary>
    /// Truncated prism placed by a matrix transform; it has its own clone so its type survives
    /// cloning.
    /// </summary>
    public class MTruncatedPrism : TruncatedPrism<MatrixTransform3D> {
        public MTruncatedPrism(IProfileShape shape, Plane3 topPlane, params IVisualMaterial[] materialParameters) :
            base(new TruncatedPrismParameters(shape, topPlane), materialParameters) {
        }

        public MTruncatedPrism(IProfileShape shape, Plane3 topPlane, Plane3 bottomPlane, params IVisualMaterial[] materialParameters) :
            base(new TruncatedPrismParameters(shape, topPlane, bottomPlane), materialParameters) {
        }

        public MTruncatedPrism(TruncatedPrismParameters parameters, params IVisualMaterial[] materialParameters) :
            base(parameters, materialParameters) {
        }

        public MTruncatedPrism(TruncatedPrismParameters parameters, MatrixTransform3D transform, params IVisualMaterial[] materialParameters) :
            base(parameters, transform, materialParameters) {
        }

        public override void Accept(SceneVisitor visitor) { visitor.VisitTruncatedPrism(this); }

        #region Cloning

        protected MTruncatedPrism(bool areYouSureThatYouAreCloning) :
            base(true) {
        }

        protected override VisualNode CreateClone()
            => new MTruncatedPrism(true);

        #endregion
    }
}
