/*
 * Carries a material update for one node: its id, the indices of the changed material slots and
 * the new materials. Execute forwards to the acceptor.
 */
using System;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Presentation
{
    [Serializable]
    public class ChangeMaterialsCommand : PresentationCommand
    {
        public int NodeId {get;}
        public int[] ChangedIndices {get;}
        public VisualMaterial[] NewMaterials {get;}

        /// <summary>
        /// Both arrays are kept as passed; nothing here checks that their lengths match.
        /// </summary>
        public ChangeMaterialsCommand(int nodeId, int[] changedIndices, VisualMaterial[] newMaterials) : base()
        {
            NodeId = nodeId;
            ChangedIndices = changedIndices;
            NewMaterials = newMaterials;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
