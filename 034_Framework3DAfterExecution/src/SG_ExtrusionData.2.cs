/*
 * Holds extrusion data as public fields only, with no checks, so a caller must fill each field
 * before another reads it.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;

namespace Framework3D.AfterExecution
{
    public class SG_ExtrusionData
    {
        /// <summary>
        /// Each entry pairs one list of number pairs with a list of further such lists.
        /// </summary>
        public List<Tuple<List<Tuple<double, double>>, List<List<Tuple<double, double>>>>> exBoundaries;

        public Welnevan.VisualModeler3.Appearance.VisualMaterial material;
        public List<Welnevan.VisualModeler3.Appearance.VisualMaterial> materials;
        public List<Kernel.dotnet.HN_IFCCuttingPtr> planCutList;

        public Welnevan.Math.LinearAlgebra.Vect3 exCoord;
        public Welnevan.Math.LinearAlgebra.Vect3 exAxis;
        public Welnevan.Math.LinearAlgebra.Vect3 exRefDir;
        public double exDepth;
    }
}
