/*
 * Drives a shader effect fetched from EffectCache under the name "Effects" and caches each named
 * parameter once at construction, so the per-draw setters write values without name lookups. The
 * lighting and texture flags are only stored here, not sent to the shader. OnApplying runs inside
 * EffectBase.ApplyOnNeed just before the pass is applied. It combines those flags with the shadow
 * condition into a technique name such as "TECH_LightingTexture" and switches technique only when
 * the name differs. The shadow tuning parameters are looked up only when the device can render
 * shadows, and BeginRenderingItems uploads them once per frame. The three directional lights map
 * to indexed parameter groups through the nested LightParameters class.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Effects
{
    /// <summary>
    /// More general effect than the BasicEffect one. You can render opaque/transparent shadows
    /// </summary>
    internal class CustomEffect : EffectBase
    {
        /// <summary>
        /// Holds the direction, diffuse and specular parameters of one shader light. The parameter
        /// names are built from the index and a suffix: idx 1 with "Direction" gives
        /// "gDirectionalLight1Direction".
        /// </summary>
        class LightParameters
        {
            static string FormatParam(int idx, string postfix)
            {
                return string.Format("gDirectionalLight{0}{1}", idx, postfix);
            }
            private readonly EffectParameter _direction;
            private readonly EffectParameter _diffuseColor;
            private readonly EffectParameter _specularColor;
            public LightParameters(int idx, EffectParameterCollection coll)
            {
                _direction = coll[FormatParam(idx, "Direction")];
                _diffuseColor = coll[FormatParam(idx, "DiffuseColor")];
                _specularColor = coll[FormatParam(idx, "SpecularColor")];
            }
            /// <summary>
            /// A disabled light uploads zero vectors for direction and both colors, so it adds
            /// nothing to the shading. An enabled light has its direction normalized before upload,
            /// so callers may pass any nonzero length.
            /// </summary>
            public void Apply(DirectionalLightParameters  parameters)
            {
                if (parameters.Enabled)
                {
                    _direction.SetValue(parameters.Direction.Normalized.ToXna());
                    _diffuseColor.SetValue(parameters.DiffuseColor.ToXna());
                    _specularColor.SetValue(parameters.SpecularColor.ToXna());
                }
                else
                {
                    _direction.SetValue(Vector3.Zero);
                    _diffuseColor.SetValue(Vector3.Zero);
                    _specularColor.SetValue(Vector3.Zero);
                }
            }
        }
        /// <summary>
        /// Recorded only; OnApplying reads both flags to pick the technique name, so they affect
        /// rendering only at the next apply.
        /// </summary>
        private bool _lightingEnabled;
        private bool _textureEnabled;
        /// <summary>
        /// Key passed to EffectCache.GetEffect to load this shader.
        /// </summary>
        public const string EffectName = "Effects";
        #region Private Parameters
        #region Cached material params
        private LightParameters[] _lightParameters;
        private EffectParameter gSpecularColor;
        private EffectParameter gEmissiveColor;
        private EffectParameter gDiffuseColor;
        private EffectParameter gSpecularPower;
        private EffectParameter gOpacity;
        private EffectParameter gTexture;
        private EffectParameter gTexCoordTransf;
        private EffectParameter gOpaqueShadowMap;
        private EffectParameter gTransparentShadowMap;
        private EffectParameter gWorld;
        private EffectParameter gNormalMatrix;
        private EffectParameter gAmbientColor;
        private EffectParameter gEyeLocation;
        private EffectParameter gView;
        private EffectParameter gProjection;
        /// <summary>
        /// These three stay null when the device cannot render shadows; BeginRenderingItems writes
        /// them only under the same capability check.
        /// </summary>
        private EffectParameter gVarianceEpsilon;
        private EffectParameter gChebychevEpsilon;
        private EffectParameter gTransparentShadowOpacity;
        #endregion Cached material params

        #endregion Private Parameters

        /// <summary>
        /// Gives outside code access to the underlying effect, for example to inspect or set
        /// techniques.
        /// </summary>
        public Effect Effect{get { return _effect; }}

        #region Construction
        public CustomEffect(RendererDevice rendererDevice, GPUTextureCache textureCache) 
            : base(rendererDevice, textureCache)
        {
            // Runs after the base constructor has created _effect through CreateEffect, so the
            // parameter collection is already available.
            CacheParameters();
        }
        #endregion Construction

        protected override Effect CreateEffect()
        {
            return EffectCache.GetEffect(EffectName, _rendererDevice.GraphicsDevice);
        }

        void CacheParameters()
        {
            var p = _effect.Parameters;
            gSpecularColor = p["gSpecularColor"];
            gEmissiveColor = p["gEmissiveColor"];
            gDiffuseColor = p["gDiffuseColor"];
            gSpecularPower = p["gSpecularPower"];
            gOpacity = p["gOpacity"];
            gTexture = p["gTexture"];
            gTexCoordTransf = p["gTexCoordTransf"];
            gOpaqueShadowMap = p["gOpaqueShadowMap"];
            gTransparentShadowMap = p["gTransparentShadowMap"];
            gWorld = p["gWorld"];
            gNormalMatrix = p["gNormalMatrix"];
            gAmbientColor = p["gAmbientColor"];
            gEyeLocation = p["gEyeLocation"];
            gView = p["gView"];
            gProjection = p["gProjection"];
            
            if(_rendererDevice.GraphicsCapabilities.CanRenderShadows)
            {
                gVarianceEpsilon = p["gVarianceEpsilon"];
                gChebychevEpsilon = p["gChebychevEpsilon"];
                gTransparentShadowOpacity = p["gTransparentShadowOpacity"];
            }
            // Exactly three light groups, matching indices 0 to 2; SetDirectionalLight indexes
            // this array directly, so idx must stay in that range.
            _lightParameters = new[]{new LightParameters(0, p), new LightParameters(1, p), new LightParameters(2, p)};
        }

        #region Implementation of IEffect
        protected override void SetSpecularColor(Vector3 specularColor)
        {
            gSpecularColor.SetValue(specularColor);
        }

        protected override void SetEmissiveColor(Vector3 emissiveColor)
        {
            gEmissiveColor.SetValue(emissiveColor);
        }

        protected override void SetDiffuseColor(Vector3 diffuseColor)
        {
            gDiffuseColor.SetValue(diffuseColor);
        }

        protected override void SetSpecularPower(float specularPower)
        {
            gSpecularPower.SetValue(specularPower);
        }

        protected override void SetOpacity(float opacity)
        {
            gOpacity.SetValue(opacity);
        }

        /// <summary>
        /// Not sent to the shader; texturing is chosen by the "Texture" part of the technique name
        /// in OnApplying.
        /// </summary>
        protected override void SetTextureEnabled(bool textureEnabled)
        {
            _textureEnabled = textureEnabled;
        }

        protected override void SetTexture(Microsoft.Xna.Framework.Graphics.Texture2D texture)
        {
            gTexture.SetValue(texture);
        }

        protected override void SetTexCoordTransform(float[] transform)
        {
            gTexCoordTransf.SetValue(transform);
        }

        public override void SetShadowMaps(Microsoft.Xna.Framework.Graphics.Texture2D opaqueShadowMap, Microsoft.Xna.Framework.Graphics.Texture2D transparentShadowMap)
        {
            gOpaqueShadowMap.SetValue(opaqueShadowMap);
            gTransparentShadowMap.SetValue(transparentShadowMap);
        }

        /// <summary>
        /// True only if all of these hold: shadows are enabled in the settings, the device can
        /// render them, a material is set, its Alpha is exactly 1, and both the material and the
        /// current mesh part receive shadows. For example, a material with Alpha 0.5 never gets the
        /// "Shadow" technique suffix.
        /// </summary>
        bool NeedRenderShadows
        {
            get
            {
                return _renderingSettings.ShadowEnabled
                       && _rendererDevice.GraphicsCapabilities.CanRenderShadows
                       && _currentMaterial != null
                       && _currentMaterial.Alpha == 1f
                       && _currentMaterial.ReceiveShadows
                       && _currentMeshPartReceivesShadows;
            }
        }

        public override void BeginRenderingItems(RenderingContext rc)
        {
            // The base call runs first because it stores _renderingSettings, which the shadow
            // check below reads.
            base.BeginRenderingItems(rc);
            if(_renderingSettings.ShadowEnabled && _rendererDevice.GraphicsCapabilities.CanRenderShadows)
            {
                var shadowSettings = _rendererDevice.ShadowSettings;
                gVarianceEpsilon.SetValue(shadowSettings.VarianceEpsilon);
                gChebychevEpsilon.SetValue(shadowSettings.ChebychevEpsilon);
                gTransparentShadowOpacity.SetValue(shadowSettings.TransparentShadowOpacity);
            }
        }

        protected override void SetWorld(ref Matrix world, ref Matrix normalTransformation)
        {
            gWorld.SetValue(world);
            gNormalMatrix.SetValue(normalTransformation);
        }

        protected override void SetAmbientLightColor(Vector3 color)
        {
            gAmbientColor.SetValue(color);
        }

        protected override void SetEyeLocation(Vector3 eyeLocation)
        {
            gEyeLocation.SetValue(eyeLocation);
        }

        protected override void SetLightingEnabled(bool lightingEnabled)
        {
            _lightingEnabled = lightingEnabled;
        }

        /// <summary>
        /// Vertex colors are not switched in this shader, so the call has no effect here.
        /// </summary>
        protected override void SetVertexColorEnabled(bool vertexColorEnabled)
        {
        }

        public override void SetViewProjection(ref Matrix viewMatrix, ref Matrix projection)
        {
            gView.SetValue(viewMatrix);
            gProjection.SetValue(projection);
        }

        protected override void SetDirectionalLight(int idx, DirectionalLightParameters parameters)
        {
            // idx must be 0, 1 or 2 to match the three cached light groups.
            _lightParameters[idx].Apply(parameters);
        }

        /// <summary>
        /// Builds the technique name from the current state. With nothing active the name is
        /// "TECH_Simple". Otherwise the suffixes are appended in the fixed order Lighting, Texture,
        /// Shadow; for example, lighting on, texture off and shadows needed gives
        /// "TECH_LightingShadow". The shader must therefore define techniques named in that order.
        /// </summary>
        protected override void OnApplying()
        {
            base.OnApplying();
            var name = "TECH_";
            if(!_lightingEnabled && !_textureEnabled && !NeedRenderShadows)
                 name += "Simple";
            else
            {
                if(_lightingEnabled)
                    name += "Lighting";
                if(_textureEnabled)
                    name += "Texture";
                if(NeedRenderShadows)
                    name += "Shadow";
            }
            // The technique is reassigned only when the name differs, which avoids a lookup in the
            // collection on every apply.
            if(Effect.CurrentTechnique.Name != name)
                Effect.CurrentTechnique = _effect.Techniques[name];
        }
        /// <summary>
        /// Name of the technique that combines all three features.
        /// </summary>
        public const string ShadedTestTechniqueName = "TECH_LightingTextureShadow";
        #endregion
    }
}
