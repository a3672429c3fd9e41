/*
 * Carries a new world transform for a 2D shape node. It takes the node's id and the current 2D
 * transform-stack product of the traversal context, and Execute forwards to the acceptor.
 */
using System;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.Presentation
{

    [Serializable]
    public class ChangeWorldTransform2DCommand : PresentationCommand
    {
        public int NodeId {get;}
        public Matrix3F NewTransform {get;}

        public ChangeWorldTransform2DCommand(TraversalContext context, VisualShape node) : base()
        {
            NodeId = node.Id;
            // The transform comes from the context, not the node, so this command must be built
            // while the traversal is at this node.
            NewTransform = (Matrix3F)context.TransformStack2D.CurrentProduct;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
