/*
 * Turns the geometry that a parametric visual object already made for one of its elements into a
 * primitive. The parameters carry the owning object's parameters, the element id and that
 * geometry. The manager singleton's CreateGeometry copies the geometry's mesh, polyhedron, edge
 * data and faces into its output refs. ParametricObjectElement builds these parameters in its
 * constructors, so callers only pass the geometry, transform, owner, id and materials or
 * appearance.
 */
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Primitives
{
    /// <summary>
    /// Parameters of one element of a parametric visual object: the object's parameters, the
    /// element's id within it and the geometry the object made for it.
    /// </summary>
    public class ParametricObjectElementParameters : PrimitiveParameters
    {
        public SceneObjectParameters ObjectParameters { get; }
        public object ElementId { get; }
        public Geometry Geometry { get; }

        public ParametricObjectElementParameters(SceneObjectParameters objectParameters, object elementId, Geometry geometry)
        {
            ObjectParameters = objectParameters;
            ElementId = elementId;
            Geometry = geometry;
        }

        public override IObjectManager Manager
        {
            get { return ParametricObjectElementManager.Instance; }
        }

        protected internal override PrimitiveParameters DuplicateCore()
        {
            // The duplicate reuses the same object parameters, id and geometry references.
            return new ParametricObjectElementParameters(ObjectParameters, ElementId, Geometry);
        }

        protected internal override object CreateExtendedParameters(PrimitiveEvaluationContext context)
        {
            return new _ExtendedPrimitiveParameters<ParametricObjectElementParameters>(this, context);
        }

        public override bool Equals(object obj)
        {
            var other = obj as ParametricObjectElementParameters;
            // Geometry is left out of Equals and GetHashCode, so two parameter sets for the same
            // object and element count as equal even when their geometry differs.
            return other != null && Equals(ObjectParameters, other.ObjectParameters) && Equals(ElementId, other.ElementId);
        }

        public override int GetHashCode()
        {
            return HashCodeUtil.Hash(ObjectParameters, ElementId);
        }
    }

    /// <summary>
    /// Hands on the geometry that the parametric object made for the element.
    /// </summary>
    internal class ParametricObjectElementManager : PrimitiveManager<ParametricObjectElementParameters>
    {
        public static readonly ParametricObjectElementManager Instance = new ParametricObjectElementManager();

        /// <summary>
        /// Adapts a plain face array to IFaceGroupDefinition and returns the same array on every
        /// call.
        /// </summary>
        private class Faces : IFaceGroupDefinition
        {
            private readonly PolygonalFace[] _faces;

            public Faces(PolygonalFace[] faces)
            {
                _faces = faces;
            }

            public PolygonalFace[] GetAllFaces()
            {
                return _faces;
            }
        }

        protected override void CreateGeometry(ParametricObjectElementParameters parameters, PrimitiveEvaluationContext context,
            ref Polyhedron polyhedron, ref Mesh mesh, ref EdgeData edgeData, ref IFaceGroupDefinition faceDefinition)
        {
            var geometry = parameters.Geometry;
            // The geometry parts are handed on as they are, not rebuilt.
            mesh = geometry.Mesh;
            polyhedron = geometry.Polyhedron;
            edgeData = geometry.EdgeData;
            // Without face data, faceDefinition keeps whatever value the caller passed in.
            if (geometry.FaceData != null)
                faceDefinition = new Faces(geometry.FaceData.Faces);
        }

        public override IVisualMaterial[] MapMaterials(IVisualMaterial[] givenParameters, int totalMPCount)
        {
            // Material mapping is left entirely to the default mapping.
            return DefaultMaterialMapping.Instance.MapMaterials(givenParameters, totalMPCount);
        }
    }

    /// <summary>
    /// Primitive made by a parametric visual object (or read from an H3D file) for one of its
    /// elements.
    /// </summary>
    public class ParametricObjectElement : ParametricPrimitive<ParametricObjectElementParameters>
    {
        /// <summary>
        /// The parameters are built from the geometry, owner parameters and id, so callers never
        /// construct them directly.
        /// </summary>
        public ParametricObjectElement(Geometry geometry, Transform3D transform, SceneObjectParameters objectParameters,
            object elementId, params IVisualMaterial[] materials)
            : base(new ParametricObjectElementParameters(objectParameters, elementId, geometry), transform, materials)
        {
        }

        public ParametricObjectElement(Geometry geometry, Transform3D transform, SceneObjectParameters objectParameters,
            object elementId, LeafNodeAppearance appearance)
            : base(new ParametricObjectElementParameters(objectParameters, elementId, geometry), transform, appearance)
        {
        }

        protected ParametricObjectElement(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning)
        {
        }

        protected override VisualNode CreateClone()
        {
            // The cloning constructor passes its flag on to the base and sets nothing itself.
            return new ParametricObjectElement(true);
        }
    }
}
