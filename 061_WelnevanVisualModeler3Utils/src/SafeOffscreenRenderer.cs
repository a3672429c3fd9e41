using System.Drawing;
using Welnevan.ProductModeling.Utils;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;

namespace Welnevan.VisualModeler3.Utils
{
    /// <summary>
    /// Renders images of the control's scene offscreen, on the control's device or, when the
    /// settings ask for it, on the software render system; images are kept within the settings'
    /// size limit.
    /// </summary>
    public class SafeOffscreenRenderer : DisposableBase
    {
        private readonly GraphicsControl _control;
        private readonly GraphicsSettings _settings;
        private readonly IRenderer _offscreenRenderer;

        public SafeOffscreenRenderer(GraphicsControl control, GraphicsSettings settings)
        {
            _control = control;
            _settings = settings;
            _offscreenRenderer = settings.SoftwareOffscreenRendering
                ? SoftwareDeviceHolder.GetInstance(settings.DebugLog).Device.CreateRenderer()
                : control.Renderer.CreateEmptyOffscreenRendererOnSameDevice();
        }

        public int ImageSizeLimit
        {
            get { return _settings.ImageSizeLimit; }
        }

        /// <summary>
        /// The control's renderer and the offscreen one; a scene made for them draws in both.
        /// </summary>
        public IRenderer[] AllRenderers
        {
            get { return new[] { _control.Renderer, _offscreenRenderer }; }
        }

        public SafeOffscreenRenderer CreateEmptyOffscreenRenderer(GraphicsControl control)
        {
            return new SafeOffscreenRenderer(control, _settings);
        }

        /// <summary>
        /// Renders the view of the render data; with limitSize, an image larger than the limit is
        /// rendered at the largest size within it, keeping the aspect ratio.
        /// </summary>
        public Bitmap RenderBitmap(IRenderData renderData, bool limitSize = true)
        {
            var size = limitSize ? LimitedSize(renderData.Width, renderData.Height) : new Size(renderData.Width, renderData.Height);
            return _offscreenRenderer.RenderToBitmap(new RenderData(renderData, size.Width, size.Height));
        }

        /// <summary>
        /// Renders the control's current view at the given size.
        /// </summary>
        public Bitmap RenderBitmap(int width, int height)
        {
            return RenderBitmap(new RenderData(_control.Renderer, width, height));
        }

        /// <summary>
        /// The bitmap itself when it is within the limit, else a copy scaled down into it.
        /// </summary>
        public Bitmap ToLimitedBitmap(Bitmap bitmap)
        {
            var size = LimitedSize(bitmap.Width, bitmap.Height);
            return size == bitmap.Size ? bitmap : new Bitmap(bitmap, size);
        }

        private Size LimitedSize(int width, int height)
        {
            int longer = System.Math.Max(width, height);
            if (longer <= ImageSizeLimit)
                return new Size(width, height);
            double scale = (double) ImageSizeLimit / longer;
            return new Size(System.Math.Max(1, (int) (width * scale)), System.Math.Max(1, (int) (height * scale)));
        }

        protected override void DisposeManaged()
        {
            _offscreenRenderer.Dispose();
            base.DisposeManaged();
        }
    }
}
