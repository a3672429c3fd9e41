/*
 * Names three creation depths as aliases of CreationActivities values: 21, then 181, then 181 plus
 * the Execute bit (256), which is 437.
 */
using System;
using Welnevan.ProductModeling;

namespace Welnevan.ProductModeling
{
    [Flags]
    public enum CreationLevel : ulong
    {
        Uninitialized   = CreationActivities.CreateUninitializedProduct,
        ConstructAndInit= CreationActivities.CreateInitalizedProduct,
        Execute         = CreationActivities.CreateInitalizedProduct | CreationActivities.WithExecution,
    };
}
