/*
 * Wraps the basic effect so that each colour, opacity, texture and lighting setting the scene
 * passes in is swapped for a fixed value, which leaves only the stencil colour on the drawn
 * shapes.
 */
using Welnevan.MathF.LinearAlgebra;
using Microsoft.Xna.Framework;

namespace Welnevan.VisualModeler3.Presentation.Platform.Effects
{
    /// <summary>
    /// Draws the scene's shapes as a flat silhouette in the stencil colour: no lighting, no
    /// texture, opaque, whatever the materials say.
    /// </summary>
    internal class StencilEffect : BasicEffectWrapper
    {
        private Vector3 _stencilColor = new Vector3(1, 1, 1);

        public StencilEffect(RendererDevice rendererDevice)
            : base(rendererDevice, rendererDevice.TextureCache)
        {
        }

        public Vect3F StencilColor
        {
            get { return new Vect3F(_stencilColor.X, _stencilColor.Y, _stencilColor.Z); }
            set
            {
                _stencilColor = new Vector3(value.x, value.y, value.z);
                // The new colour is used the next time the diffuse and emissive setters run; the
                // flag records that settings have changed.
                _needApplyChanges = true;
            }
        }

        protected override void SetDiffuseColor(Vector3 diffuseColor)
        {
            base.SetDiffuseColor(_stencilColor);
        }

        protected override void SetEmissiveColor(Vector3 emissiveColor)
        {
            base.SetEmissiveColor(_stencilColor);
        }

        protected override void SetSpecularColor(Vector3 specularColor)
        {
            // Specular is forced to zero, so no highlight alters the flat colour.
            base.SetSpecularColor(Vector3.Zero);
        }

        protected override void SetOpacity(float opacity)
        {
            base.SetOpacity(1f);
        }

        protected override void SetTextureEnabled(bool textureEnabled)
        {
            base.SetTextureEnabled(false);
        }

        protected override void SetLightingEnabled(bool lightingEnabled)
        {
            base.SetLightingEnabled(false);
        }
    }
}
