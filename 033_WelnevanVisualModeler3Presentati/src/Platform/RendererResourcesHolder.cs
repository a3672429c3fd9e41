using System.Collections.Generic;
using Welnevan.ProductModeling.Utils;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;
using Welnevan.VisualModeler3.Presentation.Xna;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
    /// <summary>
    /// The graphics resources a device makes once and its renderers share: the effects by
    /// renderable kind, the post effects, the render targets, the sprite batch, the fonts and the
    /// meshes on the device. A renderer copies the references from its device, and drops them on
    /// disposal without disposing them: the device does.
    /// </summary>
    internal abstract class RendererResourcesHolder : DisposableBase
    {
        internal Dictionary<RenderableType, IEffect> _effects;
        internal SpriteBatchEffect _spriteBatchEffect;
        internal SpriteBatch _spriteBitch;
        internal EdgeHighlightEffect _edgeHighlightEffect;
        internal StencilEffect _stencilEffect;
        internal CombineTextureWithColorEffect _combineWithColorEffect;
        internal CombineTextureWithTextureEffect _combineWithTextureEffect;
        internal ShadowMapEffect _shadowMapEffect;
        internal GaussianBlurEffect _blurEffect;

        internal OffscreenRenderTarget _offscreenRenderTarget;
        internal RenderTarget2D _edgeDetectionRT;
        internal DefaultRenderTarget _defaultRenderTarget;

        internal Dictionary<string, SpriteFont> _fontCache;
        internal RSContentManager _contentManager;

        /// <summary>
        /// Meshes on the device, by the parameters (or the mesh) they were made from.
        /// </summary>
        internal Dictionary<object, GPUMesh3D> _gpuMeshes = new Dictionary<object, GPUMesh3D>();

        protected void CopyResourcesFrom(RendererResourcesHolder other)
        {
            _effects = other._effects;
            _spriteBatchEffect = other._spriteBatchEffect;
            _spriteBitch = other._spriteBitch;
            _edgeHighlightEffect = other._edgeHighlightEffect;
            _stencilEffect = other._stencilEffect;
            _combineWithColorEffect = other._combineWithColorEffect;
            _combineWithTextureEffect = other._combineWithTextureEffect;
            _shadowMapEffect = other._shadowMapEffect;
            _blurEffect = other._blurEffect;
            _offscreenRenderTarget = other._offscreenRenderTarget;
            _edgeDetectionRT = other._edgeDetectionRT;
            _defaultRenderTarget = other._defaultRenderTarget;
            _fontCache = other._fontCache;
            _contentManager = other._contentManager;
            _gpuMeshes = other._gpuMeshes;
        }

        protected void SetNullReferences()
        {
            _effects = null;
            _spriteBatchEffect = null;
            _spriteBitch = null;
            _edgeHighlightEffect = null;
            _stencilEffect = null;
            _combineWithColorEffect = null;
            _combineWithTextureEffect = null;
            _shadowMapEffect = null;
            _blurEffect = null;
            _offscreenRenderTarget = null;
            _edgeDetectionRT = null;
            _defaultRenderTarget = null;
            _fontCache = null;
            _contentManager = null;
            _gpuMeshes = null;
        }

        /// <summary>
        /// The sprite font of that id (e.g. "Arial12"), loaded once from the content.
        /// </summary>
        internal SpriteFont GetFont(string fontId)
        {
            lock (_fontCache)
            {
                SpriteFont font;
                if (!_fontCache.TryGetValue(fontId, out font))
                {
                    font = _contentManager.Load<SpriteFont>(fontId);
                    _fontCache.Add(fontId, font);
                }
                return font;
            }
        }
    }
}
