/*
 * Describes adding a 2D shape node. The constructor keeps the caller's optional x-direction
 * override, takes the node's shape geometry, and resolves a single material from its appearance
 * against the traversal context. The Add2DNodePC base receives the context, node and optional
 * spatial position, and Execute forwards to the acceptor.
 */
using System;
using Welnevan.Math.Geometry;
using Welnevan.MathF.Geometry;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.VisualModeler3.Presentation
{
    [Serializable]
    public class AddShapeNodePC : Add2DNodePC
    {
        public Vect3F? XDirOverload
        {
            get;
        }

        public ShapeGeometry Geometry {get;}
        public VisualMaterial Material {get;}

        /// <summary>
        /// The x-direction override comes from the caller, not the node; null means none.
        /// </summary>
        public AddShapeNodePC(TraversalContext traversalContext, VisualShape node, Vect3F? spatialPosition, Vect3F? xDirOverload) : base(traversalContext, node, spatialPosition)
        {
            XDirOverload = xDirOverload;

            Geometry = node.Geometry;

            // The material depends on the traversal context at the time of construction.
            Material = node.Appearance.GetSingleMaterialValue(traversalContext);
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
