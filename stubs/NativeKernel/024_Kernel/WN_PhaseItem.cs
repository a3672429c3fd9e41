// Native-kernel stand-in (not the project's code): the native functions that the 024 wrappers
// call through WN_PhaseItem, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class WN_PhaseItem
{
    internal static void Destroy(H_PhaseItem* a0)
    {
        NativeHeap.Destroy(a0);
    }

    internal static void* GetDesignation(H_PhaseItem* a0)
    {
        return NativeHeap.Member(a0, "GetDesignation", 64);
    }

    internal static int GetID(H_PhaseItem* a0)
    {
        return default;
    }

    internal static void* GetNumber(H_PhaseItem* a0)
    {
        return NativeHeap.Member(a0, "GetNumber", 64);
    }

    internal static void* GetRemark(H_PhaseItem* a0)
    {
        return NativeHeap.Member(a0, "GetRemark", 64);
    }
}
