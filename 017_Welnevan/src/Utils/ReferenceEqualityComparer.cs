using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Welnevan.Utils
{
    /// <summary>
    /// Compares by identity, ignoring any Equals/GetHashCode override.
    /// </summary>
    public class ReferenceEqualityComparer<T> : IEqualityComparer<T> where T : class
    {
        public bool Equals(T x, T y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }

    /// <summary>
    /// The comparer for objects of any type.
    /// </summary>
    public class ReferenceEqualityComparer : ReferenceEqualityComparer<object>
    {
    }
}
