using System;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.Presentation
{
    /// <summary>
    /// Value type, so array elements are copied by value. Properties is copied only as far as its
    /// own type allows.
    /// </summary>
    [Serializable]
    public struct PropertyChange
    {
        /// <summary>
        /// The changed node's id.
        /// </summary>
        public int NodeId;

        /// <summary>
        /// The new property values (settings) the node must assume.
        /// </summary>
        public VisualNodeProperties Properties;

        /// <summary>
        /// Public ctor...
        /// </summary>
        public PropertyChange(int nodeId, VisualNodeProperties properties)
        {
            NodeId = nodeId;
            Properties = properties;
        }
    }

    /// <summary>
    /// Applies a batch of property changes to nodes, one entry per node id.
    /// </summary>
    [Serializable]
    public class UpdatePropertiesCommand : PresentationCommand
    {
        /// <summary>
        /// The changes to be applied in the scene.
        /// </summary>
        public PropertyChange[] PropertyChanges;

        /// <summary>
        /// Public ctor...
        /// </summary>
        public UpdatePropertiesCommand(PropertyChange[] propertyChanges) : base()
        {
            // Stored as given; a null or empty array is passed on unchanged.
            PropertyChanges = propertyChanges;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
