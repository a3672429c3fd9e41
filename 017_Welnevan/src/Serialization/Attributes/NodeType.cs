/*
 * Weak is 6, which is WeakKeys plus WeakValues. Childless is 56, which is Ref plus Orphan plus
 * Skip.
 */
using System;
using Welnevan.Serialization;

namespace Welnevan.Serialization.Attributes
{
    [Flags]
    public enum NodeType
    {
        Child = 1,
        WeakKeys = 2,
        WeakValues = 4,
        Weak = 6,
        Ref = 8,
        Orphan = 16,
        Skip = 32,
        Childless = 56
    }
}
