/*
 * A leaf that draws a Geometry under a 3D transform with its own appearance. The public
 * constructor needs a ready geometry and fills in an identity transform and a fresh appearance
 * when none is given. The protected constructor leaves Geometry unset, for derived primitives that
 * evaluate it later. Every path binds the transform right after setting it. A clone is filled in
 * CopyDataIntoClone with duplicates of the geometry, appearance and transform.
 */
using Welnevan.H3D;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.GeometryModeling.CSG;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// Leaf holding a geometry with its transform and one material per surface group.
    /// </summary>
    public class VisualPrimitive : LeafNode, IHasAppearance, IHasTransform3D
    {
        private Transform3D _transform;

        public Geometry Geometry { get; protected set; }

        public LeafNodeAppearance Appearance { get; private set; }

        AppearanceBase IHasAppearance.Appearance
        {
            get { return Appearance; }
        }

        public Transform3D Transform
        {
            get { return _transform; }
            set
            {
                _transform = value;
                // Any new transform marks transformations as changed.
                Invalidate(SceneFlags.Transformations);
            }
        }

        public virtual bool IsParameteric
        {
            get { return false; }
        }

        protected override SceneFlags ModifiedFlagsOnConstruction
        {
            // A new primitive starts with appearance and transformations flagged as modified, so
            // both are processed the first time the primitive is seen.
            get { return SceneFlags.Appearance | SceneFlags.Transformations; }
        }

        /// <summary>
        /// For primitives whose geometry is evaluated later; the mapping fits the given materials to
        /// the geometry's material slots.
        /// </summary>
        protected VisualPrimitive(Transform3D transform, bool createAppearance, IMaterialMapping mapping)
        {
            Transform = transform ?? new IdentityTransform3D();
            NodeUtilsInternal.BindTransform(this);
            // Without createAppearance, Appearance stays null until a derived class sets it.
            if (createAppearance)
                Appearance = new LeafNodeAppearance(this, mapping);
        }

        public VisualPrimitive(Geometry geometry, Transform3D transform = null, LeafNodeAppearance appearance = null)
        {
            Geometry = geometry;
            Transform = transform ?? new IdentityTransform3D();
            NodeUtilsInternal.BindTransform(this);
            Appearance = appearance ?? new LeafNodeAppearance(this);
            // Setting the owner makes an appearance passed in from elsewhere refer to this
            // primitive.
            Appearance.Owner = this;
        }

        protected VisualPrimitive(bool areYouSureThatYouAreCloning)
        {
        }

        /// <summary>
        /// Evaluates the geometry of a parametric primitive; no other primitive can.
        /// </summary>
        public void EvaluateGeometry(PrimitiveEvaluationContext context)
        {
            ((IParametricPrimitive) this).EvaluateGeometry(context);
        }

        public void BindMaterialParameters(params IVisualMaterial[] materials)
        {
            // Needs Appearance to be set; on a primitive built without one, this call throws.
            Appearance.BindMaterials(materials);
        }

        public virtual void InitAppearanceOnNeed()
        {
            // Sizes the appearance by the geometry's material slot count, so Geometry must already
            // exist, for example after evaluation for a parametric primitive.
            Appearance.Init(Geometry.MaterialParameterCount);
        }

        /// <summary>
        /// Only parametric primitives can be cut, since the cut is evaluated from their parameters.
        /// </summary>
        public virtual void ApplyCutplanes(CutplaneCollection cutplanes, params IVisualMaterial[] cutplaneMaterials)
        {
            // The base class always throws; cut planes are applied only by overrides in parametric
            // primitives.
            throw new UnsupportedCSGCaseException("Only parametric primitives can be cut by cut planes!");
        }

        public override void Accept(SceneVisitor visitor)
        {
            // Plain primitives go to VisitPrimitive, which by default falls back to VisitLeaf.
            visitor.VisitPrimitive(this);
        }

        protected override VisualNode CreateClone()
        {
            return new VisualPrimitive(true);
        }

        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            var instance = (VisualPrimitive) clone;
            instance.Geometry = context.Duplicate(Geometry);
            instance.Appearance = context.Duplicate(Appearance);
            instance.Transform = context.Duplicate(Transform);
            // The duplicated transform is bound again, because the cloning constructor binds
            // nothing.
            NodeUtilsInternal.BindTransform(instance);
        }

        protected override VisualNodeProxy ToProxy(H3DSerializationContextBase context)
        {
            return new VisualPrimitiveProxy
            {
                Geometry = context.ToProxy<GeometryProxy>(Geometry),
                Transform = context.ToProxy<Transform3DProxy>(Transform),
                Appearance = context.ToProxy<LeafNodeAppearanceProxy>(Appearance)
            };
        }
    }

    public class VisualPrimitive<TTransform> : VisualPrimitive where TTransform : Transform3D, new()
    {
        /// <summary>
        /// Hides the base property with a typed view; the getter throws InvalidCastException if a
        /// transform of another type was set through the base property.
        /// </summary>
        public new TTransform Transform
        {
            get { return (TTransform) base.Transform; }
            set { base.Transform = value; }
        }

        /// <summary>
        /// Starts from a default TTransform, so the typed getter succeeds.
        /// </summary>
        public VisualPrimitive(Geometry geometry) : base(geometry, new TTransform())
        {
        }

        protected VisualPrimitive(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning)
        {
        }

        protected override VisualNode CreateClone()
        {
            return new VisualPrimitive<TTransform>(true);
        }
    }
}
