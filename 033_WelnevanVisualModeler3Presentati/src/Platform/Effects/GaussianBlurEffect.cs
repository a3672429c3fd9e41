/*
 * Blurs a shadow map in place with a separable 7-tap Gaussian. A horizontal pass renders the map
 * into a helper target, and a vertical pass renders the helper back into the map. The weights are
 * computed once into a static array and uploaded at construction; Blur sets only the sampling step
 * for each call. Exceptions from parameter setup and from binding the source texture are caught
 * and ignored.
 */
using System;
using Welnevan.ProductModeling.Utils;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Welnevan.VisualModeler3.Presentation.Platform.Effects
{
    internal class GaussianBlurEffect : DisposableBase
    {
        const int KernelSize = 7;
        const float Sigma=1.6f;
        /// <summary>
        /// Normal density with Sigma 1.6 at the given offset; its constant factor cancels when
        /// GetDistribution1D normalizes the weights.
        /// </summary>
        static float GetWeight(float offset)
        {
            return (float) (1/System.Math.Sqrt(2*System.Math.PI)/Sigma*System.Math.Exp(-offset*offset/2/(Sigma*Sigma)));
        }
        /// <summary>
        /// Offsets run from -3 to 3, because KernelSize / 2 is integer division giving 3. The
        /// weights are symmetric, peak at offset 0 and are scaled so that they sum to 1, which
        /// keeps overall brightness unchanged.
        /// </summary>
        static float[] GetDistribution1D()
        {
            var weights = new float[KernelSize];
            float totalWeight = 0;
            for (int x = 0; x < KernelSize; x++)
            {
                weights[x] = GetWeight(x - KernelSize / 2);
                totalWeight += weights[x];
            }
            var normalization = 1.0f / totalWeight;
            for (int x = 0; x < KernelSize; x++)
            {
                weights[x] *= normalization;
            }
            return weights;
        }
        private readonly GraphicsDevice _device;
        private readonly Effect _effect;
        private readonly FullScreenQuad _quad;
        private readonly RenderTarget2D _helperRenderTarget;
        static readonly float[] GaussianSamples = GetDistribution1D();
        readonly EffectParameter gSourceTexture;
        readonly EffectParameter gSamplingStep;

        public GaussianBlurEffect(RendererDevice rendererDevice)
        {
            // The helper target comes from the same factory the renderer uses for shadow maps, so
            // both passes write the same kind of target.
            _helperRenderTarget = rendererDevice.CreateShadowMapRenderTarget();
            _device = rendererDevice.GraphicsDevice;
            _effect = EffectCache.GetEffect("GaussianBlur", _device);
            // Only the "Blur" technique is used; its passes are chosen by name in RenderQuad.
            _effect.CurrentTechnique = _effect.Techniques["Blur"];
            try
            {
                _effect.Parameters["gBlurWeights"].SetValue(GaussianSamples);
                gSourceTexture = _effect.Parameters["gSourceTexture"];
                gSamplingStep = _effect.Parameters["gSamplingStep"];
            }
            catch
            {
            }
            _quad = new FullScreenQuad(_device, true);
        }

        private void RenderQuad(Microsoft.Xna.Framework.Graphics.Texture source, RenderTarget2D target, string passName)
        {
            _device.SetRenderTarget(target);

            try
            {
                gSourceTexture.SetValue(source);
            }
            catch
            {
            }
            // The target is cleared to white with depth 1 before the quad overwrites it.
            _device.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, new Vector4(1, 1, 1, 1), 1, 0);
            
            _effect.CurrentTechnique.Passes[passName].Apply();
            //draw a FullScreenQuad to the target
            _quad.Render();
        }

        public void Blur(RenderTarget2D shadowMap, ShadowSettings settings, float shadowViewportSizeInWorld )
        {
            // The filter size is spread over the 7 taps. In pixel mode, GaussFilterSize 14 on a
            // 1024-wide map gives a step of 2 / 1024 per tap. In world mode, the ratio is divided
            // by the shadow viewport's size in world units instead.
            float gaussSampleRatio = settings.GaussFilterSize/KernelSize;
            float newSamplingStep;
            if (settings.GaussFilterSizeMeasuringMode == GaussFilterSizeMeasuringMode.ShadowMapPixels)
                newSamplingStep = gaussSampleRatio / shadowMap.Width;
            else
                newSamplingStep = gaussSampleRatio / shadowViewportSizeInWorld;
            gSamplingStep.SetValue(newSamplingStep);
            // Order matters: the first pass reads shadowMap into the helper, and the second reads
            // the helper back into shadowMap, which therefore holds the result. shadowMap remains
            // the bound render target afterwards.
            RenderQuad(shadowMap, _helperRenderTarget, "Horizontal");
            RenderQuad(_helperRenderTarget, shadowMap, "Vertical");
        }


        #region Implementation of DisposableBase

        protected override void DisposeManaged()
        {
            // Releases the helper target, the effect and the quad created in the constructor.
            _helperRenderTarget.Dispose();
            _effect.Dispose();
            _quad.Dispose();
        }

        #endregion
    }
}
