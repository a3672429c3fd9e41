/*
 * Shared state layer for the 3D effects. It buffers the current material, mesh, cull mode and
 * view/projection matrices, and passes changes on to abstract setters that each subclass maps onto
 * its shader. Every state change sets _needApplyChanges, and the draw calls go through
 * ApplyOnNeed. ApplyOnNeed runs OnApplying and applies pass 0 of the current technique only when
 * that flag is set, so repeated draws with unchanged state skip the apply. A frame is expected to
 * run BeginRenderingItems first, then ChangeRenderableType, SetMaterial, SetMesh,
 * SetWorldTransform and the render calls, and finally EndRenderingItems. The constructor calls
 * CreateEffect, so an override runs before the subclass's own constructor body.
 */
using System;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;
using Welnevan.VisualModeler3.Presentation.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Effects
{
    /// <summary>
    /// Base implementation of 3D effects used in VisualModeler
    /// </summary>
    internal abstract class EffectBase : DisposableBase, IEffect
    {
        #region Private fields
        #region Buffered effect state
        protected CullMode _currentCullMode;
        protected GraphicsDevice _device;

        /// <summary>
        /// BeginRenderingItems resets this to null, so the first SetMaterial of a frame is compared
        /// against null rather than against the previous frame's material.
        /// </summary>
        protected VisualMaterial _currentMaterial = Materials.Default;
        /// <summary>
        /// Set by every change of effect or device state; cleared only by ApplyOnNeed after a pass
        /// has been applied.
        /// </summary>
        protected bool _needApplyChanges = true;
        protected GPUMesh _currentMesh;
        protected GPUTextureCache _textureCache;
        protected RenderingSettings _renderingSettings;
        /// <summary>
        /// BeginRenderingItems rebuilds the 3D pair from the camera and the 2D pair in pixel space;
        /// ChangeRenderableType picks one pair for each renderable type.
        /// </summary>
        protected Matrix _viewMatrix3D;
        protected Matrix _projectionMatrix3D;
        protected Matrix _viewMatrix2D;
        protected Matrix _projectionMatrix2D;
        /// <summary>
        /// Identity is kept in a static field because SetWorld takes its matrices by ref, and a
        /// property value such as Matrix.Identity cannot be passed by ref.
        /// </summary>
        private static Matrix DaIdentity = Matrix.Identity;
        #endregion Buffered effect state

        #region Cached effect parameters
        protected VertexDeclaration _vertexDeclarationVPNT;
        protected VertexDeclaration _vertexDeclarationVPC;
        protected VertexDeclaration _vertexDeclarationPT;
        protected Microsoft.Xna.Framework.Graphics.Effect _effect;
        #endregion Cached effect parameters
        #region Various
        protected RendererDevice _rendererDevice;
        /// <summary>
        /// Set by RenderMeshpart before each draw so that subclasses can use it in their shadow
        /// decision while applying.
        /// </summary>
        protected bool _currentMeshPartReceivesShadows;
        #endregion Various

        #endregion Private fields

        #region Construction

        protected EffectBase(RendererDevice rendererDevice, GPUTextureCache  textureCache)
        {
            _rendererDevice = rendererDevice;
            _device = rendererDevice.GraphicsDevice;
            _textureCache = textureCache;
            _vertexDeclarationVPNT = VertexPositionNormalTexture.VertexDeclaration;
            _vertexDeclarationVPC = VertexPositionColor.VertexDeclaration;
            _vertexDeclarationPT = VertexPositionTexture.VertexDeclaration;
            // This is a virtual call made from the constructor; _device, _rendererDevice and
            // _textureCache are assigned above so that the override can use them.
            _effect = CreateEffect();
        }

        #endregion Construction

        protected abstract Effect CreateEffect();
        #region IEffect Members
        public abstract void SetViewProjection(ref Matrix viewMatrix, ref Matrix projection);
  
        #endregion IEffect Members
        #region v New Methods
        #region -- Properties
        protected abstract void SetWorld(ref Matrix world, ref Matrix normalTransformation);

        protected abstract void SetSpecularColor(Vector3 specularColor);
        public virtual void SetShadowMaps(Texture2D opaqueShadowMap, Texture2D transparentShadowMap)
        {
        }

        protected abstract void SetDiffuseColor(Vector3 diffuseColor);
        protected abstract void SetEmissiveColor(Vector3 emissiveColor);
        protected abstract void SetOpacity(float opacity);
        protected abstract void SetSpecularPower(float specularPower);
        protected abstract void SetTextureEnabled(bool textureEnabled);
        protected abstract void SetTexture(Texture2D texture);
        protected abstract void SetTexCoordTransform(float[] transform);
        protected abstract void SetAmbientLightColor(Vector3 color);
        protected abstract void SetDirectionalLight(int idx, DirectionalLightParameters parameters);
        protected abstract void SetVertexColorEnabled(bool vertexColorEnabled);
        protected abstract void SetLightingEnabled(bool lightingEnabled);
        protected abstract void SetEyeLocation(Vector3 eyeLocation);
        #endregion -- Properties

        protected virtual void OnApplying()
        {
        }
        public void SetMaterial(VisualMaterial material)
        {
            // All uploads are skipped when the material matches the current one, so setting the
            // same material for many draws costs only the comparison.
            if(!MathX.EqualNullableObjects(_currentMaterial, material))
            {
                _currentMaterial = material;
                SetSpecularColor(CC.ToXna(material.SpecularColor));
                SetEmissiveColor(CC.ToXna(material.EmissiveColor));
                SetSpecularPower(material.SpecularPower);
                SetOpacity(material.Alpha);
                if(material.TextureData == null)
                {
                    SetDiffuseColor(CC.ToXna(material.DiffuseColor));
                    SetTextureEnabled(false);
                }
                else
                {
                    // With MixColor the material's diffuse color is kept; otherwise white (1,1,1)
                    // is sent instead of the diffuse color.
                    SetDiffuseColor(material.TextureData.MixColor ? CC.ToXna(material.DiffuseColor) : new Vector3(1,1,1));
                    var texture = (GPUTexture) _textureCache[material.TextureData.TextureUrl];
                    // If the texture is not in the cache, texturing is turned off and the
                    // diffuse color is used instead.
                    if(texture != null)
                    {
                        SetTextureEnabled(true);
                        SetTexture(texture.Texture2D);
                        var transform = material.TextureData.TextureCoordTransform;
                        // The six floats are sent in the order m11, m12, m21, m22, m31, m32.
                        SetTexCoordTransform(new[]{transform.m11, transform.m12, transform.m21, transform.m22, transform.m31, transform.m32});
                    }
                    else
                    {
                        SetDiffuseColor(CC.ToXna(material.DiffuseColor));
                        SetTextureEnabled(false);
                    }
                }
                // Blend and depth state depend on the material's alpha and texture transparency,
                // so the device state is refreshed with each new material.
                SetRasterizerState();
                _needApplyChanges = true;
            }
        }

        /// <summary>
        /// Picks the rasterizer state from the cull mode, using the renderer's wireframe variants
        /// when the material is wireframe. It then sets blend and depth state from transparency.
        /// When no material is set, the device state is left untouched.
        /// </summary>
        protected void SetRasterizerState()
        {
            if(_currentMaterial != null)
            {
                switch(_currentCullMode)
                {
                    case CullMode.CullClockwiseFace:
                        _device.RasterizerState = _currentMaterial.Wireframe 
                                                          ? _rendererDevice.CullWireCW 
                                                          : RasterizerState.CullClockwise;
                        break;
                    case CullMode.CullCounterClockwiseFace:
                        _device.RasterizerState = _currentMaterial.Wireframe 
                                                          ? _rendererDevice.CullWireCCW 
                                                          : RasterizerState.CullCounterClockwise;
                        break;
                    case CullMode.None:
                        _device.RasterizerState = _currentMaterial.Wireframe 
                                                          ? _rendererDevice.CullWireNone 
                                                          : RasterizerState.CullNone;
                        break;
                }
                // && binds tighter than ||, so this means Alpha < 1 OR (a texture exists AND it is
                // transparent). For example, Alpha 1 with a transparent texture is still
                // alpha-blended with depth reads only.
                if(_currentMaterial.Alpha < 1 || _currentMaterial.TextureData != null && _currentMaterial.TextureData.IsTransparent)
                {
                    _device.BlendState = BlendState.AlphaBlend;
                    // DepthRead tests against depth without writing it, so blended surfaces do not
                    // hide geometry drawn after them.
                    _device.DepthStencilState = DepthStencilState.DepthRead;
                }
                else
                {
                    _device.BlendState = BlendState.Opaque;
                    _device.DepthStencilState = DepthStencilState.Default;
                }
            }
        }

        /// <summary>
        /// Mesh loads ambient light, lighting and the three directional lights from the settings.
        /// The line-like types (Polyline3D, Line3D, Line2D, Workplane, Dimension) go through
        /// StartRenderingLines, and Shape turns off texture, lighting and vertex colors.
        /// OverlayShape and Label return early without touching the matrices or the apply flag.
        /// Mesh, Polyline3D, Line3D, Workplane and unknown types use the camera matrices; Line2D,
        /// Shape and Dimension use the 2D pixel-space matrices.
        /// </summary>
        public virtual void ChangeRenderableType(RenderableType typeBefore, RenderableType currentType, RenderingContext rc)
        {
            bool applyView3D;
            switch(currentType)
            {
                case RenderableType.Mesh:
                    SetVertexColorEnabled(false);
                    SetAmbientLightColor(CC.ToXna(_renderingSettings.AmbientLightColor));
                    SetLightingEnabled(_renderingSettings.LightingEnabled);
                    SetDirectionalLight(0, _renderingSettings.DirectionalLight0);
                    SetDirectionalLight(1, _renderingSettings.DirectionalLight1);
                    SetDirectionalLight(2, _renderingSettings.DirectionalLight2);
                    applyView3D = true;
                    break;
                case RenderableType.Polyline3D:
                case RenderableType.Line3D:
                    StartRenderingLines();
                    applyView3D = true;
                    break;
                case RenderableType.Line2D:
                    StartRenderingLines();
                    applyView3D = false;
                    break;
                case RenderableType.OverlayShape:
                    // OverlayShape uses another type of rendering
                    return;
                case RenderableType.Label:
                    return;
                case RenderableType.Shape:
                    SetVertexColorEnabled(false);
                    SetTextureEnabled(false);
                    SetLightingEnabled(false);
                    applyView3D = false;
                    break;
                case RenderableType.Workplane:
                    StartRenderingLines();
                    applyView3D = true;
                    break;
                case RenderableType.Dimension:
                    StartRenderingLines();
                    applyView3D = false;
                    break;
                default:
                    applyView3D = true;
                    break;
            }
            if(applyView3D)
            {
                // The eye location is sent only for 3D types, since it comes from the camera.
                SetEyeLocation(CC.ToXna(rc.Camera.EyeLocation));
                SetViewProjection(ref _viewMatrix3D, ref _projectionMatrix3D);
            }
            else
                SetViewProjection(ref _viewMatrix2D, ref _projectionMatrix2D);
            // Something has been changed, so you must call ApplyOnNeed before next rendering
            _needApplyChanges = true;
        }

        /// <summary>
        /// Only pass 0 of the current technique is applied; OnApplying runs first so that a
        /// subclass can switch technique before the pass is taken.
        /// </summary>
        protected void ApplyOnNeed()
        {
            if(_needApplyChanges)
            {
                OnApplying();
                _effect.CurrentTechnique.Passes[0].Apply();
                _needApplyChanges = false;
            }
        }

        /// <summary>
        /// Prepares flat, per-vertex-colored drawing. It turns off texture and lighting, enables
        /// vertex colors, and sets diffuse to white and opacity to 1 so that the vertex colors come
        /// through. The world and normal matrices are set to identity, so line vertices are given
        /// in view space for the selected pair.
        /// </summary>
        protected void StartRenderingLines()
        {
            SetTextureEnabled(false);
            SetLightingEnabled(false);
            SetVertexColorEnabled(true);
            SetDiffuseColor(new Vector3(1,1,1));
            SetOpacity(1f);
            SetWorld(ref DaIdentity, ref DaIdentity);
        }
        public void SetWorldTransform(ref Matrix transform, ref Matrix normalTransformation)
        {
            SetWorld(ref transform, ref normalTransformation);
            _needApplyChanges = true;
        }

        public void RenderMeshpart(int startIdx, int triangleCount, bool receiveShadows)
        {
            _currentMeshPartReceivesShadows = receiveShadows;
            ApplyOnNeed();
            // SetMesh must have been called since BeginRenderingItems, which clears _currentMesh.
            // The whole vertex buffer is declared, and startIdx is the offset into the index
            // buffer.
            _device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, _currentMesh.VertexCount, startIdx, triangleCount);
        }

        public void RenderLines(VertexPositionColor[] vertices)
        {
            ApplyOnNeed();
            // A LineList uses two vertices per line, so the count is Length / 2; with 5 vertices,
            // 2 lines are drawn and the last vertex is ignored.
            _device.DrawUserPrimitives(PrimitiveType.LineList, vertices, 0, vertices.Length / 2);
        }

        public void RenderPolyLine(VertexPositionColor[] vertices, bool strip = false)
        {
            ApplyOnNeed();
            if(strip)
            {
                // A strip joins consecutive vertices, so n vertices give n - 1 segments; for
                // example, 4 vertices draw 3 segments.
                _device.DrawUserPrimitives(PrimitiveType.LineStrip, vertices, 0, vertices.Length - 1);
            }
            else
            {
                _device.DrawUserPrimitives(PrimitiveType.LineList, vertices, 0, vertices.Length / 2);
            }
        }

        public void SetMesh(GPUMesh mesh)
        {
            // Reference comparison, so the buffers are bound again only when a different mesh
            // object is passed.
            if(_currentMesh != mesh)
            {
                _currentMesh = mesh;
                _device.SetVertexBuffer(_currentMesh.VertexBuffer);
                _device.Indices = mesh.IndexBuffer;
                _needApplyChanges = true;
            }
        }

        public void RenderText(string text, SpriteFont font, Vector3 pos, Color color, float rotationAngle, Vect2F scale)
        {
        }

        /// <summary>
        /// Default does nothing; subclasses may override.
        /// </summary>
        public virtual void RenderOverlayPolyline(ArraySegment<Vect2F> path, OverlayPen overlayPen)
        {
        }

        public void RenderOverlayPolyline(Math.Geometry.LineSegment2[] segments, OverlayPen overlayPen)
        {
            // Ignoring this method as inherited ones do not need it
        }

        #endregion v New Methods
        #region IEffect Members
        /// <summary>
        /// Direct name lookup in the effect's parameter collection, without caching.
        /// </summary>
        public EffectParameter GetEffectParam(string name)
        {
            return _effect.Parameters[name];
        }

        public void SetCullMode(CullMode cullMode)
        {
            // Only a real change touches the device state and marks the effect for re-apply.
            if(cullMode != _currentCullMode)
            {
                _currentCullMode = cullMode;
                SetRasterizerState();
                _needApplyChanges = true;
            }
        }

        /// <summary>
        /// Stores the frame's settings and rebuilds the matrices. The 2D view looks from z = 1
        /// toward the origin. The orthographic projection spans 0..Width horizontally and Height..0
        /// vertically, so units are pixels and y grows downward: with an 800 by 600 view, (800,
        /// 600) maps to the bottom-right corner. The cached material and mesh are cleared so that
        /// the first SetMaterial and SetMesh calls of the frame take effect.
        /// </summary>
        public virtual void BeginRenderingItems(RenderingContext rc)
        {
            _renderingSettings = rc.RenderingSettings;
            var data = rc.RenderData;
            SetRasterizerState();
            ICamera camera = data.Camera;
            _viewMatrix3D = camera.ViewMatrix.ToXna();
            _projectionMatrix3D = camera.ProjectionMatrix.ToXna();
            _viewMatrix2D = Matrix.CreateLookAt(new Vector3(0, 0, 1), Vector3.Zero, Vector3.Up);
            _projectionMatrix2D = Matrix.CreateOrthographicOffCenter(0, data.Width, data.Height, 0, 0.1f, 1000f);
            _currentMaterial = null;
            _currentMesh = null;
            _needApplyChanges = true;
        }

        public virtual void EndRenderingItems()
        {
            // Applies pass 0 regardless of _needApplyChanges.
            _effect.CurrentTechnique.Passes[0].Apply();
        }

        #endregion 

        #region Implementation of DisposableBase

        protected override void DisposeManaged()
        {
            // Null-conditional, so disposal works even if no effect was created.
            _effect?.Dispose();
        }

        #endregion
    }
}
