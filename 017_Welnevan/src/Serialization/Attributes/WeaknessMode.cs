using System;

namespace Welnevan.Serialization.Attributes
{
    /// <summary>
    /// Uses the same values as NodeType's weak flags, so the two can be cast to each other.
    /// </summary>
    [Flags]
    public enum WeaknessMode
    {
        WeakKeys = 2,
        WeakValues = 4,
        /// <summary>
        /// Weak is 6, both WeakKeys and WeakValues.
        /// </summary>
        Weak = 6
    }
}
