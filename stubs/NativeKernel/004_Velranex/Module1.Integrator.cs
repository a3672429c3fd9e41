// Native-kernel stand-in (not the project's code): the data being integrated into the permanent
// data (the data integrator of 004): no other data set is loaded here, so no record is offered; a
// record asked for is one zeroed block per kind, code and side. The glass tables keep their
// composition's summary per code.
using System;

internal static unsafe partial class Module1
{
    /// <summary>The codes of the records of the kind that both the current and the integrated data hold.</summary>
    internal static string[] IntegratedData_Codes(string kind) => new string[0];

    /// <summary>The record of the kind and code in the current data, or in the data being integrated.</summary>
    internal static IntPtr IntegratedData_Record(string kind, string code, bool integrated)
    {
        return (IntPtr)NativeHeap.Single("IntegratedData " + kind + " " + code + (integrated ? " integrated" : " current"), 256);
    }
}

internal static unsafe partial class Module1
{
    /// <summary>The composition of the glass table as its summary text.</summary>
    internal static string GlassTable_Summary(string code) => NativeHeap.Get<string>(NativeHeap.Single("GlassTables", 8), code) ?? "";

    /// <summary>Stores the glass table (a new one under the empty code).</summary>
    internal static void GlassTable_Store(string code, string summary) => NativeHeap.Set(NativeHeap.Single("GlassTables", 8), code ?? "", summary ?? "");
}
