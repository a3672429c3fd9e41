// Native-kernel stand-in (stubs/NativeKernel/018_part, not the project's code): the native types that the C++/CLI
// module 018 points to. The module reaches into them only by byte offsets, so they are opaque here: the C++
// standard library instantiations (std), the poly2tri triangulator (p2t), the SIMD vectors and the C runtime types.
using System.Runtime.CompilerServices;

namespace std
{
    [NativeCppClass]
    internal struct _Bool_struct { }

    [NativeCppClass]
    internal struct _Container_base0 { }

    [NativeCppClass]
    internal struct _Container_base12 { }

    [NativeCppClass]
    internal struct _Exception_ptr { }

    [NativeCppClass]
    internal struct _Iterator_base0 { }

    [NativeCppClass]
    internal struct _Iterator_base12 { }

    [NativeCppClass]
    internal struct _Nonscalar_ptr_iterator_tag { }

    [NativeCppClass]
    internal struct _Scalar_ptr_iterator_tag { }

    [NativeCppClass]
    internal struct ay { }

    [NativeCppClass]
    internal struct bidirectional_iterator_tag { }

    [NativeCppClass]
    internal struct bt { }

    [NativeCppClass]
    internal struct cd { }

    [NativeCppClass]
    internal struct ck { }

    [NativeCppClass]
    internal struct cn { }

    [NativeCppClass]
    internal struct cv { }

    [NativeCppClass]
    internal struct de { }

    [NativeCppClass]
    internal struct dg { }

    [NativeCppClass]
    internal struct dj { }

    [NativeCppClass]
    internal struct dm { }

    /// <summary>
    /// Empty in this stub, unlike the C++ std::exception, which has virtual members such as what()
    /// and so carries at least a vtable pointer.
    /// </summary>
    [NativeCppClass]
    internal struct exception { }

    [NativeCppClass]
    internal struct fg { }

    [NativeCppClass]
    internal struct fh { }

    [NativeCppClass]
    internal struct fi { }

    [NativeCppClass]
    internal struct fj { }

    [NativeCppClass]
    internal struct fk { }

    [NativeCppClass]
    internal struct fl { }

    [NativeCppClass]
    internal struct fn { }

    [NativeCppClass]
    internal struct forward_iterator_tag { }

    [NativeCppClass]
    internal struct fp { }

    [NativeCppClass]
    internal struct fq { }

    [NativeCppClass]
    internal struct fr { }

    [NativeCppClass]
    internal struct fs { }

    [NativeCppClass]
    internal struct ft { }

    [NativeCppClass]
    internal struct fw { }

    [NativeCppClass]
    internal struct fx
    {
        [NativeCppClass]
        internal struct _Node { }
    }

    [NativeCppClass]
    internal struct fy { }

    [NativeCppClass]
    internal struct fz { }

    [NativeCppClass]
    internal struct ga { }

    [NativeCppClass]
    internal struct gb { }

    [NativeCppClass]
    internal struct gc { }

    [NativeCppClass]
    internal struct gd { }

    [NativeCppClass]
    internal struct gh { }

    [NativeCppClass]
    internal struct gi { }

    [NativeCppClass]
    internal struct gj { }

    [NativeCppClass]
    internal struct gk { }

    [NativeCppClass]
    internal struct gl { }

    [NativeCppClass]
    internal struct gm { }

    [NativeCppClass]
    internal struct gq { }

    [NativeCppClass]
    internal struct gr { }

    [NativeCppClass]
    internal struct gs { }

    [NativeCppClass]
    internal struct gt { }

    [NativeCppClass]
    internal struct gv { }

    [NativeCppClass]
    internal struct gw { }

    [NativeCppClass]
    internal struct gy { }

    [NativeCppClass]
    internal struct hb { }

    [NativeCppClass]
    internal struct hc
    {
        [NativeCppClass]
        internal struct _Node { }
    }

    [NativeCppClass]
    internal struct hd { }

    [NativeCppClass]
    internal struct he { }

    [NativeCppClass]
    internal struct hf { }

    [NativeCppClass]
    internal struct hg { }

    [NativeCppClass]
    internal struct ios_base
    {
        [NativeCppClass]
        internal struct failure { }
    }

    [NativeCppClass]
    internal struct locale
    {
        [NativeCppClass]
        internal struct facet { }
    }

    [NativeCppClass]
    internal struct random_access_iterator_tag { }

    [NativeCppClass]
    internal struct runtime_error { }

    [NativeCppClass]
    internal struct system_error { }

    [NativeCppClass]
    internal struct tr1
    {
        [NativeCppClass]
        internal struct gg { }
    }
}

namespace p2t
{
    [NativeCppClass]
    internal struct AdvancingFront { }

    [NativeCppClass]
    internal struct CDT { }

    [NativeCppClass]
    internal struct Edge { }

    [NativeCppClass]
    internal struct Node { }

    /// <summary>
    /// Empty in this stub, unlike the poly2tri Point, which holds its x and y coordinates as
    /// doubles together with a list of edges.
    /// </summary>
    [NativeCppClass]
    internal struct Point { }

    [NativeCppClass]
    internal struct Sweep { }

    [NativeCppClass]
    internal struct SweepContext { }

    [NativeCppClass]
    internal struct Triangle { }
}

/// <summary>The C++/CLI start-up progress of the module.</summary>
internal static class Progress
{
    internal enum State
    {
        NotStarted,
        Started,
        Finished
    }
}

[NativeCppClass]
internal struct Vect3F { }

[NativeCppClass]
internal struct Vect4 { }

[NativeCppClass]
internal struct Vect4F { }

[NativeCppClass]
internal struct LanguageSupport { }

[NativeCppClass]
internal struct ig { }

[NativeCppClass]
internal struct MethodGuard { }

[NativeCppClass]
internal struct _s__ThrowInfo { }

/// <summary>
/// Empty in this stub, unlike the C runtime ldiv_t, which holds the quotient and remainder of ldiv
/// as two long fields, quot and rem.
/// </summary>
[NativeCppClass]
internal struct _ldiv_t { }

/// <summary>
/// Empty in this stub, unlike the Windows EXCEPTION_POINTERS, which holds a pointer to the
/// exception record and a pointer to the processor context record.
/// </summary>
[NativeCppClass]
internal struct _EXCEPTION_POINTERS { }

namespace f
{
    /// <summary>The module's own namespace, which holds no managed types.</summary>
    internal static class NamespaceMarker
    {
    }
}
