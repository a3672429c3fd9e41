// Native-kernel stand-in (not the project's code): the native objects of the OpenGL viewer that
// 016 holds by pointer. The camera keeps the viewport, the zoom, the scene point at the centre
// and the view angles; the scene, canvas and fonts belong to the renderer and are opaque.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct HGM_Camera
{
    public int Width;
    public int Height;
    /// <summary>Pixels per scene unit.</summary>
    public double Zoom;
    public double CenterX;
    public double CenterY;
    public double AngleX;
    public double AngleY;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct HGM_Scene
{
    /// <summary>The scene the smart pointer holds: the stand-in scene is that object itself.</summary>
    public HGM_Scene* pointer()
    {
        fixed (HGM_Scene* self = &this) return self;
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct OpenGlScene { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct OpenGlCanvas { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct HGM_Group { }

[StructLayout(LayoutKind.Sequential)]
internal struct HGM_Point3D
{
    public double x;
    public double y;
    public double z;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct HGM_ScenePlugin { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct H_Font { }

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct HDC__ { }

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct HGLRC__ { }

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct HWND__ { }

namespace glm
{
    /// <summary>A point of the scene in two floats (8 bytes).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct bn
    {
        public float x;
        public float y;
    }
}

namespace std
{
    /// <summary>The native list of the scene's plugins.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    public unsafe struct rs
    {
        internal static void clear(rs* list)
        {
            NativeHeap.Items(list).Clear();
        }

        internal static void push_back(rs* list, HGM_ScenePlugin* plugin)
        {
            NativeHeap.Items(list).Add((System.IntPtr)plugin);
        }

        internal static void remove(rs* list, HGM_ScenePlugin* plugin)
        {
            NativeHeap.Items(list).Remove((System.IntPtr)plugin);
        }
    }

    internal static unsafe class rsContainer
    {
        internal static rs* @new()
        {
            return NativeHeap.New<rs>();
        }

        internal static void delete(void* p)
        {
            NativeHeap.Free(p);
        }
    }
}

// The namespaces of the kernel's geometry wrappers that the viewer control names; none of their
// types is used.
namespace Kernel.math { }
namespace Kernel.dotnet.geomentity { }
namespace Kernel.dotnet.geomentity.builders { }
