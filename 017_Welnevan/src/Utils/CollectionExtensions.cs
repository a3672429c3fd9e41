using System;
using System.Collections.Generic;

namespace Welnevan.Utils
{
    public static class CollectionExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }

        public static void Swap<T>(this IList<T> list, int index1, int index2)
        {
            var item = list[index1];
            list[index1] = list[index2];
            list[index2] = item;
        }

        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
        {
            return dictionary.TryGetValue(key, out var value) ? value : defaultValue;
        }

        /// <summary>
        /// Removes each of the items; one that is not in the collection is skipped when
        /// ignoreMissing is set, and throws otherwise.
        /// </summary>
        public static void RemoveRange<T>(this ICollection<T> collection, IEnumerable<T> items, bool ignoreMissing)
        {
            foreach (var item in new List<T>(items))
                if (!collection.Remove(item) && !ignoreMissing)
                    throw new ArgumentException("Item to remove not found: " + item);
        }

        /// <summary>
        /// The items in invariant culture, joined by the separator.
        /// </summary>
        public static string ToCsv<T>(this IEnumerable<T> items, string separator)
        {
            var texts = new List<string>();
            foreach (var item in items)
                texts.Add(Convert.ToString(item, System.Globalization.CultureInfo.InvariantCulture));
            return string.Join(separator, texts);
        }
    }
}
