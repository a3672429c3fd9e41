using System;

namespace Welnevan.ImportExport
{
    public class MeshTriangles : MeshPrimitive
    {

        internal MeshTriangles()
        {
        }

        internal MeshTriangles(string pMaterial) : base(pMaterial)
        {
        }

        internal MeshTriangles(int pCount, string pMaterial) : base(pCount, pMaterial)
        {
        }

        internal MeshTriangles(int pCount, string pMaterial, string pName) : base(pCount, pMaterial, pName)
        {
        }

        /// <summary>
        /// liefert die Anzahl Triangles
        /// <remarks> Dies ist aber if nichts anderes als die Anzahl p's auf einem Primitive</remarks>
        /// </summary>
        public UInt32 Count
        {
            get
            {
                // Adds each element's own Count rather than counting elements, so three entries of
                // 4 give 12; empty mP gives 0.
                UInt32 mCount = 0;
                foreach (var p_ in mP)
                {
                    mCount += p_.Count;
                }
                return mCount;
            }
        }
    }
}
