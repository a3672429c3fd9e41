using System.Collections.Generic;

namespace Welnevan.Utils
{
    /// <summary>
    /// Folds values into a hash code in the way HashCodeUtil.Combine does.
    /// </summary>
    public struct HashCodeBuilder
    {
        public HashCodeBuilder(int seed)
        {
            Result = seed;
        }

        public int Result { get; private set; }

        public void Append<T>(T value)
        {
            Result = HashCodeUtil.Combine(Result, EqualityComparer<T>.Default.GetHashCode(value));
        }

        /// <summary>
        /// Appends the last two items (or fewer, when the array is shorter).
        /// </summary>
        public void AppendLast2<T>(T[] items)
        {
            for (int i = System.Math.Max(0, items.Length - 2); i < items.Length; i++)
                Append(items[i]);
        }
    }
}
