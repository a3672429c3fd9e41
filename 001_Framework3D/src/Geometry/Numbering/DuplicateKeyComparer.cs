using System;
using System.Collections.Generic;

namespace Framework3D.Geometry.Numbering
{
    /// <summary>
    /// Orders keys as their own comparison does, but never finds two equal, so that a sorted list
    /// keeps every entry of an equal key (after the ones already there).
    /// </summary>
    public class DuplicateKeyComparer<TKey> : IComparer<TKey> where TKey : IComparable
    {
        public int Compare(TKey x, TKey y)
        {
            int result = x.CompareTo(y);
            return result == 0 ? 1 : result;
        }
    }
}
