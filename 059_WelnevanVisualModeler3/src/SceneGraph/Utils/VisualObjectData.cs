/*
 * Holds the child nodes, appearance and transform of a parametric scene object. Helpers wrap
 * geometry or bare meshes into ParametricObjectElement children that all share one
 * SceneObjectParameters instance. Duplicate builds a new instance from copies of the parameters,
 * child list, appearance and transform, each made through the DuplicationContext.
 */
using System.Collections.Generic;
using Welnevan.H3D;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.MathF.Transformations;
namespace Welnevan.VisualModeler3.SceneGraph.Utils
{
    public class VisualObjectData: IDuplicatable, IH3DSerializable
    {
        readonly SceneObjectParameters _pgParameters;
        readonly List<VisualNode> _children;  
        /// <summary>
        /// Exposes the live list rather than a copy, so later Add calls are visible to anyone
        /// already holding it.
        /// </summary>
        public IEnumerable<VisualNode> Children { get { return _children; } }
        public InternalNodeAppearance Appearance { get; set; }
        public Transform3D Transform { get; set; }
        /// <summary>
        /// The public constructor starts with no children and leaves Appearance and Transform null.
        /// </summary>
        public VisualObjectData(SceneObjectParameters pgParameters): this(pgParameters, new List<VisualNode>(), null, null)
        {   
        }

        VisualObjectData(SceneObjectParameters pgParameters, List<VisualNode> nodes, InternalNodeAppearance appearance, Transform3D transform)
        {
            _pgParameters = pgParameters;
            _children = nodes;
            Appearance = appearance;
            Transform = transform;
        }

        public object Duplicate(DuplicationContext context)
        {
            return new VisualObjectData(context.Duplicate(_pgParameters),
                                        context.Duplicate(_children),
                                        context.Duplicate(Appearance),
                                        context.Duplicate(Transform));
        }

        public void Add(VisualNode node)
        {
            _children.Add(node);
        }

        /// <summary>
        /// Every AddPrimitive overload ends here; each new element carries the caller's id and is
        /// bound to the shared parameters.
        /// </summary>
        public void AddPrimitive(Geometry geometry, object id, Transform3D transform, params IVisualMaterial[] materials)
        {
            var node = new ParametricObjectElement(geometry, transform, _pgParameters, id, materials);
            _children.Add(node);   
        }

        /// <summary>
        /// Without an explicit transform, an IdentityTransform3D is used.
        /// </summary>
        public void AddPrimitive(Geometry geometry, object id, params IVisualMaterial[] materials)
        {
            AddPrimitive(geometry, id, new IdentityTransform3D(), materials);
        }

        public void AddPrimitive(Mesh mesh, object id, Transform3D transform, params IVisualMaterial[] materials)
        {
            // A bare mesh is wrapped in a Geometry with no polyhedron, edge or face data and
            // unknown manifold status.
            var geom = new Geometry(mesh, null, null, null, ManifoldInfo.Unknown);
            AddPrimitive(geom, id, transform, materials);
        }

        public void AddPrimitive(Mesh mesh, object id, params IVisualMaterial[] materials)
        {
            var geom = new Geometry(mesh, null, null, null, ManifoldInfo.Unknown);
            AddPrimitive(geom, id,  materials);
        }


        public IH3DProxy ToProxy(H3D.H3DSerializationContextBase context)
        {
            throw new System.InvalidOperationException();
        }
    }
}
