/*
 * Exposes XmlLibrary under this namespace: each constructor passes its arguments straight to the
 * matching base constructor, and RegisterVisualModelerManagers hands this instance to the
 * VisualModelerExtensions helper of the same name.
 */
using System;
using System.Collections.Generic;

using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3;

namespace Welnevan.ObjectFramework
{
    [Obsolete("This class exists only for compatibility reaons! Use Welnevan.ContentModelingFramework.Library instead!")]
    public class Library : XmlLibrary
    {
        public Library(string mainRootPath) : base(mainRootPath) { }
        public Library(params LibraryRoot[] libraryRoots) : base(libraryRoots) { }
        public Library(IEnumerable<LibraryRoot> libraryRoots) : base(libraryRoots) { }

        /// <summary>
        /// These overloads mirror the three above, with the IObjectCache passed as the first base
        /// argument.
        /// </summary>
        public Library(IObjectCache cache, string mainRootPath) : base(cache, mainRootPath) { }
        public Library(IObjectCache cache, params LibraryRoot[] libraryRoots) : base(cache, libraryRoots) { }
        public Library(IObjectCache cache, IEnumerable<LibraryRoot> libraryRoots) : base(cache, libraryRoots) { }

        public void RegisterVisualModelerManagers()
        {
            VisualModelerExtensions.RegisterVisualModelerManagers(this);
        }
    }
}
