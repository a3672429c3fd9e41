using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// A texture reference of an effect: the sampler and the texture coordinate set.
    /// </summary>
    class Texture
    {
        public Texture(string pTextureRef, string pTexCoord)
        {
            TextureRef = pTextureRef;
            TexCoord = pTexCoord;
        }

        public string TextureRef { get; }

        public string TexCoord { get; }
    }
}
