using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// A diffuse colour, or a texture and the colour behind it.
    /// </summary>
    class Diffuse : TechniqueBase
    {
        public Diffuse(System.Drawing.Color pColor) : base(pColor)
        {
        }

        public Diffuse(Texture pTexture, System.Drawing.Color pColor) : base(pColor)
        {
            Texture = pTexture;
        }

        public Texture Texture { get; }
    }
}
