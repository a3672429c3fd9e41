/*
 * A TechniqueBase built from a colour vector, adding nothing of its own.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.ImportExport
{
    class Specular : TechniqueBase
    {
        public Specular(Vect3 pColor) : base(pColor)
        {
        }
    }
}
