// Native-kernel stand-in (not the project's code): the native functions that the 024 wrappers
// call through WN_Valorisation, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class WN_Valorisation
{
    internal static Kernel.dotnet.wrapper.SolarFactorMethod GetSolarFactorMethod(void* a0)
    {
        return default;
    }

    internal static Kernel.dotnet.wrapper.UValueMethod GetUValueMethod(void* a0)
    {
        return default;
    }

    internal static bool? IsUValueActivated(void* a0)
    {
        return default;
    }
}
