/*
 * Leaf primitives whose geometry is computed from a parameter object rather than stored. Two
 * parameter references are kept: the caller's GeometryParameters and the effective parameters that
 * are actually evaluated. These start as the same object, and ApplyCutplanes swaps the effective
 * one for a cut wrapper. EvaluateGeometry turns the effective parameters into Geometry.
 * InitAppearanceOnNeed then sizes the appearance from that geometry's material slot count, so
 * geometry must be evaluated first. Only the two-argument generic subclass overrides CreateClone,
 * so that concrete type is the one that can be duplicated.
 */
using System;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.Utils;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.SceneGraph
{
    public abstract class ParametricPrimitive<TGeometryParameters> : VisualPrimitive, IParametricPrimitive
        where TGeometryParameters : PrimitiveParameters
    {
        public TGeometryParameters GeometryParameters { get; private set; }
        /// <summary>
        /// Outside callers reach the effective parameters only through the interface, so they see
        /// the cut wrapper once cutplanes are applied.
        /// </summary>
        PrimitiveParameters IParametricPrimitive.EffectiveParameters => _effectiveParameters;
        private PrimitiveParameters _effectiveParameters;

        protected ParametricPrimitive(TGeometryParameters geometryParameters, Transform3D transform, params IVisualMaterial[] materials)
            : base(transform, true, geometryParameters.GetPrimitiveDefinition())
        {
            this.GeometryParameters = geometryParameters;
            _effectiveParameters = geometryParameters;
            // Materials are bound only when the first entry is non-null. For example, (null, m2)
            // binds nothing.
            if (materials != null && materials.Length > 0 && materials[0] != null)
            {
                BindMaterialParameters(materials);
            }
        }

        protected ParametricPrimitive(TGeometryParameters geometryParameters, Transform3D transform, LeafNodeAppearance appearance)
            : base(null, transform, appearance)
        {
            this.GeometryParameters = geometryParameters;
            _effectiveParameters = geometryParameters;
        }

        public override string ToString()
        {
            return $"({GetType().Name} {nameof(GeometryParameters)}={GeometryParameters})";
        }


        public override bool IsParameteric
        {
            get { return true; }
        }

        protected override SceneFlags ModifiedFlagsOnConstruction
        {
            get
            {
                return SceneFlags.Geometry | SceneFlags.Appearance | SceneFlags.Transformations;
            }
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitParametericPrimitive(this);
        }

        public override void InitAppearanceOnNeed()
        {
            // Reads Geometry, so EvaluateGeometry must have run first or Geometry must be set some
            // other way.
            Appearance.Init(Geometry.MaterialParameterCount);
        }

        public void EvaluateGeometry(PrimitiveEvaluationContext context)
        {
            // Evaluates the effective parameters, not GeometryParameters, so any applied cutplanes
            // shape the result.
            Geometry = _effectiveParameters.Evaluate(context);
            NotifyUpdated(SceneFlags.Geometry);
        }

        public override void ApplyCutplanes(CutplaneCollection cutplanes, params IVisualMaterial[] cutplaneMaterials)
        {
            // The wrapper always wraps the original GeometryParameters, so a second call replaces
            // the earlier cut instead of cutting the already cut parameters.
            _effectiveParameters = new CutPrimitiveParameters(GeometryParameters, DuplicationContext.DuplicateSingle(cutplanes, null));
            Appearance.ExtendMaterials(cutplaneMaterials);
            // Only invalidates; the new cut geometry appears after the next evaluation.
            Invalidate(SceneFlags.Geometry);
        }

        protected ParametricPrimitive(bool areYouSureThatYouAreCloning)
            : base(areYouSureThatYouAreCloning)
        {
        }

        protected override VisualNode CreateClone()
        {
            throw new NotImplementedException("Duplicating was not yet implemented for this primitive!");
        }

        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            var duplicatedClone = (ParametricPrimitive<TGeometryParameters>) clone;
            // Both references are duplicated through the same context, so any sharing between them
            // is left to the context.
            duplicatedClone.GeometryParameters = context.Duplicate(GeometryParameters);
            duplicatedClone._effectiveParameters = context.Duplicate(_effectiveParameters);
        }
    }

    public class ParametricPrimitive<TGeometryParameters, TTransform> : ParametricPrimitive<TGeometryParameters>
        where TGeometryParameters : PrimitiveParameters
        where TTransform : Transform3D
    {
        /// <summary>
        /// Hides the base Transform with a typed view; the getter casts the stored transform to
        /// TTransform.
        /// </summary>
        public new TTransform Transform
        {
            get { return (TTransform) base.Transform; }
            set { base.Transform = value; }
        }

        public ParametricPrimitive(TGeometryParameters geometryParameters, TTransform transform, params IVisualMaterial[] materialParameters)
            : base(geometryParameters, transform, materialParameters)
        {
        }

        /// <summary>
        /// Creates a default TTransform through FastActivator when no transform is given.
        /// </summary>
        public ParametricPrimitive(TGeometryParameters geometryParameters, params IVisualMaterial[] materialParameters) :
            this(geometryParameters, FastActivator.CreateInstance<TTransform>(), materialParameters)
        {
        }

        public ParametricPrimitive(bool areYouSureThatYouAreCloning)
            : base(areYouSureThatYouAreCloning)
        {
        }

        protected override VisualNode CreateClone()
        {
            // Creates an empty instance through the cloning constructor; the base
            // CopyDataIntoClone then fills its fields.
            return new ParametricPrimitive<TGeometryParameters, TTransform>(true);
        }
    }
}
