using System.Collections.Generic;

namespace Velranex
{
    /// <summary>The parts of the parts list sorted by article type, as the article type tree shows them.</summary>
    public class HN_PL_PartsTypesContainer
    {
        public List<HN_PL_PartTypeContainer> Containers { get; } = new List<HN_PL_PartTypeContainer>();
    }
}
