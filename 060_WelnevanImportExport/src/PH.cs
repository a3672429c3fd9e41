using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// A polygon with holes (ph): the outline and the hole index lists.
    /// </summary>
    public class PH
    {
        public P Contour { get; } = new P();

        public List<P> Holes { get; } = new List<P>();
    }
}
