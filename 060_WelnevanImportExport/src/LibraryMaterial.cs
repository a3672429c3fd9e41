using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// A Collada material, naming the effect that draws it.
    /// </summary>
    class LibraryMaterial
    {
        public LibraryMaterial(string pID)
        {
            ID = pID;
        }

        public string ID { get; }

        public string Name { get; set; }

        public InstanceEffect InstanceEffect { get; private set; }

        public void SetInstanceEffect(InstanceEffect pInstanceEffect)
        {
            InstanceEffect = pInstanceEffect;
        }
    }
}
