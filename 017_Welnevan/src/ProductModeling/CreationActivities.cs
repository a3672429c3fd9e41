/*
 * A flag set over a 64-bit enum that names the steps of creating a definition or product, one step
 * per bit from 0 to 9. Two modifier bits sit at 29 and 30, and bits 10 to 28 are unassigned. The
 * named combinations bundle steps for common requests. Because a combination holds several steps,
 * it matches a single step only through a bitwise test.
 */
using System;
using Welnevan.ProductModeling;

namespace Welnevan.ProductModeling
{
    [Flags]
    public enum CreationActivities : ulong
    {
        None                                = 0,

        /// <summary>
        /// The number prefix in each step name matches its bit position.
        /// </summary>
        _0_CreateDefinition                 = 1ul   << 0,
        _1_DeserializeDefinition            = 1ul   << 1,
        _2_CreateProductProxy               = 1ul   << 2,
        _3_TryDoCacheLookup                 = 1ul   << 3,
        _4_Definition2Product               = 1ul   << 4,
        _5_Construct                        = 1ul   << 5,
        _6_SynchronizeDefinition            = 1ul   << 6,
        _7_InitProductDefaults              = 1ul   << 7,
        _8_Execute                          = 1ul   << 8,
        _9_TryDoCacheStore                  = 1ul   << 9,
        ForceDefinitionDefaultRestore       = 1ul   << 29,
        ApplyDefaultInitToDefinition        = 1ul   << 30,

        CreateUninitializedDefinition       = _0_CreateDefinition,
        /// <summary>
        /// Sets bits 0, 2, 4, 5, 6, 7 and 30: every step from creating the definition up to
        /// initializing defaults, with no deserialization, caching or execution.
        /// </summary>
        CreateDefinition                    = (_0_CreateDefinition | _2_CreateProductProxy | _4_Definition2Product | _5_Construct | _6_SynchronizeDefinition | _7_InitProductDefaults | ApplyDefaultInitToDefinition),

        /// <summary>
        /// Fast deserialization is bits 0 and 1 only, value 3. The slow form adds the proxy,
        /// product, synchronization and default steps plus both modifier bits, but still leaves out
        /// Construct.
        /// </summary>
        DeserializeDefinitionFast           = _0_CreateDefinition | _1_DeserializeDefinition,
        DeserializeDefinitionSlow           = _0_CreateDefinition | _1_DeserializeDefinition | _2_CreateProductProxy | _4_Definition2Product | _6_SynchronizeDefinition | _7_InitProductDefaults | ApplyDefaultInitToDefinition | ForceDefinitionDefaultRestore,

        /// <summary>
        /// The value is 1 + 4 + 16 = 21. The initialized form below adds Construct (32) and
        /// InitProductDefaults (128), giving 181.
        /// </summary>
        CreateUninitializedProduct          = _0_CreateDefinition           | _2_CreateProductProxy | _4_Definition2Product,
        CreateInitalizedProduct             = _0_CreateDefinition           | _2_CreateProductProxy | _4_Definition2Product | _5_Construct | _7_InitProductDefaults,

        /// <summary>
        /// Leaves out bit 0, the create step, but includes both deserialization and execution.
        /// </summary>
        FromExistingDefinition              = _1_DeserializeDefinition      | _2_CreateProductProxy | _4_Definition2Product | _6_SynchronizeDefinition | _7_InitProductDefaults | _8_Execute | ForceDefinitionDefaultRestore | ApplyDefaultInitToDefinition,

        UpdateDefinitionDefaults            = ApplyDefaultInitToDefinition  | _2_CreateProductProxy | _4_Definition2Product | _7_InitProductDefaults,

        WithExecution                       = _8_Execute,
        /// <summary>
        /// The value is 8 + 512 = 520. These two bits appear in no other member, All included.
        /// </summary>
        WithCaching                         = _3_TryDoCacheLookup           | _9_TryDoCacheStore,
        WithSynchronizeDefinition           = ApplyDefaultInitToDefinition  | _6_SynchronizeDefinition,
        ReExecute                           = _2_CreateProductProxy         | _4_Definition2Product | _7_InitProductDefaults | WithExecution,

        /// <summary>
        /// Every step bit except the two cache bits, 3 and 9, plus both modifiers.
        /// </summary>
        All                        = _0_CreateDefinition | _1_DeserializeDefinition | _2_CreateProductProxy | _4_Definition2Product | _5_Construct | _6_SynchronizeDefinition | _7_InitProductDefaults | _8_Execute | ForceDefinitionDefaultRestore | ApplyDefaultInitToDefinition
    }
}
