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
        Weak = 6,
        /// <summary>
        /// The other names the collections of the tree give their weakness. They all hold
        /// elements written elsewhere, so they are Weak; Ignorance marks a data dictionary whose
        /// values are.
        /// </summary>
        Strong = Weak,
        WeakAndSerialized = Weak,
        ContainsStrong = Weak,
        Both = Weak,
        OwnerOnly = Weak,
        NonPersStrong = Weak,
        DontBreakOwnLinksInOtherHalt = Weak,
        Ignorance = WeakValues
    }
}
