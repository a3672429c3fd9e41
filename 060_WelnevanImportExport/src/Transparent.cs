using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// The transparent colour; with RGB_ZERO the colour's channels are how much light passes.
    /// </summary>
    class Transparent : TechniqueBase
    {
        public Transparent(System.Drawing.Color pColor) : base(pColor)
        {
        }

        public string Opaque
        {
            get { return "RGB_ZERO"; }
        }
    }
}
