/*
 * Keeps an ordered list of library name and list view item index pairs, each stored as a
 * DictionaryEntry. It is Serializable so that SelectionSaver can store it in user settings in
 * binary form.
 */
using System;
using System.Collections;

namespace Welnevan.LibraryManager
{
    [Serializable]   
    internal class SelectionList
    {
        /// <summary>
        /// Each entry's Key is the library name and its Value is a boxed int index.
        /// </summary>
        private readonly ArrayList mSelections;

        public SelectionList()
        {
            mSelections = new ArrayList();
        }

        public IEnumerator Selections
        {
            get { return mSelections.GetEnumerator(); }
        }
        
        public void AddSelection(string pLibraryName, int pListViewItemIndex)
        {
            DictionaryEntry entry = new DictionaryEntry(pLibraryName, pListViewItemIndex);
            // DictionaryEntry is a struct, so Contains compares its key and value. Only an
            // identical name and index pair is skipped; the same name with a different index is
            // added as a second entry.
            if (!mSelections.Contains(entry))
                mSelections.Add(new DictionaryEntry(pLibraryName, pListViewItemIndex));
        }

        /// <summary>
        /// Removes only the entry whose name and index both match; otherwise nothing changes.
        /// </summary>
        public void RemoveSelection(string pLibraryName, int pListViewItemIndex)
        {
            DictionaryEntry entry = new DictionaryEntry(pLibraryName, pListViewItemIndex);
            if (mSelections.Contains(entry))
                mSelections.Remove(entry);
        }

        //remove entry by library name
        public void RemoveSelection(string pLibraryName)
        {
            // When several entries share the name, the last one found is removed. When none
            // matches, this stays a default entry with a null key and null value, which equals no
            // stored entry, so Remove changes nothing.
            DictionaryEntry entryToRemove = new DictionaryEntry();
            foreach (DictionaryEntry entry in mSelections)
            {
                if (entry.Key.ToString() == pLibraryName)
                    entryToRemove = entry;
            }
            mSelections.Remove(entryToRemove);
        }

        public void ClearAllSelections()
        {
            mSelections.Clear();
        }

        public int SelectionsCount
        {
            get { return mSelections.Count; }
        }

        /// <summary>
        /// Returns the index of the first entry with the given name, or -1 when there is none.
        /// </summary>
        public int GetListViewItemIndex(string pLibraryName)
        {
            foreach (DictionaryEntry entry in mSelections)
                if (entry.Key as string == pLibraryName)
                    return (int) entry.Value;
            return -1;
        }
    }
}
