/*
 * Carries a new world transform for a 3D primitive node. It takes the node's id and the current 3D
 * transform-stack product of the traversal context, and Execute forwards to the acceptor.
 */
using System;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.Presentation
{

    [Serializable]
    public class ChangeWorldTransform3DCommand : PresentationCommand
    {
        public int NodeId {get;}
        public Matrix4F NewTransform {get;}

        public ChangeWorldTransform3DCommand(TraversalContext context, VisualPrimitive node) : base()
        {
            NodeId = node.Id;
            // The transform comes from the context, so the command must be built while the
            // traversal is positioned at this node.
            NewTransform = (Matrix4F)context.TransformStack3D.CurrentProduct;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
