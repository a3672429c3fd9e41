// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): textures and render targets. An image stream is read with
// System.Drawing for its size; render targets keep their size. Nothing is uploaded or drawn.
using System.Drawing;
using System.IO;

namespace Microsoft.Xna.Framework.Graphics
{
    public abstract class Texture : GraphicsResource
    {
        protected Texture(GraphicsDevice device) : base(device) { }
    }

    public class Texture2D : Texture
    {
        protected Texture2D(GraphicsDevice device, int width, int height) : base(device)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        public static Texture2D FromStream(GraphicsDevice device, Stream stream)
        {
            using (var image = Image.FromStream(stream))
                return new Texture2D(device, image.Width, image.Height);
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
