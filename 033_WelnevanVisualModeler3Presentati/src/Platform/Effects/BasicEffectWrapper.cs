/*
 * Adapts the XNA BasicEffect to the EffectBase contract. The base constructor calls CreateEffect,
 * and this constructor then casts the result so that each Set override writes straight to the
 * matching BasicEffect property. Texture-coordinate transforms, eye location and the normal matrix
 * are accepted and dropped. Per-vertex color, lighting, texturing and the three directional lights
 * are all switched on the BasicEffect itself.
 */
using Microsoft.Xna.Framework.Graphics;
using Welnevan.VisualModeler3.Presentation.Xna;
using Microsoft.Xna.Framework;

namespace Welnevan.VisualModeler3.Presentation.Platform.Effects
{
    internal class BasicEffectWrapper : EffectBase
    {
        private readonly BasicEffect _basicEffect;

        public BasicEffectWrapper(RendererDevice rendererDevice, GPUTextureCache textureCache) : base(rendererDevice, textureCache)
        {
            // _effect was assigned by the base constructor through CreateEffect before this body
            // runs, so it holds the BasicEffect built below and the cast succeeds.
            _basicEffect = (BasicEffect) _effect;
        }

        protected override Effect CreateEffect()
        {
            // _device is already set, because the base constructor assigns it before it calls
            // CreateEffect.
            return new BasicEffect(_device);
        }

        protected override void SetDiffuseColor(Vector3 diffuseColor)
        {
            _basicEffect.DiffuseColor = diffuseColor;
        }

        protected override void SetEmissiveColor(Vector3 emissiveColor)
        {
            _basicEffect.EmissiveColor = emissiveColor;
        }

        protected override void SetOpacity(float opacity)
        {
            _basicEffect.Alpha = opacity;
        }

        protected override void SetSpecularColor(Vector3 specularColor)
        {
            _basicEffect.SpecularColor = specularColor;
        }

        protected override void SetSpecularPower(float specularPower)
        {
            _basicEffect.SpecularPower = specularPower;
        }

        /// <summary>
        /// Left empty: BasicEffect has no texture-coordinate transform, so a material's transform
        /// has no effect with this wrapper.
        /// </summary>
        protected override void SetTexCoordTransform(float[] transform)
        {
        }

        protected override void SetTexture(Microsoft.Xna.Framework.Graphics.Texture2D texture)
        {
            _basicEffect.Texture = texture;
        }

        protected override void SetTextureEnabled(bool textureEnabled)
        {
            _basicEffect.TextureEnabled = textureEnabled;
        }

        protected override void SetAmbientLightColor(Vector3 color)
        {
            _basicEffect.AmbientLightColor = color;
        }

        /// <summary>
        /// Index 0 and 1 select their own light; any other value, including negatives or values
        /// above 2, falls through to light 2.
        /// </summary>
        protected override void SetDirectionalLight(int idx, DirectionalLightParameters parameters)
        {
            DirectionalLight dl;
            if(idx == 0)
                dl = _basicEffect.DirectionalLight0;
            else if(idx == 1)
                dl = _basicEffect.DirectionalLight1;
            else
                dl = _basicEffect.DirectionalLight2;
            // DirectionalLight is a reference type in XNA, so whatever ApplyOn writes reaches the
            // effect's light directly.
            parameters.ApplyOn(dl);
        }

        /// <summary>
        /// Ignored; BasicEffect has no eye-location parameter to set.
        /// </summary>
        protected override void SetEyeLocation(Vector3 eyeLocation)
        {
        }

        protected override void SetLightingEnabled(bool lightingEnabled)
        {
            _basicEffect.LightingEnabled = lightingEnabled;
        }

        public override void SetViewProjection(ref Matrix viewMatrix, ref Matrix projectionMatrix)
        {
            _basicEffect.View = viewMatrix;
            _basicEffect.Projection = projectionMatrix;
        }

        protected override void SetVertexColorEnabled(bool vertexColorEnabled)
        {
            _basicEffect.VertexColorEnabled = vertexColorEnabled;
        }

        /// <summary>
        /// Only the world matrix is passed on; normalTransformation is not used because BasicEffect
        /// takes no separate normal matrix.
        /// </summary>
        protected override void SetWorld(ref Matrix world, ref Matrix normalTransformation)
        {
            _basicEffect.World = world;
        }
    }
}
