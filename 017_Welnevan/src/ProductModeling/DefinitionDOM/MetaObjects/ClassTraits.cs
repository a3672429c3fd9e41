/*
 * Bit flags that classify meta classes. Each member is a distinct power of two from 1 to 256, so
 * they combine freely, and Undefined is 0.
 */
using System;

namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
    [Flags]
    public enum ClassTraits
    {
        Undefined       = 0,

        PrimitiveValue  = 1,

        ComplexValue    = 2,

        List            = 4,

        Handwritten     = 8,

        Entity          = 16,

        AggregateRootBaseClass = 32,

        Abstract        = 64,

        Parametric      = 128,

        EnableCaching   = 256
    }
}
