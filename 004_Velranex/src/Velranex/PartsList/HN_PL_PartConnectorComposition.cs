using System.Collections.Generic;

namespace Velranex
{
    /// <summary>A connector of the construction with the connectors it is made of; several connectors can share one graphic representation.</summary>
    public class HN_PL_PartConnectorComposition
    {
        private readonly List<HN_PL_PartConnectorComposition> _childrenParts = new List<HN_PL_PartConnectorComposition>();

        public HN_PL_PartConnectorComposition(HN_PL_GraphicRepresentation sharedGraphicRepresentation)
        {
            SharedGraphicRepresentation = sharedGraphicRepresentation;
        }

        private HN_PL_GraphicRepresentation SharedGraphicRepresentation { get; }

        public HN_PL_GraphicRepresentation GetSharedGraphicRepresentation()
        {
            return SharedGraphicRepresentation;
        }

        public List<HN_PL_PartConnectorComposition> GetChildrenParts()
        {
            return _childrenParts;
        }
    }
}
