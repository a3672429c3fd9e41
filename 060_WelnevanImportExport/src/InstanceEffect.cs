/*
 * Refers to an effect by URL, which is the given ID after a '#': "fx" gives "#fx".
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    class InstanceEffect
    {
        public InstanceEffect(string pEffectID)
        {
            URL = "#" + pEffectID;
        }

        public string URL { get; }
    }
}
