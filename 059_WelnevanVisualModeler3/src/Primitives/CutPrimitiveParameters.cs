using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.Primitives {

    /// <summary>
    /// Applies a set of cut planes to the mesh of another primitive.
    /// </summary>
    internal class CutPrimitiveParameters : PrimitiveParameters {

        public PrimitiveParameters BaseParameters { get; }
        public CutplaneCollection Cutplanes { get; }

        public CutPrimitiveParameters(PrimitiveParameters baseParameters, CutplaneCollection cutplanes) {
            BaseParameters = baseParameters;
            Cutplanes = cutplanes;
        }

        protected internal override PrimitiveParameters DuplicateCore() {
            // The base parameters and cut planes are shared with the copy, not duplicated.
            return new CutPrimitiveParameters(BaseParameters, Cutplanes);
        }

        public override IObjectManager Manager { get { return CutPrimitiveManager.Instance; } }

        public override bool Equals(object obj) {
            CutPrimitiveParameters parameters = obj as CutPrimitiveParameters;
            if (parameters == null)
                return false;
            return Cutplanes.Equals(parameters.Cutplanes) && BaseParameters.Equals(parameters.BaseParameters);
        }

        public override int GetHashCode() {
            // Only the base parameters are hashed; objects that are equal also have equal base
            // parameters, so equal hashes still hold.
            return HashCodeUtil.Hash(BaseParameters);
        }

        protected internal override object CreateExtendedParameters(PrimitiveEvaluationContext ctx) {
            return new _ExtendedPrimitiveParameters<CutPrimitiveParameters>(this, ctx);
        }
    }
}
