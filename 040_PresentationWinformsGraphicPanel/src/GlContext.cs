/*
 * Drives OpenGL through WGL on the DC that the base class prepared. The constructor creates and
 * activates a rendering context, runs glewInit and loads the framebuffer functions through
 * wglGetProcAddress. When multisampling is on, frames are drawn into an offscreen framebuffer with
 * multisample color and depth renderbuffers, and SwapBuffers blits that framebuffer into the
 * window's back buffer before swapping. The MSAA setter clamps the requested sample count to what
 * the driver allows and rebuilds those buffers. Resize and SetSize rebuild them too, and they make
 * the context current first, because every GL call acts on the context that is current on the
 * thread.
 */
using System;
using System.Runtime.InteropServices;

namespace Presentation.Winforms.GraphicPanel
{
    public class GlContext : Context
    {
        /// <summary>
        /// WGL and GL 1.1 functions are imported from opengl32 directly; the framebuffer functions
        /// are not exported there and are fetched at run time instead.
        /// </summary>
        [DllImport("opengl32.dll")]
        private static extern IntPtr wglCreateContext(IntPtr hdc);
        [DllImport("opengl32.dll")]
        private static extern bool wglDeleteContext(IntPtr hdc);
        [DllImport("opengl32.dll")]
        private static extern bool wglMakeCurrent(IntPtr hdc, IntPtr hglrc);
        [DllImport("opengl32.dll")]
        private static extern void glViewport(int x, int y, int w, int h);
        [DllImport("glew32.dll")]
        private static extern uint glewInit();
        /// <summary>
        /// Returns the address of a newer GL function for the context current on the calling
        /// thread, or zero if the function is not found.
        /// </summary>
        [DllImport("opengl32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern IntPtr wglGetProcAddress(string lpszProc);

        #region Buffers
        /// <summary>
        /// Delegate signatures that match the GL prototypes, so the pointers from wglGetProcAddress
        /// can be called from managed code.
        /// </summary>
        public delegate void glGenFramebuffersDelegate(int n, ref uint framebuffers);
        public delegate void glBindFramebufferDelegate(uint target, uint framebuffer);
        public delegate void glDeleteFramebuffersDelegate(int n, ref uint framebuffers);
        public delegate void glGenRenderbuffersDelegate(int n, ref uint renderbuffers);
        public delegate void glBindRenderbufferDelegate(uint target, uint renderbuffer);
        public delegate void glDeleteRenderbuffersDelegate(int n, ref uint renderbuffers);
        public delegate void glRenderbufferStorageMultisampleDelegate(uint target, int samples, uint internalformat, int width, int height);
        public delegate void glFramebufferRenderbufferDelegate(uint target, uint attachment, uint renderbuffertarget, uint renderbuffer);
        public delegate void glRenderbufferStorageDelegate(uint target, uint internalformat, int width, int height);
        public delegate void glBlitFramebufferDelegate(int srcX0, int srcY0, int srcX1, int srcY1, int dstX0, int dstY0, int dstX1, int dstY1, uint mask, uint filter);

        /// <summary>
        /// Set by LoadGLFunctions and null before it runs, so no buffer method can work until the
        /// constructor has loaded them.
        /// </summary>
        private glGenFramebuffersDelegate glGenFramebuffers;
        private glBindFramebufferDelegate glBindFramebuffer;
        private glDeleteFramebuffersDelegate glDeleteFramebuffers;
        private glGenRenderbuffersDelegate glGenRenderbuffers;
        private glBindRenderbufferDelegate glBindRenderbuffer;
        private glDeleteRenderbuffersDelegate glDeleteRenderbuffers;
        private glRenderbufferStorageMultisampleDelegate glRenderbufferStorageMultisample;
        private glFramebufferRenderbufferDelegate glFramebufferRenderbuffer;
        private glRenderbufferStorageDelegate glRenderbufferStorage;
        private glBlitFramebufferDelegate glBlitFramebuffer;
        #endregion
        #region DLLImports
        [DllImport("opengl32.dll")]
        private static extern void glClear(uint mask);
        [DllImport("opengl32.dll")]
        private static extern void glClearColor(float r, float g, float b, float a);
        [DllImport("opengl32.dll", CharSet = CharSet.Ansi)]
        private static extern void glGetIntegerv(uint pname, ref int param);
        [DllImport("opengl32.dll", CharSet = CharSet.Ansi)]
        private static extern void glEnable(uint cap);
        [DllImport("opengl32.dll", CharSet = CharSet.Ansi)]
        private static extern void glLineStipple(int factor, UInt16 pattern);
        #endregion

        /// <summary>
        /// Handle of the WGL rendering context; the constructor, MakeCurrent, Resize and SetSize
        /// make it current on mHDC.
        /// </summary>
        public IntPtr mHGLRC;
        /// <summary>
        /// Names of the offscreen framebuffer and its color and depth renderbuffers; UpdateBuffers
        /// deletes and regenerates them, so any copy of an old name goes stale.
        /// </summary>
        private uint mFBO;
        private uint mColorBuffer;
        private uint mDepthBuffer;
        private AALevel mMSAA;

        public AALevel MSAA
        {
            get { return mMSAA; }
            set
            {
                // Clamps the request to the limit of whatever context is current: a requested 16
                // with GL_MAX_SAMPLES of 8 halves once to 8. With GL_MAX_SAMPLES of 0 it halves
                // down to 1, which is stored as the value 0 and turns the offscreen framebuffer
                // off.
                int maxSamples = 0;
                glGetIntegerv(GL_MAX_SAMPLES, ref maxSamples);
                int samples = (int)value;
                for (; samples > maxSamples && samples > 1; samples /= 2);
                mMSAA = (AALevel)(samples == 1 ? 0 : samples);

                // Runs even when the level is unchanged; without multisampling it only resets the
                // viewport.
                UpdateBuffers();
            }
        }

        public GlContext(IntPtr hwnd, int width, int height)
            : this(hwnd, width, height, AALevel.x8)
        {

        }

        /// <summary>
        /// Standard OpenGL enum values for the framebuffer, renderbuffer, format, blit and query
        /// arguments used below.
        /// </summary>
        private uint GL_FRAMEBUFFER = 0x8D40;
        private uint GL_RENDERBUFFER = 0x8D41;
        private uint GL_RGBA8 = 0x8058;
        private uint GL_COLOR_ATTACHMENT0 = 0x8CE0;
        private uint GL_DEPTH_COMPONENT24 = 0x81A6;
        private uint GL_DEPTH_ATTACHMENT = 0x8D00;
        private uint GL_MULTISAMPLE = 0x809D;
        private uint GL_READ_FRAMEBUFFER = 0x8CA8;
        private uint GL_DRAW_FRAMEBUFFER = 0x8CA9;
        private uint GL_COLOR_BUFFER_BIT = 0x00004000;
        private uint GL_NEAREST = 0x2600;
        private uint GL_MAX_SAMPLES = 0x8D57;

        public GlContext(IntPtr hwnd, int width, int height, AALevel msaa)
            : base(hwnd, width, height)
        {
            try
            {
                // Order matters: a context must be current on the DC before glewInit and
                // wglGetProcAddress, and the functions must be loaded before the framebuffer and
                // renderbuffer names are generated.
                mHGLRC = wglCreateContext(mHDC);
                wglMakeCurrent(mHDC, mHGLRC);
                glewInit();

                // If the driver lacks a function, the pointer is zero and
                // GetDelegateForFunctionPointer throws; the catch then marks the context as not
                // loaded.
                LoadGLFunctions();

                glGenFramebuffers(1, ref mFBO);
                glGenRenderbuffers(1, ref mColorBuffer);
                glGenRenderbuffers(1, ref mDepthBuffer);

                // Setting the property clamps the level and, if multisampling stays on, allocates
                // storage for the names just generated.
                MSAA = msaa;
            }
            catch (Exception)
            {
                loaded = false;
            }
        }

        public override void Dispose()
        {
            // The objects are deleted while the context is still current; the context is then
            // unbound from the thread and deleted. A context that failed to load is left alone.
            if (IsLoaded)
            {
                glDeleteRenderbuffers(1, ref mDepthBuffer);
                glDeleteRenderbuffers(1, ref mColorBuffer);
                glDeleteFramebuffers(1, ref mFBO);
                wglMakeCurrent(IntPtr.Zero, IntPtr.Zero);
                wglDeleteContext(mHGLRC);
            }
        }

        protected void LoadGLFunctions()
        {
            glGenFramebuffers = Marshal.GetDelegateForFunctionPointer<glGenFramebuffersDelegate>(wglGetProcAddress("glGenFramebuffers"));
            glBindFramebuffer = Marshal.GetDelegateForFunctionPointer<glBindFramebufferDelegate>(wglGetProcAddress("glBindFramebuffer"));
            glDeleteFramebuffers = Marshal.GetDelegateForFunctionPointer<glDeleteFramebuffersDelegate>(wglGetProcAddress("glDeleteFramebuffers"));
            glGenRenderbuffers = Marshal.GetDelegateForFunctionPointer<glGenRenderbuffersDelegate>(wglGetProcAddress("glGenRenderbuffers"));
            glBindRenderbuffer = Marshal.GetDelegateForFunctionPointer<glBindRenderbufferDelegate>(wglGetProcAddress("glBindRenderbuffer"));
            glDeleteRenderbuffers = Marshal.GetDelegateForFunctionPointer<glDeleteRenderbuffersDelegate>(wglGetProcAddress("glDeleteRenderbuffers"));
            glRenderbufferStorageMultisample = Marshal.GetDelegateForFunctionPointer<glRenderbufferStorageMultisampleDelegate>(wglGetProcAddress("glRenderbufferStorageMultisample"));
            glFramebufferRenderbuffer = Marshal.GetDelegateForFunctionPointer<glFramebufferRenderbufferDelegate>(wglGetProcAddress("glFramebufferRenderbuffer"));
            glRenderbufferStorage = Marshal.GetDelegateForFunctionPointer<glRenderbufferStorageDelegate>(wglGetProcAddress("glRenderbufferStorage"));
            glBlitFramebuffer = Marshal.GetDelegateForFunctionPointer<glBlitFramebufferDelegate>(wglGetProcAddress("glBlitFramebuffer"));
        }

        /// <summary>
        /// Makes this context current, selects the render target, then clears it to the background
        /// color. With multisampling, the offscreen framebuffer is bound so Render draws into it,
        /// and the line-stipple factor grows with the level: 2 at x4, 3 at x8 and x16, and
        /// unchanged at other nonzero levels. Without multisampling, the window's framebuffer 0 is
        /// bound with factor 1. Any exception from these calls is swallowed.
        /// </summary>
        public override void MakeCurrent()
        {
            try
            {
                wglMakeCurrent(mHDC, mHGLRC);

                if (mMSAA != AALevel.x0)
                {
                    glBindFramebuffer(GL_FRAMEBUFFER, mFBO);
                    glEnable(GL_MULTISAMPLE);
                    switch (mMSAA)
                    {
                        case AALevel.x4:
                            glLineStipple(2, 0x0F0F);
                            break;
                        case AALevel.x8:
                        case AALevel.x16:
                            glLineStipple(3, 0x0F0F);
                            break;
                        default:
                            break;
                    }

                }
                else
                {
                    glLineStipple(1, 0x0F0F);
                    glBindFramebuffer(GL_FRAMEBUFFER, 0);
                }

                glClearColor(r, g, b, 1f);
                glClear(GL_COLOR_BUFFER_BIT | 0x00000100);
            }
            catch (Exception)
            {

            }
        }

        public override void SwapBuffers()
        {
            // With multisampling, the offscreen image is first resolved into the window's back
            // buffer: a same-size blit from the multisample read framebuffer to framebuffer 0.
            if (mMSAA != AALevel.x0)
            {
                glBindFramebuffer(GL_READ_FRAMEBUFFER, mFBO);
                glBindFramebuffer(GL_DRAW_FRAMEBUFFER, 0);
                glBlitFramebuffer(0, 0, mWidth, mHeight, 0, 0, mWidth, mHeight, GL_COLOR_BUFFER_BIT, GL_NEAREST);
            }

            // The IntPtr argument selects the inherited gdi32 import, not this method.
            SwapBuffers(mHDC);
        }

        public override void Resize(object sender)
        {
            base.Resize(sender);
            // The buffer calls act on whichever context is current, so this one is activated
            // first; the base call has already clamped the new size.
            wglMakeCurrent(mHDC, mHGLRC);
            UpdateBuffers();
        }

        public override void SetSize(int width, int height)
        {
            base.SetSize(width, height);
            wglMakeCurrent(mHDC, mHGLRC);
            UpdateBuffers();
        }

        /// <summary>
        /// Binds framebuffer 0 so the framebuffer being deleted is not in use. It then regenerates
        /// the framebuffer and both renderbuffers, allocates RGBA8 color and 24-bit depth storage
        /// at mMSAA samples and the current size, attaches them and leaves the framebuffer bound.
        /// The viewport is reset in every case, e.g. to 0, 0, 800, 600 for an 800×600 panel.
        /// </summary>
        private void UpdateBuffers()
        {
            if (mMSAA != AALevel.x0)
            {
                glBindFramebuffer(GL_FRAMEBUFFER, 0);
                glDeleteRenderbuffers(1, ref mDepthBuffer);
                glDeleteRenderbuffers(1, ref mColorBuffer);
                glDeleteFramebuffers(1, ref mFBO);
                glGenFramebuffers(1, ref mFBO);
                glGenRenderbuffers(1, ref mColorBuffer);
                glGenRenderbuffers(1, ref mDepthBuffer);
                glBindFramebuffer(GL_FRAMEBUFFER, mFBO);
                glBindRenderbuffer(GL_RENDERBUFFER, mColorBuffer);
                // The numeric value of mMSAA is passed as the sample count, so each AALevel value
                // must equal its number of samples.
                glRenderbufferStorageMultisample(GL_RENDERBUFFER, (int)mMSAA, GL_RGBA8, mWidth, mHeight);
                glFramebufferRenderbuffer(GL_FRAMEBUFFER, GL_COLOR_ATTACHMENT0, GL_RENDERBUFFER, mColorBuffer);
                glBindRenderbuffer(GL_RENDERBUFFER, mDepthBuffer);
                glRenderbufferStorageMultisample(GL_RENDERBUFFER, (int)mMSAA, GL_DEPTH_COMPONENT24, mWidth, mHeight);
                glFramebufferRenderbuffer(GL_FRAMEBUFFER, GL_DEPTH_ATTACHMENT, GL_RENDERBUFFER, mDepthBuffer);
            }

            glViewport(0, 0, mWidth, mHeight);
        }

    }
}
