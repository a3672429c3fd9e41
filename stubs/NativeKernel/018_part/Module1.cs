// Native-kernel stand-in (stubs/NativeKernel/018_part, not the project's code): the native functions and globals
// of module 018 (the triangulator's and the C++ runtime's), with the signatures of their call sites. Nothing calls
// the module from outside; they do the least: the module lock keeps its object, the rest return empty values.
using System;

internal unsafe partial class Module1
{
    private static object lockObject;

    internal static uint __native_dllmain_reason;
    internal static __enative_startup_state __native_startup_state;
    internal static uint __native_vcclrit_reason;
    internal static bool aok;
    internal static bool aom;
    internal static bool aon;
    internal static bool aow;
    internal static int aoo;
    internal static ulong aqv;
    internal static delegate*<void>* aqw;
    internal static delegate*<void>* aqx;

    /// <summary>
    /// The body is empty in this stub, while the C++/CLI runtime's exit callback runs the exit
    /// functions registered for the application domain; here none of them run when the domain
    /// unloads.
    /// </summary>
    internal static void _app_exit_callback()
    {
    }

    internal static void _exit_callback()
    {
    }

    internal static void ate(p2t.Triangle* a0, p2t.Triangle* a1)
    {
    }

    internal static void ath(p2t.Triangle* a0)
    {
    }

    internal static void atk(p2t.Triangle* a0, p2t.Point* a1, p2t.Point* a2)
    {
    }

    internal static p2t.Point* ato(p2t.Triangle* a0, p2t.Point* a1)
    {
        return null;
    }

    internal static p2t.Point* atp(p2t.Triangle* a0, p2t.Point* a1)
    {
        return null;
    }

    internal static p2t.Triangle* atq(p2t.Triangle* a0, p2t.Point* a1)
    {
        return null;
    }

    internal static p2t.Triangle* atr(p2t.Triangle* a0, p2t.Point* a1)
    {
        return null;
    }

    internal static bool ats(p2t.Triangle* a0, p2t.Point* a1)
    {
        return default;
    }

    internal static bool att(p2t.Triangle* a0, p2t.Point* a1)
    {
        return default;
    }

    internal static void atu(p2t.Triangle* a0, p2t.Point* a1, bool a2)
    {
    }

    internal static void atv(p2t.Triangle* a0, p2t.Point* a1, bool a2)
    {
    }

    internal static bool atw(p2t.Triangle* a0, p2t.Point* a1)
    {
        return default;
    }

    internal static bool atx(p2t.Triangle* a0, p2t.Point* a1)
    {
        return default;
    }

    internal static void aty(p2t.Triangle* a0, p2t.Point* a1, bool a2)
    {
    }

    internal static void atz(p2t.Triangle* a0, p2t.Point* a1, bool a2)
    {
    }

    internal static p2t.Edge** avl(std.ay a0, std.ay a1, p2t.Edge** a2, std.dg* a3, std._Nonscalar_ptr_iterator_tag a4)
    {
        return null;
    }

    internal static void awg(p2t.CDT* a0)
    {
    }

    internal static p2t.Point** ayh(std.fg a0, std.fg a1, p2t.Point** a2, std.fl* a3, std._Nonscalar_ptr_iterator_tag a4)
    {
        return null;
    }

    internal static Orientation azb(p2t.Point* a0, p2t.Point* a1, p2t.Point* a2)
    {
        return default;
    }

    internal static void bao(p2t.Sweep* a0)
    {
    }

    internal static p2t.Node** bbv(std.fy a0, std.fy a1, p2t.Node** a2, std.fn* a3, std._Nonscalar_ptr_iterator_tag a4)
    {
        return null;
    }

    internal static void bcn(p2t.SweepContext* a0)
    {
    }

    internal static void bco(long a0)
    {
    }

    internal static void bcq(long a0, p2t.Point* a1)
    {
    }

    internal static void bdd(p2t.SweepContext* a0)
    {
    }

    internal static void bgw(std.fj* a0, std.gb a1, std.gb a2, std.gb a3, std.forward_iterator_tag a4)
    {
    }

    internal static p2t.Triangle** bho(std.ga a0, std.ga a1, p2t.Triangle** a2, std.ft* a3, std._Nonscalar_ptr_iterator_tag a4)
    {
        return null;
    }

    internal static void bjf(std.gk* a0)
    {
    }

    internal static ulong bla(std.he* a0, long a1)
    {
        return default;
    }

    internal static void blg(std.gr* a0, ulong a1, std.gi* a2)
    {
    }

    internal static void blp(std.gr* a0, std.gh a1, ulong a2, std.gi* a3)
    {
    }

    internal static void bnv(std.fh* a0, std.fg a1, std.fz a2, std.fz a3, std.forward_iterator_tag a4)
    {
    }

    internal static void bog(std.gi* a0, ulong a1, std.gi* a2, std.gw* a3, long a4, std._Nonscalar_ptr_iterator_tag a5)
    {
    }

    internal static std.gi* bor(std.gi* a0, std.gi* a1, std.gi* a2, std.gw* a3, long a4, std._Nonscalar_ptr_iterator_tag a5)
    {
        return null;
    }

    internal static p2t.Point** bpl(std.fz a0, std.fz a1, p2t.Point** a2, std.fl* a3, std._Nonscalar_ptr_iterator_tag a4)
    {
        return null;
    }

    internal static void bpm(p2t.Point** a0, p2t.Point** a1, p2t.Point** a2, long a3, long a4)
    {
    }

    internal static bool bqs()
    {
        return default;
    }

    internal static bool bqt()
    {
        return default;
    }

    internal static void bqw()
    {
    }

    internal static void brk(LanguageSupport* a0)
    {
    }

    internal static void brn()
    {
    }

    internal static void bsa(object a0)
    {
        lockObject = a0;
    }

    internal static object bsb()
    {
        return lockObject;
    }

    internal static void bsc()
    {
        lockObject = null;
    }
}
