using System.Collections.Generic;

namespace Velranex
{
    /// <summary>The parts of the parts list that have one article type.</summary>
    public class HN_PL_PartTypeContainer
    {
        private readonly List<HN_PL_Part> _parts = new List<HN_PL_Part>();

        public bool Selected { get; set; }

        /// <summary>The article type of the parts.</summary>
        public string ArticleType { get; set; }

        public List<HN_PL_Part> GetParts()
        {
            return _parts;
        }
    }
}
