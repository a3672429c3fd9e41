using System;
using Welnevan.MathF.Extrusion;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Utils;
using Welnevan.MathF.Geometry;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.VisualModeler3.Primitives {

    /// <summary>
    /// Flat profile lying in the Z = 0 plane, visible from one side or from both.
    /// </summary>
    public class FaceParameters : PrimitiveParameters {

        public readonly IProfileShape Shape;
        public readonly bool DoubleSide;

        public FaceParameters(IProfileShape shape, bool doubleSide) {
            Shape = shape;
            DoubleSide = doubleSide;
        }

        protected internal override PrimitiveParameters DuplicateCore() {
            // The shape is deep-duplicated here, so the copy never shares the profile.
            return new FaceParameters((IProfileShape)Shape.Duplicate(new DuplicationContext()), DoubleSide);
        }

        protected internal override object CreateExtendedParameters(PrimitiveEvaluationContext ctx) {
            return new _ExtendedPrimitiveParameters<FaceParameters>(this, ctx);
        } 

        public override IObjectManager Manager { get { return FaceManager.Instance; } }

        public override bool Equals(object obj) {
            FaceParameters parameters = obj as FaceParameters;
            if (parameters == null)
                return false;
            return Shape.Equals(parameters.Shape) && DoubleSide == parameters.DoubleSide;
        }

        public override int GetHashCode() {
            return Shape.GetHashCode() ^ DoubleSide.GetHashCode();
        }

        public override string ToString() {
            return $"(ProfileParameters={Shape}, DoubleSide={DoubleSide})";
        }
    }
}
