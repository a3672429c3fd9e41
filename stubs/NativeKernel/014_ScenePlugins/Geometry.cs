// Native-kernel stand-in (not the project's code): the native geometry that the scene plugins
// hand around, and the namespaces of the native engine's .NET wrappers that they name.
using System.Runtime.InteropServices;

/// <summary>A point of the scene.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct HGM_Point3D
{
    public double x;
    public double y;
    public double z;
}

/// <summary>Where a value field's label stands beside its text box.</summary>
public enum LABEL_POSITION
{
    LEFT,
    RIGHT,
    TOP,
    BOTTOM
}

namespace DotNetInteraction.Geometry
{
    internal static unsafe class HepMath
    {
        /// <summary>Frees a native point (null is allowed).</summary>
        internal static void delete(HGM_Point3D* point)
        {
            NativeHeap.Free(point);
        }
    }
}

namespace HGraphregneDotNet { }
namespace HCadModulePlugins { }
namespace HGM_Point3DWrapper { }
