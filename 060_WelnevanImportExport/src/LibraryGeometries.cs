/*
 * Collects geometries in the order AddGeometry receives them, with no check for null or repeats.
 * Geometries hands out the list itself, typed only as a sequence to enumerate.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// The geometries of a Collada document (library_geometries).
    /// </summary>
    class LibraryGeometries
    {
        private readonly List<LibraryGeometry> mGeometries = new List<LibraryGeometry>();

        public IEnumerable<LibraryGeometry> Geometries
        {
            get { return mGeometries; }
        }

        public void AddGeometry(LibraryGeometry pGeometry)
        {
            mGeometries.Add(pGeometry);
        }
    }
}
