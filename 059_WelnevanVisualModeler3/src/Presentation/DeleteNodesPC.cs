using System;
using System.Linq;

namespace Welnevan.VisualModeler3.Presentation
{
    /// <summary>
    /// Describes a request to delete nodes from the currently active Scene.
    /// </summary>
    [Serializable]
    public class DeleteNodesPC : PresentationCommand
    {
        /// <remarks>
        /// Despite of the previous transactions the info contained in this field is sufficient for the Scene
        /// to _redelete_ the nodes which were once added...
        /// </remarks>
        public int[] NodeIds {get;}

        /// <summary>
        /// Public ctor.
        /// </summary>
        public DeleteNodesPC(int[] nodeIds)
        {
            // Stored as given; a null or empty array is passed on unchanged.
            NodeIds = nodeIds;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
