// Native-kernel stand-in (not the project's code): the C++ runtime state and operator delete as
// the Module1 glue and wrappers of Kernel.dotnet.cli.ReportGenerator use them.
internal unsafe partial class Module1
{
    internal static bool htv;

    internal static delegate*<void>* mvb;

    internal static delegate*<void>* mvf;

    internal static ulong mvc;

    internal static void delete(void* p, ulong size)
    {
        NativeHeap.Free(p);
    }

    /// <summary>Placement delete: frees nothing.</summary>
    internal static void delete(void* p, void* place)
    {
    }

    /// <summary>Registers a function to run at unload; the stand-in's statics need no cleanup.</summary>
    internal static void _atexit_m(delegate*<void> function)
    {
    }

    // The module's static destructors, registered with _atexit_m.
    internal static void okh() { }

    internal static void oma() { }

    internal static void ooy() { }

    internal static void orc() { }

    internal static void oyv() { }

    internal static void pak() { }

    internal static void pbz() { }

    internal static void pdv() { }

    internal static void pfq() { }

    internal static void pij() { }

    internal static void pkz() { }

    internal static void pmp() { }

    internal static void pom() { }

    internal static void pqm() { }

    internal static void psj() { }
}

internal static unsafe partial class HN_Memory
{
    internal static void Delete(void* p, ulong size)
    {
        NativeHeap.Free(p);
    }
}

internal static unsafe partial class NativeMethods
{
    internal static void delete(void* p, ulong size)
    {
        NativeHeap.Free(p);
    }
}

internal static unsafe partial class GiveMe
{
    internal static void delete(void* p, ulong size)
    {
        NativeHeap.Free(p);
    }
}
