
/*
 * Adapts the renderer's combine-with-texture effect to ICombineTexturesEffect. Every write-only
 * property and SetRenderMode forwards straight to _renderer._combineWithTextureEffect, so the
 * proxy holds no state beyond the renderer reference.
 */
namespace Welnevan.VisualModeler3.Presentation.Platform.Effects
{
    internal class CompositeEffectProxy : ICombineTexturesEffect
    {
        private readonly RendererBase _renderer;

        public CompositeEffectProxy(RendererBase renderer)
        {
            _renderer = renderer;
        }

        public Texture Background
        {
            // A null value, or one that is not a GPUTexture, falls back to the renderer's own
            // background texture.
            set { _renderer._combineWithTextureEffect.BackgroundTexture = (value as GPUTexture)?.Texture2D ?? _renderer._backgroundTexture; }
        }

        public Texture Foreground
        {
            // Same fallback as Background, but to the renderer's top texture.
            set { _renderer._combineWithTextureEffect.ForegroundTexture = (value as GPUTexture)?.Texture2D ?? _renderer._topTexture; }
        }

        public Texture Mask
        {
            // No fallback here: the value must be a GPUTexture for the cast to succeed.
            set { _renderer._combineWithTextureEffect.MaskTexture = ((GPUTexture) value).Texture2D; }
        }

        public float ForegroundAlpha
        {
            set { _renderer._combineWithTextureEffect.GlobalAlpha = value; }
        }

        public void SetRenderMode(bool applyViewProj)
        {
            _renderer._combineWithTextureEffect.SetRenderMode(applyViewProj);
        }
    }
}
