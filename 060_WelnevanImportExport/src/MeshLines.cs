/*
 * A MeshPrimitive subclass that adds no members of its own; every constructor just forwards its
 * material, count and name arguments to the base.
 */
using Welnevan.ImportExport;

namespace Welnevan.ImportExport
{
    internal class MeshLines : MeshPrimitive
    {
        internal MeshLines()
        {
        }

        internal MeshLines(string pMaterial)
            : base(pMaterial)
        {
        }

        internal MeshLines(int pCount, string pMaterial)
            : base(pCount, pMaterial)
        {
        }

        internal MeshLines(int pCount, string pMaterial, string pName)
            : base(pCount, pMaterial, pName)
        {
        }
    }
}
