// OpenTK stand-in (stubs/OpenTK): window information and the WGL calls 033 makes. No pixel format or context is
// created: WGL answers that none is available.
using System;

namespace OpenTK.Platform
{
    public interface IWindowInfo : IDisposable
    {
    }
}

namespace OpenTK.Platform.Windows
{
    public class WinWindowInfo : IWindowInfo
    {
        public WinWindowInfo(IntPtr handle, WinWindowInfo parent) { }

        public void Dispose() { }
    }

    public struct PixelFormatDescriptor
    {
        public byte RedBits, GreenBits, BlueBits, AlphaBits;
        public int Flags;
    }

    public static class API
    {
        public static readonly short PixelFormatDescriptorSize = 40;
    }

    public static class Wgl
    {
        public static void LoadAll() { }

        /// <summary>0: no pixel format is available.</summary>
        public static int DescribePixelFormat(IntPtr hdc, int format, int size, ref PixelFormatDescriptor pfd) => 0;

        public static int ChoosePixelFormat(IntPtr hdc, ref PixelFormatDescriptor pfd) => 0;
        public static bool SetPixelFormat(IntPtr hdc, int format, ref PixelFormatDescriptor pfd) => false;
        public static IntPtr CreateContext(IntPtr hdc) => IntPtr.Zero;
    }
}
