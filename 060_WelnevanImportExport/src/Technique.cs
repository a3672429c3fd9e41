using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// The technique of a common profile: its shading, phong or lambert.
    /// </summary>
    class Technique
    {
        public Technique(string pSid)
        {
            Sid = pSid;
        }

        public string Sid { get; }

        public Phong Phong { get; private set; }

        public Lambert Lambert { get; private set; }

        public void SetLambert(Lambert pLambert)
        {
            Lambert = pLambert;
        }
    }
}
