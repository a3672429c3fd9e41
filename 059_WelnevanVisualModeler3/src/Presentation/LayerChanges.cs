using System;
using Welnevan.Utils;

namespace Welnevan.VisualModeler3.Presentation
{
    /// <summary>
    /// Value type pairing a node id with its new layer mask.
    /// </summary>
    [Serializable]
    public struct NodeLayerChange
    {
        /// <summary>
        /// The changed node's id.
        /// </summary>
        public int NodeId;

        /// <summary>
        /// The new layer the node must be associated to.
        /// </summary>
        public Flags64 NewLayer;

        /// <summary>
        /// Public ctor...
        /// </summary>
        public NodeLayerChange(int nodeId, Flags64 newLayer)
        {
            NodeId = nodeId;
            NewLayer = newLayer;
        }
    }

    /// <summary>
    /// Applies a batch of node layer changes to the scene.
    /// </summary>
    [Serializable]
    public class UpdateNodeLayersCommand : PresentationCommand
    {
        /// <summary>
        /// The changes to be applied in the scene.
        /// </summary>
        public NodeLayerChange[] NodeLayerChanges;

        /// <summary>
        /// Public ctor...
        /// </summary>
        public UpdateNodeLayersCommand(NodeLayerChange[] nodeLayerChanges) : base()
        {
            // Stored as given; a null or empty array is passed on unchanged.
            NodeLayerChanges = nodeLayerChanges;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
