/*
 * Wraps one float fixed at construction; Phong uses it for its scalar entries.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    class Transparency
    {
        public Transparency(float pValue)
        {
            Value = pValue;
        }

        public float Value { get; }
    }
}
