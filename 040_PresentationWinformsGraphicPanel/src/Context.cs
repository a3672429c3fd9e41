/*
 * Wraps a window's native device context for drawing. The constructor takes the window's DC
 * through user32 and gives it a pixel format through gdi32, and the object keeps the drawing size
 * (at least 1) and a clear color stored as 0–1 floats. The base MakeCurrent and Dispose do
 * nothing, and SwapBuffers presents through gdi32. The Direct3D and OpenGL subclasses override
 * these, and the panel calls MakeCurrent, then its Render handlers, then SwapBuffers for each
 * frame.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Presentation.Winforms.GraphicPanel
{
    public class Context : IDisposable
    {
        [DllImport("gdi32.dll")]
        protected static extern bool SwapBuffers(IntPtr hdc);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        private static extern bool SetPixelFormat(IntPtr hdc, int format, ref PIXELFORMATDESCRIPTOR ppfd);

        [DllImport("gdi32.dll")]
        private static extern int ChoosePixelFormat(IntPtr hdc, ref PIXELFORMATDESCRIPTOR ppfd);

        protected IntPtr mHWND;
        /// <summary>
        /// Public so GlContext can create its OpenGL context on this DC; it stays IntPtr.Zero when
        /// GetDC throws.
        /// </summary>
        public IntPtr mHDC;
        protected int mWidth;
        protected int mHeight;
        /// <summary>
        /// Clear color components in the range 0–1; they stay 0 (black) until BackgroundColor is
        /// set.
        /// </summary>
        protected float r, g, b;
        /// <summary>
        /// Starts true and becomes false only when a setup step throws, here or in a subclass
        /// constructor. A zero DC returned without an exception leaves it true and skips the pixel
        /// format.
        /// </summary>
        protected bool loaded = true;

        public Context(IntPtr hwnd, int width, int height)
        {
            // Clamped so the stored size is at least 1, e.g. a width of 0 or -5 becomes 1; Resize
            // and SetSize clamp the same way.
            mWidth = Math.Max(width, 1);
            mHeight = Math.Max(height, 1);

            mHWND = hwnd;
            // Without the window system's device context (user32 absent, as under Mono) the
            // context is not loaded: it draws nothing.
            try
            {
                mHDC = GetDC(hwnd);
            }
            catch (Exception)
            {
                loaded = false;
            }

            if (mHDC != IntPtr.Zero)
            {
                setPixelFormat(mHDC);
            }
        }
        public Color BackgroundColor
        {
            set
            {
                // Each byte channel maps to 0–1, e.g. R = 128 gives 128 / 255 ≈ 0.502; alpha is
                // not kept.
                r = value.R / 255f;
                g = value.G / 255f;
                b = value.B / 255f;
            }
        }
        /// <summary>
        /// The finalizer releases the device context taken in the constructor, if one was; Dispose
        /// never does, so the DC stays held until collection.
        /// </summary>
        ~Context()
        {
            if (mHDC != IntPtr.Zero)
            {
                ReleaseDC(mHWND, mHDC);
            }
        }
        public virtual void SwapBuffers()
        {
            SwapBuffers(mHDC);
        }
        public virtual void MakeCurrent()
        {

        }

        /// <summary>
        /// sender must be a Panel_3D, or the cast throws InvalidCastException; the new size is read
        /// from the panel.
        /// </summary>
        public virtual void Resize(object sender)
        {
            Panel_3D panel = (Panel_3D)sender;
            mWidth = Math.Max(panel.Width, 1);
            mHeight = Math.Max(panel.Height, 1);
        }
        public int GetWidth()
        {
            return mWidth;
        }
        public int GetHeight()
        {
            return mHeight;
        }
        public virtual void SetSize(int width, int height)
        {
            mWidth = Math.Max(width, 1);
            mHeight = Math.Max(height, 1);
        }
        #region Local functions
        /// <summary>
        /// Asks GDI for the supported format closest to this descriptor (24-bit color, 32-bit
        /// depth) and applies that format to the DC. The result of SetPixelFormat is returned, but
        /// the constructor does not use it.
        /// </summary>
        private bool setPixelFormat(IntPtr hdc)
        {
            PIXELFORMATDESCRIPTOR pfd = default(PIXELFORMATDESCRIPTOR);
            pfd.nSize = 40;
            pfd.nVersion = 1;
            pfd.dwFlags = 37u;
            pfd.iPixelType = 0;
            pfd.cColorBits = 24;
            pfd.cRedBits = 0;
            pfd.cRedShift = 0;
            pfd.cGreenBits = 0;
            pfd.cGreenShift = 0;
            pfd.cBlueBits = 0;
            pfd.cBlueShift = 0;
            pfd.cAlphaBits = 0;
            pfd.cAlphaShift = 0;
            pfd.cAccumBits = 0;
            pfd.cAccumRedBits = 0;
            pfd.cAccumGreenBits = 0;
            pfd.cAccumBlueBits = 0;
            pfd.cAccumAlphaBits = 0;
            pfd.cDepthBits = 32;
            pfd.cStencilBits = 0;
            pfd.cAuxBuffers = 0;
            pfd.iLayerType = 0;
            pfd.bReserved = 0;
            pfd.dwLayerMask = 0u;
            pfd.dwVisibleMask = 0u;
            pfd.dwDamageMask = 0u;
            int format = ChoosePixelFormat(hdc, ref pfd);
            return SetPixelFormat(hdc, format, ref pfd);
        }
        #endregion

        public bool IsLoaded
        {
            get { return loaded; }
        }

        public virtual void Dispose()
        {

        }
    }
}
