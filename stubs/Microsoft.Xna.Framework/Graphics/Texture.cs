// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): textures and render targets. An image stream is read with
// System.Drawing into the texture's pixels; a texture keeps the pixels set on it. Nothing is uploaded or drawn.
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Xna.Framework.Graphics
{
    public abstract class Texture : GraphicsResource
    {
        protected Texture(GraphicsDevice device) : base(device) { }
    }

    public class Texture2D : Texture
    {
        private byte[] _pixels;

        public Texture2D(GraphicsDevice device, int width, int height) : base(device)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        /// <summary>Keeps a copy of the data, as bytes.</summary>
        public void SetData<T>(T[] data) where T : struct
        {
            _pixels = new byte[data.Length * Marshal.SizeOf(typeof(T))];
            var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try { Marshal.Copy(handle.AddrOfPinnedObject(), _pixels, 0, _pixels.Length); }
            finally { handle.Free(); }
        }

        /// <summary>Fills <paramref name="data"/> from the data set last (as far as it reaches); all zero when none
        /// was set: nothing is ever drawn into a texture.</summary>
        public void GetData<T>(T[] data) where T : struct
        {
            if (_pixels == null) return;
            var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                Marshal.Copy(_pixels, 0, handle.AddrOfPinnedObject(),
                    Math.Min(_pixels.Length, data.Length * Marshal.SizeOf(typeof(T))));
            }
            finally { handle.Free(); }
        }

        /// <summary>The image's pixels as RGBA bytes.</summary>
        public static Texture2D FromStream(GraphicsDevice device, Stream stream)
        {
            using (var image = new Bitmap(stream))
            {
                var texture = new Texture2D(device, image.Width, image.Height);
                var rgba = new byte[image.Width * image.Height * 4];
                for (int y = 0, i = 0; y < image.Height; y++)
                {
                    for (int x = 0; x < image.Width; x++, i += 4)
                    {
                        var c = image.GetPixel(x, y);
                        rgba[i] = c.R;
                        rgba[i + 1] = c.G;
                        rgba[i + 2] = c.B;
                        rgba[i + 3] = c.A;
                    }
                }
                texture.SetData(rgba);
                return texture;
            }
        }
    }

    public class RenderTarget2D : Texture2D
    {
        public RenderTarget2D(GraphicsDevice device, int width, int height, bool mipMap, SurfaceFormat format,
            DepthFormat depthFormat)
            : this(device, width, height, mipMap, format, depthFormat, 0, RenderTargetUsage.DiscardContents) { }

        public RenderTarget2D(GraphicsDevice device, int width, int height, bool mipMap, SurfaceFormat format,
            DepthFormat depthFormat, int multiSampleCount, RenderTargetUsage usage)
            : base(device, width, height) { }
    }
}
