/*
 * Records the source a 2-D sampler reads, fixed at construction.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    class Sampler2D
    {
        public Sampler2D(string pSource)
        {
            Source = pSource;
        }

        public string Source { get; }
    }
}
