/*
 * Holds what every renderer of a device shares and leaves the drawing to subclasses: the size, the
 * camera, the settings and two images that become device textures as soon as they are set. The
 * edge and stencil colours are not stored here. They are read from and written to the effects that
 * RendererResourcesHolder copies in, so those references must be set before the properties are
 * used. The overloads without render data pass the renderer itself into the abstract renderings;
 * the camera setter also makes the renderer its camera's render data. Disposal frees the two
 * textures this class made and then hands on to the base.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Microsoft.Xna.Framework.Graphics;
using Texture2D = Microsoft.Xna.Framework.Graphics.Texture2D;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
    /// <summary>
    /// What every renderer of a device shares: its size, camera, settings and background and top
    /// images, the edge and stencil colours, and the overloads that render the renderer's own
    /// data. A subclass renders.
    /// </summary>
    internal abstract class RendererBase : RendererResourcesHolder, IRenderer
    {
        private Image _backgroundImage;
        private Image _topImage;
        private ICamera _camera;

        internal Texture2D _backgroundTexture;
        internal Texture2D _topTexture;
        internal ICombineTexturesEffect _compositeEffectProxy;

        public RenderSystem UsedRenderSystem { get; protected set; }
        public RendererDevice RendererDevice { get; protected set; }
        public IRendererDevice Device => RendererDevice;

        public int Width { get; protected set; }
        public int Height { get; protected set; }
        /// <summary>
        /// A height of 0 gives 1 instead of dividing by zero; 800 x 600 gives 800 / 600 = 1.333.
        /// </summary>
        public float AspectRatio => Height == 0 ? 1f : (float)Width / Height;

        public GraphicsDevice GraphicsDevice => RendererDevice.GraphicsDevice;
        public GraphicsCapabilities GraphicsCapabilities => RendererDevice.GraphicsCapabilities;

        /// <summary>
        /// The camera belongs to this renderer, which is the canvas it projects onto.
        /// </summary>
        public ICamera Camera
        {
            get { return _camera; }
            set
            {
                // The new camera gets this renderer as its render data, so it projects onto this
                // canvas; a null value only clears the field.
                _camera = value;
                if (_camera != null)
                    _camera.RenderData = this;
            }
        }
        public RenderingSettings RenderingSettings { get; set; }

        /// <summary>
        /// Drawn under the scene; loaded onto the device when set.
        /// </summary>
        public Image BackgroundImage
        {
            get { return _backgroundImage; }
            set
            {
                _backgroundImage = value;
                // The old texture is disposed before the new one is made, so replacing or clearing
                // the image frees its device memory; a null image leaves no texture.
                _backgroundTexture?.Dispose();
                _backgroundTexture = value != null ? TextureFromImage(value) : null;
            }
        }

        /// <summary>
        /// Drawn over the scene; loaded onto the device when set.
        /// </summary>
        public Image TopImage
        {
            get { return _topImage; }
            set
            {
                _topImage = value;
                _topTexture?.Dispose();
                _topTexture = value != null ? TextureFromImage(value) : null;
            }
        }

        public ICombineTexturesEffect CompositeEffect => _compositeEffectProxy;

        /// <summary>
        /// Write-only: the value goes straight to the edge-highlight effect, which other renderers
        /// holding the same effect reference also use.
        /// </summary>
        public EdgeDetectionAlgorithm EdgeDetectionMethod
        {
            set { _edgeHighlightEffect.AlgorithmUsed = value; }
        }

        public Vect3F EdgeHighlightColor
        {
            get { return _edgeHighlightEffect.EdgeHighlightColor; }
            set { _edgeHighlightEffect.EdgeHighlightColor = value; }
        }

        public Vect3F StencilColor
        {
            get { return _stencilEffect.StencilColor; }
            set { _stencilEffect.StencilColor = value; }
        }

        public abstract AABB3F SceneBB { get; }

        /// <summary>
        /// The scene's box, or a unit box around the origin while the scene has none.
        /// </summary>
        public AABB3F SafeSceneBB
        {
            get
            {
                var box = SceneBB;
                // An invalid box is replaced by -1..1 on each axis, so callers always get a box
                // with extent.
                return box.IsValid ? box : new AABB3F(new Vect3F(-1, -1, -1), new Vect3F(1, 1, 1));
            }
        }

        /// <summary>
        /// The back buffer keeps no alpha.
        /// </summary>
        public bool SupportsTransparency => false;

        public abstract IPresentationCommandAcceptor PresentationCommandAcceptor { get; }

        public abstract RayF PickRay(Vect2F screenPosition);
        public abstract void Render();
        public abstract Bitmap RenderToBitmap(IRenderData renderData);
        public abstract Texture RenderToTexture(IRenderData renderData, string desiredTextureUrl);
        public abstract Texture RenderToStencil(IRenderData renderData, string desiredTextureUrl);
        public abstract Texture CombineTextureWithColor(Texture sourceTexture, Vect3F mixColor, IRenderData renderData, string desiredTextureUrl);
        public abstract void CreateSizeDependentResources(int width, int height);
        public abstract void Reset();
        public abstract Vect2F MeasureString(string text, string fontId);
        public abstract void InvalidateShadows();
        public abstract void Paint(Texture brushTexture, Vect2F centerInPixelCoordinates, Vect4F? clearColor = null);
        public abstract void Paint(Texture brushTexture, Math.Geometry.Rectangle destinationRectangleInPixelCoordinates, Vect4F? clearColor = null);

        public Bitmap RenderToBitmap()
        {
            // The renderer is its own render data, so this renders with its own size, camera and
            // settings.
            return RenderToBitmap(this);
        }

        public Texture RenderToTexture(string desiredTextureUrl)
        {
            return RenderToTexture(this, desiredTextureUrl);
        }

        public Texture RenderToStencil(string desiredTextureUrl)
        {
            return RenderToStencil(this, desiredTextureUrl);
        }

        public Texture CombineTextureWithColor(Texture sourceTexture, Vect3F mixColor, string desiredTextureUrl)
        {
            return CombineTextureWithColor(sourceTexture, mixColor, this, desiredTextureUrl);
        }

        /// <summary>
        /// Shadows are drawn when the settings ask for them and the device passed the shadow test.
        /// </summary>
        protected bool NeedRenderShadows(IRenderData renderData)
        {
            // All three must hold; without a shadow-map effect no shadows are drawn, even when the
            // settings and the device allow them.
            return renderData.RenderingSettings.ShadowEnabled && GraphicsCapabilities.CanRenderShadows && _shadowMapEffect != null;
        }

        protected Texture2D TextureFromImage(Image image)
        {
            using (var stream = new MemoryStream())
            {
                // The image is encoded as PNG in memory and decoded by the device; the stream is
                // rewound to 0 first, or FromStream would read from its end.
                image.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                return Texture2D.FromStream(GraphicsDevice, stream);
            }
        }

        protected override void DisposeManaged()
        {
            // Only the two textures this class created are disposed here; the shared effects and
            // targets in the base fields are not.
            _backgroundTexture?.Dispose();
            _topTexture?.Dispose();
            // Nulling the fields keeps a later setter's ?.Dispose from disposing the same texture
            // a second time.
            _backgroundTexture = _topTexture = null;
            base.DisposeManaged();
        }
    }
}
