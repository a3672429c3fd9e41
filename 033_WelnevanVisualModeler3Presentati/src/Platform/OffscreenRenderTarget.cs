using System.Drawing;
using Welnevan.ProductModeling.Utils;
using Welnevan.VisualModeler3.Presentation.Xna;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
    /// <summary>
    /// A square target of the device's largest texture size that renderings to bitmaps and
    /// textures draw into; a subclass copies what was drawn into the RGBA buffer, rows of the
    /// target's width, from which the viewport's part is handed out. One target serves every
    /// renderer of a device, so offscreen renderings take Lock.
    /// </summary>
    internal abstract class OffscreenRenderTarget : DisposableBase, IRenderTarget
    {
        public static readonly object Lock = new object();

        protected readonly RendererDevice _rendererDevice;
        protected readonly int _maxTex;
        protected byte[] _data;

        protected OffscreenRenderTarget(RendererDevice rendererDevice)
        {
            _rendererDevice = rendererDevice;
            _maxTex = rendererDevice.GraphicsCapabilities.MaxTextureSize;
        }

        protected GraphicsDevice Device => _rendererDevice.GraphicsDevice;

        public abstract void Activate(RenderingContext rc);

        public virtual void Deactivate()
        {
        }

        /// <summary>
        /// Copies what was drawn into _data.
        /// </summary>
        protected abstract void CopyBitmapData(RenderingContext rc);

        public Bitmap GetBitmap(RenderingContext rc)
        {
            ReadBack(rc);
            return XnaConversions.ToBitmap(_data, _maxTex, rc.ViewportWidth, rc.ViewportHeight);
        }

        public Texture2D GetTexture(RenderingContext rc)
        {
            ReadBack(rc);
            var texture = new Texture2D(Device, rc.ViewportWidth, rc.ViewportHeight);
            texture.SetData(ViewportPixels(rc));
            return texture;
        }

        public RenderTarget2D GetCopyOfRenderTarget(RenderingContext rc, DepthFormat depthFormat, RenderTargetUsage usage)
        {
            ReadBack(rc);
            var copy = new RenderTarget2D(Device, rc.ViewportWidth, rc.ViewportHeight, false, SurfaceFormat.Color, depthFormat, 0, usage);
            copy.SetData(ViewportPixels(rc));
            return copy;
        }

        private void ReadBack(RenderingContext rc)
        {
            if (_data == null)
                _data = new byte[_maxTex * _maxTex * 4];
            CopyBitmapData(rc);
        }

        private byte[] ViewportPixels(RenderingContext rc)
        {
            var pixels = new byte[rc.ViewportWidth * rc.ViewportHeight * 4];
            for (int y = 0; y < rc.ViewportHeight; y++)
                System.Array.Copy(_data, y * _maxTex * 4, pixels, y * rc.ViewportWidth * 4, rc.ViewportWidth * 4);
            return pixels;
        }
    }
}
