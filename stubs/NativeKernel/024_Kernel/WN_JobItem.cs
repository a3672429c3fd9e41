// Native-kernel stand-in (not the project's code): the native functions that the 024 wrappers
// call through WN_JobItem, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class WN_JobItem
{
    internal static void CleanEPD(H_JobItem* a0)
    {
    }

    internal static void* GetCeMarkingCode(H_JobItem* a0)
    {
        return NativeHeap.Member(a0, "GetCeMarkingCode", 64);
    }

    internal static void* GetDesignation(H_JobItem* a0)
    {
        return NativeHeap.Member(a0, "GetDesignation", 64);
    }

    internal static double GetEnforcementPrice(H_JobItem* a0)
    {
        return default;
    }

    internal static void* GetItemNumber(H_JobItem* a0)
    {
        return NativeHeap.Member(a0, "GetItemNumber", 64);
    }

    internal static void* GetJobNumber(H_JobItem* a0)
    {
        return NativeHeap.Member(a0, "GetJobNumber", 64);
    }

    /// <summary>The quantity held for the job item; a new job item is one piece.</summary>
    internal static int GetQuantity(H_JobItem* a0)
    {
        return NativeHeap.Get<int?>(a0, "Quantity") ?? 1;
    }

    internal static double GetSpreadPrice(H_JobItem* a0)
    {
        return default;
    }

    internal static double GetUnitPriceExclTaxes(H_JobItem* a0)
    {
        return default;
    }

    internal static double GetVatPercent(H_JobItem* a0)
    {
        return default;
    }

    internal static bool IsPriceForced(H_JobItem* a0)
    {
        return default;
    }

    internal static bool IsPriceSpread(H_JobItem* a0)
    {
        return default;
    }
}
