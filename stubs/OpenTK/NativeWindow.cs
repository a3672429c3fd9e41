// OpenTK stand-in (stubs/OpenTK): the native window the WGL test creates; no window is opened.
namespace OpenTK
{
    public class NativeWindow
    {
    }
}
