/*
 * Collects effects in the order AddEffect receives them. Effects returns the list itself rather
 * than a copy, so later additions show through.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    class LibraryEffects
    {
        private readonly List<LibraryEffect> mEffects = new List<LibraryEffect>();

        public IEnumerable<LibraryEffect> Effects
        {
            get { return mEffects; }
        }

        public void AddEffect(LibraryEffect pEffect)
        {
            mEffects.Add(pEffect);
        }
    }
}
