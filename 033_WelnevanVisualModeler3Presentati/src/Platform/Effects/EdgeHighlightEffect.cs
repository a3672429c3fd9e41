/*
 * Draws meshes into an offscreen normal-depth target with pass 0 of the edge-detection effect,
 * then runs pass 1 over a full-screen quad that reads that target to highlight edges. A caller
 * sizes the target with CreateRenderTargets, then between BeginRenderingItems and
 * EndRenderingItems calls SetMesh, SetWorldTransform and RenderMeshpart for each item. Every
 * setter writes its effect parameter at once and marks the effect dirty, and ApplyOnNeed commits
 * the current pass only when something changed. The device blend, depth and rasterizer states are
 * saved at the start and put back at the end, and most other renderer calls do nothing here.
 */
using System;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;
using Welnevan.VisualModeler3.Presentation.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Effects
{
	internal class EdgeHighlightEffect : DisposableBase, IEffect
	{
		public const string EffectName = "EdgeDetection";

		/// <summary>
		/// Taken from EffectCache in the constructor; every property setter writes into its
		/// parameters, so it has to exist before any of them runs.
		/// </summary>
		protected Effect _effect;

		protected GraphicsDevice _device;
		protected RenderingSettings _renderingSettings;
		protected GPUMesh _currentMesh;
		/// <summary>
		/// Offscreen colour target with a 24-bit depth and 8-bit stencil buffer; pass 0 draws into
		/// it and pass 1 receives it as normalDepthTex.
		/// </summary>
		public RenderTarget2D _normalDepthRT;

		protected EdgeDetectionAlgorithm _algorithmUsed;

		/// <summary>
		/// Index of the pass that ApplyOnNeed commits: 0 while items are drawn, 1 for the final
		/// full-screen quad.
		/// </summary>
		int _currentPass;
		private BlendState _previousBS;
		private RasterizerState _previousRS;
		private DepthStencilState _previousDSS;

		/// <summary>
		/// Set by every parameter write and cleared once the current pass has been applied, so
		/// unchanged state is not re-applied on each draw.
		/// </summary>
		private bool _isEffectDirty = false;

		protected Matrix _worldMatrix, _viewProjMatrix;

		private Texture2D _shadedImage;
		private int _objectId;
		private float _maxObjectId;
		private float _edgeSensitivity;
		private Vect3F _edgeHighlightColor;

		public EdgeDetectionAlgorithm AlgorithmUsed
		{
			get { return _algorithmUsed; }
			set
			{
				_algorithmUsed = value;
				// The enum value is used directly as the technique index, so the enum's order has
				// to match the order of techniques in the effect.
				_effect.CurrentTechnique = _effect.Techniques[(int)_algorithmUsed];
			}
		}

		internal Texture2D ShadedImage
		{
			get { return _shadedImage; }
			set
			{
				_shadedImage = value;
				_effect.Parameters["shadedImageTex"].SetValue(_shadedImage);
				_isEffectDirty = true;
			}
		}

		internal int ObjectID
		{
			get { return _objectId; }
			set
			{
				_objectId = value;
				_effect.Parameters["objectID"].SetValue(_objectId);
				_isEffectDirty = true;
			}
		}

		internal float MaxObjectID
		{
			get { return _maxObjectId; }
			set
			{
				_maxObjectId = value;
				// The shader receives the reciprocal, for example 255 becomes about 0.0039.
				_effect.Parameters["reciprocal_of_maxObjectID"].SetValue(1f / _maxObjectId);
				_isEffectDirty = true;
			}
		}

		public float EdgeSensitivity
		{
			get { return _edgeSensitivity; }
			set
			{
				_edgeSensitivity = value;
				_effect.Parameters["edgeSensitivity"].SetValue(_edgeSensitivity);
				_isEffectDirty = true;
			}
		}

		public Vect3F EdgeHighlightColor
		{
			get { return _edgeHighlightColor; }
			set
			{
				_edgeHighlightColor = value;
				// Alpha is fixed at 1, so the default zero colour is sent as opaque black.
				_effect.Parameters["edgeColor"].SetValue(CC.ToXna(new Vect4F(_edgeHighlightColor, 1f)));
				_isEffectDirty = true;
			}
		}

		internal FullScreenQuad ScreenQuad { get; }

		public EdgeHighlightEffect(GraphicsDevice graphicsDevice, EdgeDetectionAlgorithm kernelType = EdgeDetectionAlgorithm.Sobel)
		{
			_currentPass = 0;
			_device = graphicsDevice;
			_effect = EffectCache.GetEffect(EffectName, _device);
			ScreenQuad = new FullScreenQuad(_device, true);
			EdgeHighlightColor = Vect3F.Zero;
			EdgeSensitivity = 1.88f;
			// Set last so the chosen technique is current once the constructor returns; the
			// default kernel is Sobel.
			AlgorithmUsed = kernelType;

		}

		internal void CreateRenderTargets(int width, int height)
		{
			_normalDepthRT = new RenderTarget2D(_device, width, height, false, SurfaceFormat.Color, DepthFormat.Depth24Stencil8);
			// Size of one texel in texture coordinates, e.g. 1920 by 1080 gives about (0.00052,
			// 0.00093), for stepping to neighbouring pixels.
			_effect.Parameters["texelSize"].SetValue(new Vector2(1 / (float)width, 1 / (float)height));
			_isEffectDirty = true;
		}

		public void SetViewProj(ICamera camera)
		{
			var viewMatrix = CC.ToXna(camera.ViewMatrix);
			var projMatrix = CC.ToXna(camera.ProjectionMatrix);
			Matrix.Multiply(ref viewMatrix, ref projMatrix, out _viewProjMatrix);
			_effect.Parameters["viewProjTransform"].SetValue(_viewProjMatrix);
			_isEffectDirty = true;
		}

		public void SetNormalDepthTexture(Texture2D texture)
		{
			_effect.Parameters["normalDepthTex"].SetValue(texture);
			_isEffectDirty = true;
		}

		protected void ApplyOnNeed()
		{
			if (_isEffectDirty)
			{
				_effect.CurrentTechnique.Passes[_currentPass].Apply();
				_isEffectDirty = false;
			}
		}

		#region IRenderer implementation

		public void BeginRenderingItems(RenderingContext rc)
		{
			this._renderingSettings = rc.RenderingSettings;
			SetViewProj(rc.RenderData.Camera);

			// Clearing to black right after binding the target resets its colour and depth before
			// any item is drawn.
			_device.SetRenderTarget(_normalDepthRT);
			_device.Clear(Microsoft.Xna.Framework.Color.Black);
			_currentPass = 0;
			_currentMesh = null;
			_previousBS = _device.BlendState;
			_previousRS = _device.RasterizerState;
			_previousDSS = _device.DepthStencilState;
			_device.BlendState = BlendState.Opaque;
			_device.DepthStencilState = DepthStencilState.Default;
			// The caller's cull mode is carried over by swapping in the matching stock rasterizer
			// state; any other value throws.
			CullMode cullMode = _previousRS.CullMode;
			switch (cullMode)
			{
				case CullMode.None:
					_device.RasterizerState = RasterizerState.CullNone;
					break;
				case CullMode.CullClockwiseFace:
					_device.RasterizerState = RasterizerState.CullClockwise;
					break;
				case CullMode.CullCounterClockwiseFace:
					_device.RasterizerState = RasterizerState.CullCounterClockwise;
					break;
				default:
					throw new InvalidOperationException("Invalid cull mode!: " + _previousRS.CullMode.ToString());
			}
		}

		public void ChangeRenderableType(RenderableType typeBefore, RenderableType currentType, RenderingContext renderSession) { }

		public void SetCullMode(CullMode cullMode) { }

		public void SetMaterial(VisualMaterial material) { }

		public void SetWorldTransform(ref Matrix transform, ref Matrix normalTransformation)
		{
			_worldMatrix = transform;
			_effect.Parameters["normalTransform"].SetValue(normalTransformation);
			_effect.Parameters["worldTransform"].SetValue(_worldMatrix);
			_isEffectDirty = true;
		}

		public void SetShadowMaps(Texture2D opaqueShadowMap, Texture2D transparentShadowMap) { }

		public void RenderLines(VertexPositionColor[] vertices) { }

		public void RenderPolyLine(VertexPositionColor[] vertices, bool strip = false) { }

		public void RenderText(string text, SpriteFont font, Vector3 pos, Color color, float rotationAngle, Vect2F scale) { }

		public void RenderOverlayPolyline(ArraySegment<Vect2F> path, OverlayPen overlayPen) { }

		public void RenderOverlayPolyline(Math.Geometry.LineSegment2[] segments, OverlayPen overlayPen) { }

		public void EndRenderingItems()
		{
			// Switching to pass 1 and then setting the texture marks the effect dirty, so
			// ApplyOnNeed is sure to apply the edge pass before the quad is drawn.
			_currentPass = 1;
			SetNormalDepthTexture(_normalDepthRT);
			ApplyOnNeed();
			// Culling is turned off so the quad is drawn whatever its winding.
			_device.RasterizerState = RasterizerState.CullNone;
			ScreenQuad.Render();

			// Puts back the states saved in BeginRenderingItems.
			_device.BlendState = _previousBS;
			_device.DepthStencilState = _previousDSS;
			_device.RasterizerState = _previousRS;
		}

		public void SetMesh(GPUMesh mesh)
		{
			// Rebinding is skipped when the same mesh is set again; BeginRenderingItems resets the
			// cached mesh, so the first SetMesh of a pass always binds.
			if (this._currentMesh == mesh)
			{
				return;
			}
			_currentMesh = mesh;
			_device.SetVertexBuffer(mesh.VertexBuffer);
			_device.Indices = mesh.IndexBuffer;
		}

		public void RenderMeshpart(int startIdx, int triangleCount, bool receiveShadows)
		{
			ApplyOnNeed();
			// SetMesh must have run first, as the vertex count comes from the cached mesh.
			_device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, _currentMesh.VertexCount, startIdx, triangleCount);
		}

		#endregion

		protected override void DisposeManaged()
		{
			_effect?.Dispose();
			_normalDepthRT?.Dispose();
			ScreenQuad.Dispose();
		}

	}
}
