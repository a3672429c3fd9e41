// Native-kernel stand-in (not the project's code): the native functions that the 024 wrappers
// call through H_LengthPart_Extra, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class H_LengthPart_Extra
{
    internal static void* H_LengthPart_Extra_GetDescription(void* a0)
    {
        return NativeHeap.Member(a0, "H_LengthPart_Extra_GetDescription", 64);
    }

    internal static double H_LengthPart_Extra_GetLength(void* a0)
    {
        return default;
    }

    internal static double H_LengthPart_Extra_GetWeightPerMeter(void* a0)
    {
        return default;
    }
}
