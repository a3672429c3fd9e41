// Native-kernel stand-in (not the project's code): the native objects that 022 holds by
// pointer. The 3-D preview (CView3D, CModel) is an OpenGL renderer: a plain stand-in that
// draws nothing.
using System.Runtime.InteropServices;
using WindLoad;

namespace velranex_cpp_wrapper_generated_types
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct H_IModuleProvider
    {
        public WindLoadCountry Country;
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct H_ModuleProviderFactory
    {
    }
}

namespace velranex_cpp_wrapper_generated_exports
{
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct HN_ViewProviderFactory
    {
    }
}

namespace WindLoad
{
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct H_IProperties
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct HWND__
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct CModel
    {
        public void Destruct() { }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal unsafe struct CView3D
    {
        public void DrawModel() { }
        public void Swap() { }
        public void Rotate(float x, float y) { }
        public void WClear() { }
        public void Destory(HWND__* hwnd, bool redraw) { }
        public void setModel(CModel* model) { }
        public void Destruct() { }
    }
}
