using System.Collections.Generic;

namespace Welnevan
{
    /// <summary>
    /// Sequence helpers the grid manager uses.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Adds the items in order, for collections that have no AddRange of their own.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
                collection.Add(item);
        }

        /// <summary>
        /// A sequence holding only the given item.
        /// </summary>
        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }

        /// <summary>
        /// Counts no further than n + 1, so a long or endless sequence is not walked to its end.
        /// </summary>
        public static bool ContainsAtMostNElements<T>(this IEnumerable<T> items, int n)
        {
            int count = 0;
            foreach (T item in items)
            {
                if (++count > n)
                    return false;
            }
            return true;
        }
    }
}
