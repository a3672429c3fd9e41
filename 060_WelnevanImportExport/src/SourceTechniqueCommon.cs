using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// The technique_common of a source, holding its accessor.
    /// </summary>
    public class SourceTechniqueCommon
    {
        public SourceTechniqueCommon(Accessor pAccessor)
        {
            Accessor = pAccessor;
        }

        public Accessor Accessor { get; }
    }
}
