// OpenTK stand-in (stubs/OpenTK): the GL entry points 033 calls. No OpenGL is driven: names are handed out and
// deleted, the context reports OpenGL 2.1 with no extensions, no error is ever pending, and images read back blank.
using System;
using System.Threading;

namespace OpenTK.Graphics.OpenGL
{
    public static class GL
    {
        private static int _lastName;

        /// <summary>A new texture name, never 0.</summary>
        public static int GenTexture() => Interlocked.Increment(ref _lastName);
        public static void DeleteTexture(int texture) { }
        public static void BindTexture(TextureTarget target, int texture) { }
        public static void TexParameter(TextureTarget target, TextureParameterName name, int value) { }

        public static void TexImage2D(TextureTarget target, int level, PixelInternalFormat internalFormat, int width,
            int height, int border, PixelFormat format, PixelType type, IntPtr pixels) { }

        /// <summary>Leaves <paramref name="pixels"/> as it is: nothing was drawn.</summary>
        public static void GetTexImage<T>(TextureTarget target, int level, PixelFormat format, PixelType type, T[] pixels)
            where T : struct { }

        public static ErrorCode GetError() => ErrorCode.NoError;

        public static string GetString(StringName name) => name == StringName.Version ? "2.1" : "";

        public static void GetInteger(GetPName name, out int value)
        {
            value = name == GetPName.MaxTextureSize ? 2048 : 0;
        }

        public static void Viewport(int x, int y, int width, int height) { }
    }
}
