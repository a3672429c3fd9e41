using System;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.Primitives {

    /// <summary>
    /// Prism profile extruded along Z and cut at both ends by non-vertical planes; both planes are
    /// stored normalized.
    /// </summary>
    public sealed class TruncatedPrismParameters : PrimitiveParameters {

        public static ApproximateComparer VerticalApx = ApproximateComparer.Default;

        public IProfileShape BaseShape { get; }
        public Plane3 TopPlane { get; }
        public Plane3 BottomPlane { get; }

        public TruncatedPrismParameters(IProfileShape baseShape, Plane3 topPlane) : 
            this(baseShape, topPlane, new Plane3(Vect3.UnitZ, 0.0)) { }

        public TruncatedPrismParameters(IProfileShape baseShape, Plane3 topPlane, Plane3 bottomPlane) {
            // A plane whose normal has no Z part runs parallel to the extrusion direction, so a
            // vertical line through a profile vertex never meets it.
            if (VerticalApx.IsZero(topPlane.Normal.z))
                throw new ArgumentOutOfRangeException("topPlane", "Cannot truncate a prism with a vertical plane.");
            if (VerticalApx.IsZero(bottomPlane.Normal.z))
                throw new ArgumentOutOfRangeException("bottomPlane", "Cannot truncate a prism with a vertical plane.");
            BaseShape = baseShape;
            TopPlane = topPlane;
            BottomPlane = bottomPlane;

            // Normalizing here lets Equals compare planes exactly, so two equal planes given at
            // different scales still match.
            TopPlane = TopPlane.Normalized;
            BottomPlane = BottomPlane.Normalized;
        }

        public override bool Equals(object obj) {
            TruncatedPrismParameters parameters = obj as TruncatedPrismParameters;
            if (parameters == null)
                return false;
            // Top and bottom may be given in either order and still compare equal, since the
            // manager swaps them when needed.
            return ((TopPlane.ExactEquals(parameters.TopPlane) && BottomPlane.ExactEquals(parameters.BottomPlane)) ||
                     (TopPlane.ExactEquals(parameters.BottomPlane) && BottomPlane.ExactEquals(parameters.TopPlane))) &&
                    (BaseShape.Equals(parameters.BaseShape));
        }

        public override int GetHashCode() {
            // XOR of the two plane hashes does not depend on their order, which keeps the hash
            // consistent with the swapped case in Equals.
            return HashCodeUtil.Hash(BaseShape.GetHashCode(), TopPlane.GetHashCode() ^ BottomPlane.GetHashCode());
        }

        protected internal override PrimitiveParameters DuplicateCore() {
            return new TruncatedPrismParameters(BaseShape, TopPlane, BottomPlane); 
        }

        public override IObjectManager Manager { get { return TruncatedPrismManager.Instance; } }

        protected internal override object CreateExtendedParameters(PrimitiveEvaluationContext ctx) {
            return new _ExtendedPrimitiveParameters<TruncatedPrismParameters>(this, ctx);
        } 

        public override string ToString() {
            return $"(Profile={BaseShape}, TopPlane={TopPlane}, BottomPlane={BottomPlane})";
        }
    }
}
