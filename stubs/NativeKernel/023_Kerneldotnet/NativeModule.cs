// Native-kernel stand-in (not the project's code): the native functions that the 023 wrappers
// call through NativeModule, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class NativeModule
{
    internal static void DestroyNativeBlock(NativeLayouts.NativeBlock16B* a0)
    {
        NativeHeap.Destroy(a0);
    }
}
