using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// newparam: a surface made from an image, or a 2D sampler of a surface.
    /// </summary>
    class NewParam
    {
        /// <summary>
        /// A surface of the given type initialised from the image.
        /// </summary>
        public NewParam(string pID, string pSurfaceType, string pImageID)
        {
            SID = pID;
            Surface = new Surface(pSurfaceType, pImageID);
        }

        /// <summary>
        /// A sampler of the surface with the given sid.
        /// </summary>
        public NewParam(string pID, string pSurfaceSID)
        {
            SID = pID;
            Sampler2D = new Sampler2D(pSurfaceSID);
        }

        public string SID { get; }

        public Surface Surface { get; }

        public Sampler2D Sampler2D { get; }
    }
}
