using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// A Collada geometry: an id, an optional name and its mesh.
    /// </summary>
    public class LibraryGeometry
    {
        public LibraryGeometry(string pID)
        {
            ID = pID;
        }

        public string ID { get; }

        public string Name { get; set; }

        public LibraryMesh Mesh { get; private set; }

        public void SetMesh(LibraryMesh pMesh)
        {
            Mesh = pMesh;
        }
    }
}
