using System.Collections.Generic;

namespace Welnevan
{
    /// <summary>
    /// Sequence helpers the grid manager uses.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Puts every entry of the dictionary into the target, replacing the target's values of
        /// the same keys.
        /// </summary>
        public static void CopyTo<TKey, TValue>(this IDictionary<TKey, TValue> source, IDictionary<TKey, TValue> target)
        {
            foreach (KeyValuePair<TKey, TValue> entry in source)
                target[entry.Key] = entry.Value;
        }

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
        /// Counts no further than n.
        /// </summary>
        public static bool ContainsAtLeastNElements<T>(this IEnumerable<T> items, int n)
        {
            int count = 0;
            foreach (T item in items)
            {
                if (++count >= n)
                    return true;
            }
            return n <= 0;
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
