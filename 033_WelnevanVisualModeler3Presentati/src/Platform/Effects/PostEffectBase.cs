/*
 * Provides full-screen post-processing effects: a base class loads a named effect from
 * EffectCache, holds the source texture and draws its first pass over a screen quad, and two
 * subclasses add their own shader parameters. Process saves the blend, depth and rasterizer
 * states, draws with opaque blending and no culling, and then restores them. One subclass tints
 * the source with a colour; the other combines a foreground texture with a background texture, a
 * mask and a global alpha, and can switch between a fixed-aspect quad with a camera transform and
 * a plain full-screen quad.
 */
using Welnevan.VisualModeler3.Presentation.Xna;
using Microsoft.Xna.Framework.Graphics;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;
using Microsoft.Xna.Framework;
using Texture2D = Microsoft.Xna.Framework.Graphics.Texture2D;

namespace Welnevan.VisualModeler3.Presentation.Platform.Effects
{
	internal abstract class PostEffectBase : DisposableBase
    {
        protected Texture2D _sourceTexture;
        protected Effect _effect;
        protected GraphicsDevice _device;

        /// <summary>
        /// Read by the base constructor before any subclass constructor runs, so an override must
        /// return a value that does not depend on subclass fields.
        /// </summary>
        public abstract string EffectName { get; }

        /// <summary>
        /// Represents the full-screen quad onto which the effect output is rendered
        /// </summary>
        public FullScreenQuad ScreenQuad { get; protected set; }

        public Texture2D SourceTexture
        {
            get { return _sourceTexture; }
            set
            {
                _sourceTexture = value;
                // Written straight to the shader; Process draws with whatever was set last.
                _effect.Parameters["sourceTex"].SetValue(_sourceTexture);
            }
        }

        protected PostEffectBase(GraphicsDevice graphicsDevice)
        {
            _device = graphicsDevice;
            _effect = CreateEffect();
            ScreenQuad = new FullScreenQuad(_device, true);
        }

        private Effect CreateEffect()
        {
            return EffectCache.GetEffect(EffectName, _device);
        }

        public void Process()
        {
            var previousBS = _device.BlendState;
            var previousRS = _device.RasterizerState;
            var previousDSS = _device.DepthStencilState;

            _device.BlendState = BlendState.Opaque;
            _device.DepthStencilState = DepthStencilState.Default;
            _device.RasterizerState = RasterizerState.CullNone;

            // Only the first pass of the current technique is applied, so effects drawn here are
            // single-pass.
            _effect.CurrentTechnique.Passes[0].Apply();
            ScreenQuad.Render();

            _device.BlendState = previousBS;
            _device.DepthStencilState = previousDSS;
            _device.RasterizerState = previousRS;
        }

        protected override void DisposeManaged()
        {
            _effect?.Dispose();
            ScreenQuad.Dispose();
        }
    }

	class CombineTextureWithColorEffect : PostEffectBase
    {
        private Vect3F _mixColor;

        public override string EffectName
        {
            get { return "CombineTextureWithColor"; }
        }

        public Vect3F MixColor
        {
            get { return _mixColor; }
            set
            {
                _mixColor = value;
                // Alpha is fixed at 1; the default zero colour is opaque black.
                _effect.Parameters["mixColor"].SetValue(CC.ToXna(new Vect4F(_mixColor, 1.0F)));
            }
        }

        public CombineTextureWithColorEffect(GraphicsDevice graphicsDevice) : base(graphicsDevice)
        {
            MixColor = Vect3F.Zero;
        }
    }

	class CombineTextureWithTextureEffect : PostEffectBase
    {
        Texture2D _backgroundTexture;
        Texture2D _maskTexture;
        Matrix _viewProjMatrix;
        float _globalAlpha;
        private readonly FullScreenQuad _fullScreenQuad;
        private readonly FixedAspectRatioQuad _fixedARQuad;

        public override string EffectName
        {
            get { return "CombineTextureWithTexture"; }
        }

        public Texture2D BackgroundTexture
        {
            get { return _backgroundTexture; }
            set
            {
                _backgroundTexture = value;
                // Updates the fixed-aspect quad whichever render mode is active. Setting a null
                // texture throws here.
                _effect.Parameters["backgroundTex"].SetValue(_backgroundTexture);
                // Width over height, e.g. 1920 by 1080 gives about 1.78, so the quad keeps the
                // background's proportions.
                _fixedARQuad.AspectRatio = ((float)_backgroundTexture.Width) / _backgroundTexture.Height;
            }
        }

        public Texture2D ForegroundTexture
        {
            get { return SourceTexture; }
            set
            {
                SourceTexture = value;
                // A null foreground still clears sourceTex but leaves blurRadius at its last
                // value.
                if (value != null)
                {
                    // A radius of 2.14 texels expressed in texture coordinates, e.g. 0.00214 for a
                    // width of 1000.
                    _effect.Parameters["blurRadius"].SetValue(new Vector2(2.14f / value.Width, 2.14f / value.Height));
                }
            }
        }

        public Texture2D MaskTexture
        {
            get { return _maskTexture; }
            set
            {
                _maskTexture = value;
                _effect.Parameters["maskTex"].SetValue(_maskTexture);
            }
        }

        public float GlobalAlpha
        {
            get { return _globalAlpha; }
            set
            {
                _globalAlpha = value;
                _effect.Parameters["globalAlpha"].SetValue(_globalAlpha);
            }
        }

        public CombineTextureWithTextureEffect(GraphicsDevice graphicsDevice) : base(graphicsDevice)
        {
            // Keeps the quad made by the base constructor, since SetRenderMode replaces ScreenQuad
            // and needs it to switch back.
            _fullScreenQuad = ScreenQuad;
            _fixedARQuad = new FixedAspectRatioQuad(graphicsDevice, 1.0F);
            // Starts in camera mode: Default technique and the fixed-aspect quad.
            SetRenderMode(true);
        }

        public void SetViewProj(ICamera camera)
        {
            var viewMatrix = CC.ToXna(camera.ViewMatrix);
            var projMatrix = CC.ToXna(camera.ProjectionMatrix);
            Matrix.Multiply(ref viewMatrix, ref projMatrix, out _viewProjMatrix);
            _effect.Parameters["viewProjTransform"].SetValue(_viewProjMatrix);
        }

        public void SetRenderMode(bool applyViewProj)
        {
            // Technique and quad change together: true selects Default with the fixed-aspect quad,
            // false selects Offscreen with the full-screen quad, and Process then draws with that
            // pair.
            _effect.CurrentTechnique = applyViewProj ? _effect.Techniques["Default"] : _effect.Techniques["Offscreen"];
            ScreenQuad = applyViewProj ? _fixedARQuad : _fullScreenQuad;
        }

    }
}
