// Native-kernel stand-in (not the project's code): the native scene graph nodes that the
// Kernel.dotnet.SceneGraph wrappers point to, opaque as the wrappers use them.
using System.Runtime.CompilerServices;

namespace SceneGraph
{
    [NativeCppClass]
    public struct Camera { }

    [NativeCppClass]
    public struct GraphElement { }

    [NativeCppClass]
    public struct ImageLabel { }

    [NativeCppClass]
    public struct Infill { }

    [NativeCppClass]
    public struct Label { }

    [NativeCppClass]
    public struct Line { }

    [NativeCppClass]
    public struct Mesh { }

    [NativeCppClass]
    public struct Polyline { }

    [NativeCppClass]
    public struct Pyramid { }

    [NativeCppClass]
    public struct SGLineGroup { }

    [NativeCppClass]
    public struct SGPolygon { }

    [NativeCppClass]
    public struct SGShape { }

    [NativeCppClass]
    public struct Scene { }

    [NativeCppClass]
    public struct Sphere { }

    [NativeCppClass]
    public struct Texture { }
}
