/*
 * Stores a polygon primitive's entries in two places: the inherited mP collection and a separate
 * PH list that AddPH fills and PH exposes. Count adds the sizes of both.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.ImportExport
{
    public class MeshPolygons : MeshPrimitive
    {
        // Proprietäre Kollektion für Polygonliste
        private List<PH> mPHList = new List<PH>();

        public IEnumerable<PH> PH
        {
            get { return this.mPHList; }
        }


        internal MeshPolygons()
        {
        }

        internal MeshPolygons(string pMaterial)
            : base(pMaterial)
        {
            // Replaces the field initializer's list with another empty one, so the result is the
            // same.
            this.mPHList = new List<PH>();
        }

        internal MeshPolygons(int pCount, string pMaterial)
            : base(pCount, pMaterial)
        {
            
        }

        internal MeshPolygons(int pCount, string pMaterial, string pName)
            : base(pCount, pMaterial, pName)
        {
        }

        // Methoden

        /// <summary>
        /// liefert die Anzahl Polygons, ungeachtet ihres Typs
        /// </summary>
        public UInt32 Count
        {
            // Example: 3 entries in mP plus 2 added through AddPH give 5.
            get { return (UInt32)(this.mP.Count + this.mPHList.Count); }
        }

        internal void AddPH(PH ph)
        {
            this.mPHList.Add(ph);
        }
    }
}
