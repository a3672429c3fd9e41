using System.Collections.Generic;
using System.Linq;

namespace Welnevan.Math
{
    /// <summary>
    /// Counting tests on sequences that stop as soon as the answer is known.
    /// </summary>
    public static class EnumerableExtensions
    {
        public static bool ContainsExactlyOneElement<T>(this IEnumerable<T> items) => items.ContainsExactlyNElements(1);

        public static bool ContainsExactlyNElements<T>(this IEnumerable<T> items, int n) => items.Take(n + 1).Count() == n;
    }
}
