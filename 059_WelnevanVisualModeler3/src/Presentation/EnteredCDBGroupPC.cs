/*
 * Signals entry into a camera-direction-based group, recording the group's id and its child count
 * as the number of directions. Execute forwards to the acceptor.
 */
using System;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Presentation
{
    [Serializable]
    public class EnteredCDBGroupPC : PresentationCommand
    {
        public int NodeId {get;}
        public int NumberOfDirections {get;}

        public EnteredCDBGroupPC(CameraDirectionBasedGroup node) : base()
        {
            NodeId = node.Id;
            // Each child counts as one direction; a group with no children gives 0.
            NumberOfDirections = node.ChildCount;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
