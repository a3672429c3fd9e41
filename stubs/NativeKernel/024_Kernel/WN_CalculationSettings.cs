// Native-kernel stand-in (not the project's code): the native functions that the 024 wrappers
// call through WN_CalculationSettings, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class WN_CalculationSettings
{
    internal static bool IsCumulateFireResistantStrips(void* a0)
    {
        return default;
    }

    internal static bool IsCumulateGaskets(void* a0)
    {
        return default;
    }

    internal static bool IsCumulateThermalBreak(void* a0)
    {
        return default;
    }
}
