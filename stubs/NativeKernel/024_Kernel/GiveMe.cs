// Native-kernel stand-in (not the project's code): the native functions that the 024 wrappers
// call through GiveMe, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class GiveMe
{
    internal static char* stdwstring_Access_Property3(void* a0)
    {
        return null;
    }
}
