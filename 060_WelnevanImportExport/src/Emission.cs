/*
 * An emission technique that holds only the colour given to TechniqueBase.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.ImportExport
{
    class Emission : TechniqueBase
    {
        public Emission(Vect3 pColor) : base(pColor)
        {
        }
    }
}
