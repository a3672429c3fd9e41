/*
 * Collects materials in the order AddMaterial receives them, without checking for null or repeats.
 * Materials returns that same list as a sequence.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    class LibraryMaterials
    {
        private readonly List<LibraryMaterial> mMaterials = new List<LibraryMaterial>();

        public IEnumerable<LibraryMaterial> Materials
        {
            get { return mMaterials; }
        }

        public void AddMaterial(LibraryMaterial pMaterial)
        {
            mMaterials.Add(pMaterial);
        }
    }
}
