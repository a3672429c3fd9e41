/*
 * Holds extrusion geometry (2D boundary point lists, a coordinate, an axis, a reference direction
 * and a length) along with cutting objects and materials. Both Dispose and the finalizer route to
 * Dispose(bool), whose flag makes the release loop run at most once.
 */
using System;
using System.Collections.Generic;
using Kernel.dotnet;

namespace Framework3D.AfterExecution
{
    public class SG_ExtrusionData : IDisposable
    {
        public List<Tuple<List<Tuple<double, double>>, List<List<Tuple<double, double>>>>> exBoundaries;
        public Welnevan.Math.LinearAlgebra.Vect3 exCoord;
        public Welnevan.Math.LinearAlgebra.Vect3 exAxis;
        public Welnevan.Math.LinearAlgebra.Vect3 exRefDir;
        public double exLength;
        public List<HN_IFCCuttingPtr> planCutList;
        public List<Welnevan.VisualModeler3.Appearance.VisualMaterial> materials;

        private bool disposed = false;
        ~SG_ExtrusionData()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!(this.disposed))
            {
                if (this.planCutList != null)
                {
                    foreach (var item in this.planCutList)
                    {
                        // Runs whether disposing is true or false, so the finalizer path also
                        // releases each item.
                        item.Release();
                    }
                }
                // Set even when planCutList is null, so any later call does nothing.
                this.disposed = true;
            }
        }
    }
}
