/*
 * A flat scene-graph shape whose ShapeGeometry comes from an object context, keyed by its
 * parameters. Geometry stays unset until EvaluateGeometry runs, which also signals a geometry
 * update. Transform is exposed as the generic transform type. Cloning duplicates the parameters
 * through the duplication context.
 */
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// Flat shape whose geometry the library evaluates from its parameters.
    /// </summary>
    public abstract class ParametricShape<TGeometryParameters, TTransform> : VisualShape
        where TGeometryParameters : SceneObjectParameters
        where TTransform : Transform2D, new()
    {
        public TGeometryParameters GeometryParameters { get; private set; }

        public new TTransform Transform
        {
            // The constructors pass a TTransform to the base, so the cast holds for the transform
            // they set.
            get { return (TTransform) base.Transform; }
        }

        protected ParametricShape(TGeometryParameters geometryParameters, IVisualMaterial material)
            : this(geometryParameters, new TTransform(), material)
        {
        }

        /// <summary>
        /// Without a material the shape gets the default one.
        /// </summary>
        protected ParametricShape(TGeometryParameters geometryParameters, TTransform transform, IVisualMaterial material)
            : base(transform, null)
        {
            GeometryParameters = geometryParameters;
            Material = material ?? Materials.Default;
        }

        protected ParametricShape(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning)
        {
        }

        public void EvaluateGeometry(IObjectContext provider)
        {
            Geometry = provider.GetObject<ShapeGeometry>(GeometryParameters);
            // The update is raised after the assignment, so anything notified sees the new
            // geometry.
            NotifyUpdated(SceneFlags.Geometry);
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitParametericShape(this);
        }

        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            ((ParametricShape<TGeometryParameters, TTransform>) clone).GeometryParameters = context.Duplicate(GeometryParameters);
        }
    }
}
