// Native-kernel stand-in (not the project's code): the native functions that the 024 wrappers
// call through HN_StaticConfig, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class HN_StaticConfig
{
    internal static double GetBoundaryConditionAbsolutePosition(H_StaticConfig* a0)
    {
        return default;
    }

    internal static double GetBoundaryConditionRelativePosition(H_StaticConfig* a0)
    {
        return default;
    }

    internal static bool IsBoundaryConditionAbsolute(H_StaticConfig* a0)
    {
        return default;
    }
}
