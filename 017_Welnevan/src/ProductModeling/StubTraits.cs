/*
 * A flags enum whose only member is None, with value 0.
 */
using System;
using Welnevan.ProductModeling;

namespace Welnevan.ProductModeling
{
    [Flags]
    public enum StubTraits
    {
        None = 0
    }
}
