using System;
using Welnevan.Math.Geometry;
using Welnevan.MathF.Geometry;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.VisualModeler3.Presentation
{
    /// <summary>
    /// Describes the addition of a primitive to a3D visual Scene, residing on its own scene graph node.
    /// </summary>
    [Serializable]
    public class AddPrimitiveNodePC : Add3DNodePC
    {
        /// <summary>
        /// The mesh is shared with the scene node, not copied, so later edits to that mesh may show
        /// through in this command.
        /// </summary>
        public GeometryModeling.Mesh Mesh { get; protected set; }
        public VisualMaterial[] Materials { get; protected set; }

        /// <summary>
        /// Materials are resolved against the traversal context when the command is built, so they
        /// reflect the appearance state at that moment.
        /// </summary>
        public AddPrimitiveNodePC(TraversalContext context, VisualPrimitive node)
            : base(context, node)
        {
            Mesh = node.Geometry.Mesh;

            Materials = node.Appearance.GetMaterialValues(context);
        }

        /// <summary>
        /// Double dispatch: the acceptor's overload for this concrete type is chosen, so each
        /// subclass must override Execute itself.
        /// </summary>
        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }


    /// <summary>
    /// Describes the addition of a parametric (primitive factory parameters accompanied), usual primitive
    /// to a 3D visual scene, residing on its own scene graph node.
    /// </summary>
    [Serializable]
    public class AddParametricPrimitiveNodePC : AddPrimitiveNodePC
    {
        public PrimitiveParameters GeometryParameters {get; protected set;}

        /// <summary>
        /// The node must be a VisualPrimitive as well as an IParametricPrimitive, or the cast
        /// throws InvalidCastException before the base constructor runs.
        /// </summary>
        public AddParametricPrimitiveNodePC(TraversalContext context, IParametricPrimitive node)
            : base(context, (VisualPrimitive)node)
        {
            GeometryParameters = node.EffectiveParameters;
        }

       /// <summary>
       /// Overridden again so the acceptor receives the parametric overload rather than the base
       /// primitive one.
       /// </summary>
       public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
