using System.Drawing;
using Welnevan.VisualModeler3.Presentation.Xna;
using Microsoft.Xna.Framework.Graphics;
using Texture2D = Microsoft.Xna.Framework.Graphics.Texture2D;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
    /// <summary>
    /// A texture on the graphics device. Its bitmap is read back from the device when asked for,
    /// unless it was made from one.
    /// </summary>
    internal class GPUTexture : Texture
    {
        public Texture2D Texture2D { get; private set; }

        public GPUTexture(Texture2D texture2D)
        {
            Texture2D = texture2D;
        }

        public GPUTexture(Texture2D texture2D, Bitmap bitmap)
            : this(texture2D)
        {
            Bitmap = bitmap;
        }

        public override int Width => Texture2D.Width;
        public override int Height => Texture2D.Height;

        /// <summary>
        /// A copy on the same device: into a render target (which can be drawn on) made with the
        /// options, or into a plain texture with the source's pixels.
        /// </summary>
        public static void CopyTextureData(Texture2D source, out Texture2D result, bool asRenderTarget, TextureCopyOptions options)
        {
            var pixels = new byte[source.Width * source.Height * 4];
            source.GetData(pixels);
            result = asRenderTarget
                ? new RenderTarget2D(source.GraphicsDevice, source.Width, source.Height, false, SurfaceFormat.Color,
                    options.DepthFormat, options.MultiSampleCount, options.RenderTargetUsage)
                : new Texture2D(source.GraphicsDevice, source.Width, source.Height);
            result.SetData(pixels);
        }

        protected override void RecreateBitmap()
        {
            Bitmap = XnaConversions.ToBitmap(Texture2D);
        }

        protected override Texture Clone()
        {
            Texture2D copy;
            CopyTextureData(Texture2D, out copy, Texture2D is RenderTarget2D,
                new TextureCopyOptions(DepthFormat.None, 0, RenderTargetUsage.PreserveContents));
            return new GPUTexture(copy);
        }

        protected override void DisposeManaged()
        {
            Texture2D?.Dispose();
            Texture2D = null;
            base.DisposeManaged();
        }
    }
}
