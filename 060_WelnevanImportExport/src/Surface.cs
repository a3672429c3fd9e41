/*
 * Records a surface's type and what it is initialised from, both fixed at construction.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    class Surface
    {
        public Surface(string pType, string pInitFrom)
        {
            Type = pType;
            InitFrom = pInitFrom;
        }

        public string Type { get; }

        public string InitFrom { get; }
    }
}
