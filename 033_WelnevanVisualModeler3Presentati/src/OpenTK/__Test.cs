/*
 * Diagnostic helpers that try to obtain a WGL OpenGL context on Windows and log the outcome to the
 * console. WglTest loads a native OpenGL library and wraps the desktop window handle. InitWgl
 * walks the pixel formats of a WinForms control's device context, handing each to TryCreateContext
 * until one yields a context. CreateWinGLContext builds an OpenTK GraphicsContext for a window
 * handle and makes it current.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using OpenTK.Graphics;
using OpenTK.Platform.Windows;

namespace OpenTK
{
    public static class __Test
    {
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern IntPtr LoadLibrary(string libname);

        [DllImport("User32.dll")]
        static extern IntPtr GetDesktopWindow();

        public static void WglTest()
        {
            if (LoadLibrary("opengl32_llvmpipe.dll") == IntPtr.Zero)
                throw new Exception("bad :(");

            var desktopHandle = GetDesktopWindow();
            if (desktopHandle == IntPtr.Zero)
                throw new Exception("megabad :(");

            var info = new WinWindowInfo(desktopHandle, null);
        }

        static IntPtr TryCreateContext(int iPfd, IntPtr hdc)
        {
            var pfd = new PixelFormatDescriptor();
            // Fills pfd from format iPfd; ChoosePixelFormat then returns the device's closest
            // match to that description, which may be a different index.
            Wgl.DescribePixelFormat(hdc, iPfd, API.PixelFormatDescriptorSize, ref pfd);
            Console.WriteLine("RGBA:({0},{1},{2},{3}) Flags: {4}", pfd.RedBits, pfd.GreenBits, pfd.BlueBits, pfd.AlphaBits, pfd.Flags);

            iPfd = Wgl.ChoosePixelFormat(hdc, ref pfd);

            if (Wgl.SetPixelFormat(hdc, iPfd, ref pfd))
            {
                // Reading the last Win32 error before and after CreateContext shows whether that
                // call changed it.
                var preCreateErr = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                var ctx = Wgl.CreateContext(hdc);
                var postCreateErr = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                Console.WriteLine($"ctx:{ctx} err: {preCreateErr} -> {postCreateErr}");

                return ctx;
            }
            return IntPtr.Zero;
        }


        public static void InitWgl(System.Windows.Forms.Control control)
        {
            Wgl.LoadAll();
            var nativeWindow = new NativeWindow();
            // Pauses here when a debugger is attached.
            Debugger.Break();
            using (var g = System.Drawing.Graphics.FromHwnd(control.Handle))
            {
                var hdc = g.GetHdc();
                var pfd = new PixelFormatDescriptor();

                // DescribePixelFormat returns the device's highest pixel format index, and indices
                // start at 1, so the loop covers every format.
                int max = Wgl.DescribePixelFormat(hdc, 1, API.PixelFormatDescriptorSize, ref pfd);
                for (int i = 1; i <= max; i++)
                {
                    var ctx = TryCreateContext(i, hdc);
                    if (ctx != IntPtr.Zero)
                    {
                        Console.WriteLine("JEEEE!" + ctx);
                        return;
                    }
                }
            }
            // Reached only when no pixel format produced a context.
            Console.WriteLine("Foskakakaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa :(:(:(:(:(:((:(:");
        }

        public static IGraphicsContext CreateWinGLContext(IntPtr hWnd)
        {
            Wgl.LoadAll();
            var widInfo = new WinWindowInfo(hWnd, null);
            // Requests a version 2.0 context.
            var ctx = new GraphicsContext(GraphicsMode.CreateSimpleGraphicsMode(), widInfo, 2, 0, GraphicsContextFlags.Default);
            ctx.MakeCurrent(widInfo);
            // Entry points are loaded after MakeCurrent because loading them needs a current
            // context.
            ctx.LoadAll();

            return ctx;
        }
    }
}
