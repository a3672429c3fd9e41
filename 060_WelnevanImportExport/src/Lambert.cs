using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// Lambert shading: diffuse colour or texture, and transparency; Tranparency3DS is the
    /// transparency as the 3DS export writes it.
    /// </summary>
    class Lambert
    {
        public Diffuse Diffuse { get; private set; }

        public Specular Specular { get; set; }

        public Emission Emission { get; set; }

        public Transparent Transparent { get; private set; }

        public Transparency Transparency { get; private set; }

        public double Tranparency3DS { get; private set; }

        public void SetDiffuse(Diffuse pDiffuse)
        {
            Diffuse = pDiffuse;
        }

        public void SetTransparent(Transparent pTransparent)
        {
            Transparent = pTransparent;
        }

        public void SetTransparency(Transparency pTransparency)
        {
            Transparency = pTransparency;
        }

        public void SetTransparency3DS(double pTransparency)
        {
            Tranparency3DS = pTransparency;
        }
    }
}
