using System;
using Welnevan.Utils;

namespace Welnevan.VisualModeler3.Presentation
{
    /// <summary>
    /// Describes an update of the scene visible layers...
    /// This command may only be caused by the execution of other commands...
    /// </summary>
    [Serializable]
    public class UpdateSceneVisibleLayersCommand : PresentationCommand
    {
        /// <summary>
        /// The new layers the scene must support rendering...
        /// The rest will not be rendered...
        /// </summary>
        public Flags64 LayersChanged;

        /// <summary>
        /// Public ctor.
        /// </summary>
        public UpdateSceneVisibleLayersCommand(Flags64 newLayers)
        {
            // The whole visible-layer mask is replaced, not combined with the old one, despite the
            // field name.
            LayersChanged = newLayers;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
