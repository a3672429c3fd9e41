/*
 * Base of a mesh's primitive groups, holding the material symbol, an optional name, the inputs and
 * the index lists P. Only internal code can construct it or add to it. Inputs and P enumerate the
 * live lists in the order entries were added.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// Base of the primitive groups of a mesh (triangles, polygons, lines): the material symbol,
    /// the inputs and the index lists.
    /// </summary>
    public abstract class MeshPrimitive
    {
        protected List<P> mP = new List<P>();
        private readonly List<Input> mInputs = new List<Input>();

        internal MeshPrimitive()
        {
        }

        internal MeshPrimitive(string pMaterial)
        {
            Material = pMaterial;
        }

        internal MeshPrimitive(int pCount, string pMaterial) : this(pMaterial)
        {
            // The count only sets the initial capacity: the list starts empty and AddP fills it. A
            // negative count throws ArgumentOutOfRangeException.
            mP = new List<P>(pCount);
        }

        internal MeshPrimitive(int pCount, string pMaterial, string pName) : this(pCount, pMaterial)
        {
            Name = pName;
        }

        public string Material { get; }

        public string Name { get; }

        internal IEnumerable<Input> Inputs
        {
            get { return mInputs; }
        }

        public IEnumerable<P> P
        {
            get { return mP; }
        }

        internal void AddInput(Input pInput)
        {
            mInputs.Add(pInput);
        }

        internal void AddP(P pP)
        {
            mP.Add(pP);
        }
    }
}
