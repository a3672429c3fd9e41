/*
 * Renders shadow casters from a directional light into two depth maps, one for fully opaque
 * materials and one for translucent ones. Init places an orthographic light camera around the
 * casters' bounding box and records the covered volume as ShadowBox, and BeginRenderingItems
 * resets per-pass state. SetMaterial picks the target map by the material's alpha, and ApplyOnNeed
 * binds that map, clears it on first use in the pass and applies the ShadowMap pass only when
 * something changed since the last draw. EndRenderingItems clears any map that got no draws, so
 * neither keeps the previous pass's content.
 */
using System;
using Welnevan.MathF;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;
using Welnevan.VisualModeler3.Presentation.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Effects
{
	internal class ShadowMapEffect : DisposableBase, IEffect
	{
		private readonly RendererDevice _rendererDevice;

		private CullMode _currentCullMode;
		private Matrix _viewMatrix;
		private Matrix _projectionMatrix;

		private readonly Effect _effect;

		private GPUMesh _currentMesh;

		/// <summary>
		/// Looked up once by CacheParameters so setting them later needs no name lookup.
		/// </summary>
		private EffectParameter gLightsViewProjection;

		private EffectParameter gWorld;
		private EffectParameter gOpacity;

		private RenderTarget2D _currentRenderTarget;

		/// <summary>
		/// Set by SetMaterial when the target map changes, so ApplyOnNeed rebinds it before the
		/// next draw.
		/// </summary>
		private bool _needClear = false;
		/// <summary>
		/// Records which targets were cleared during the pass (1 opaque, 2 transparent);
		/// EndRenderingItems clears whichever maps were never drawn into.
		/// </summary>
		private int _clearCounter = 0;

		public RenderTarget2D OpaqueShadowMap { get; }
		public RenderTarget2D TransparentShadowMap { get; }

		public GraphicsDevice Device
		{
			get { return _rendererDevice.GraphicsDevice; }
		}

		private float _opacity = 1.0f;
		/// <summary>
		/// Raised by every state change and cleared after ApplyOnNeed applies the pass.
		/// </summary>
		private bool _needApplyChanges = true;

		public ShadowMapEffect(RendererDevice rendererDevice)
		{
			_rendererDevice = rendererDevice;
			_effect = EffectCache.GetEffect("Effects", _rendererDevice.GraphicsDevice);

			OpaqueShadowMap = rendererDevice.CreateShadowMapRenderTarget();
			OpaqueShadowMap.Name = "OpaqueShadowMap";

			TransparentShadowMap = rendererDevice.CreateShadowMapRenderTarget();
			TransparentShadowMap.Name = "TransparentShadowMap";

			CacheParameters();
		}

		private void CacheParameters()
		{
			EffectParameterCollection parameters = _effect.Parameters;
			gLightsViewProjection = parameters["gLightsViewProjection"];
			gWorld = parameters["gWorld"];
			gOpacity = parameters["gOpacity"];
		}

		private static void GetRenderBoxDimensions(AABB3F sceneBB,
			AABB3F shadowCastersBB, Vect3F lightDir, Vect3F upDir,
			out float r, out float d)
		{
			// r is half the casters' box diagonal, the radius of a sphere enclosing them.
			r = 0.5f * shadowCastersBB.DiagonalLength;

			// Absolute cosine between camera up and light direction, from the dot product of the
			// two unit vectors.
			float cosUofDwithD = System.Math.Abs(upDir.Normalized * lightDir.Normalized);
			float tanUofDwithD = MathX.Tan(MathX.Asin(cosUofDwithD));

			var sceneCentroid = shadowCastersBB.Center;
			float z0 = System.Math.Abs(sceneCentroid.z - sceneBB.Min.z);
			float z1 = System.Math.Abs(sceneBB.Max.z - sceneCentroid.z);
			// dw is the larger distance along z from the casters' centre to either z face of the
			// scene box.
			float dw = System.Math.Max(z0, z1);
			// tan(asin(c)) equals c over the square root of 1 minus c squared; e.g. c = 0.5, r =
			// 10 and dw = 4 give d = 4/0.5 + 10/0.577, about 25.3.
			d = dw / cosUofDwithD + r / tanUofDwithD;
		}

		public float ShadowViewportSizeInWorld { get; private set; }

		public OBB3F ShadowBox { get; private set; }

		public void Init(AABB3F sceneBB, AABB3F shadowCastersBB, ICamera camera, RenderingSettings rs)
		{
			Vect3F dirLightDir = rs.DirectionalLight0.Direction;
			float r, d;
			GetRenderBoxDimensions(sceneBB, shadowCastersBB, dirLightDir, camera.UpDir, out r, out d);

			Vect3F directionalLightTarget = shadowCastersBB.Center;
			// The light camera sits d back from the casters' centre, against the light direction,
			// and looks at that centre.
			Vect3F directionalLightPos = directionalLightTarget - dirLightDir.Normalized * d;
			_viewMatrix = Matrix.CreateLookAt(CC.ToXna(directionalLightPos), CC.ToXna(directionalLightTarget), CC.ToXna(camera.UpDir));
			ShadowViewportSizeInWorld = 2 * r;
			// A square orthographic view 2r wide, enclosing the sphere, with near and far planes
			// at 0.1d and 2d; r = 10 and d = 25.3 give 20 by 20 units from 2.53 to 50.6.
			_projectionMatrix = Matrix.CreateOrthographic(ShadowViewportSizeInWorld, ShadowViewportSizeInWorld, 0.1f * d, 2 * d);

			gLightsViewProjection.SetValue(_viewMatrix * _projectionMatrix);

			// Builds an orthonormal frame: x along the light, y perpendicular to the light and
			// camera up, z completing it; the three axes fill the orientation matrix's columns as
			// written.
			Vect3F xAxis = dirLightDir.Normalized;
			Vect3F yAxis = Vect3F.Cross(xAxis, camera.UpDir.Normalized);
			yAxis = yAxis.Normalized;
			Vect3F zAxis = Vect3F.Cross(ref xAxis, ref yAxis).Normalized;
			Matrix3F orientation = new Matrix3F(
				xAxis.x, yAxis.x, zAxis.x,
				xAxis.y, yAxis.y, zAxis.y,
				xAxis.z, yAxis.z, zAxis.z
				);
			// Box centred on the casters, 2d long along the light and 2r across it in both other
			// directions.
			ShadowBox = new OBB3F(directionalLightTarget, orientation, 2 * d, ShadowViewportSizeInWorld, ShadowViewportSizeInWorld);
		}

		public void BeginRenderingItems(RenderingContext rc)
		{
			gWorld.SetValue(Matrix.Identity);
			_currentMesh = null;
			SetRasterizerState();
			_needApplyChanges = true;
			_effect.CurrentTechnique = _effect.Techniques["ShadowMap"];
			// With the target reset to null, the next SetMaterial always sees a change of map and
			// requests a bind and clear before the first draw after it.
			_currentRenderTarget = null;
			_clearCounter = 0;
		}

		private void Clear()
		{
			// Fills colour with white and depth with 1, the farthest depth value.
			Device.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, new Vector4(1, 1, 1, 1), 1, 0);
		}

		private void ApplyOnNeed()
		{
			if (_needApplyChanges)
			{
				// Clearing happens inside the apply, so a target is wiped right before its first
				// draw and not again in the pass, also when it becomes current again.
				if (_needClear)
				{
					Device.SetRenderTarget(_currentRenderTarget);
					if ((_clearCounter & (_currentRenderTarget == OpaqueShadowMap ? 1 : 2)) == 0)
						Clear();
					_clearCounter |= _currentRenderTarget == OpaqueShadowMap ? 1 : 2;
					_needClear = false;
				}

				_effect.CurrentTechnique.Passes[0].Apply();
				_needApplyChanges = false;
			}
		}

		public void RenderOverlayPolyline(ArraySegment<Vect2F> path, OverlayPen overlayPen) { }

		public void RenderOverlayPolyline(Math.Geometry.LineSegment2[] segments, OverlayPen overlayPen) { }

		public void EndRenderingItems()
		{
			// Clears each map that was not cleared for drawing during the pass.
			if ((_clearCounter & 2) == 0)
			{
				Device.SetRenderTarget(TransparentShadowMap);
				Clear();
			}

			if ((_clearCounter & 1) == 0)
			{
				Device.SetRenderTarget(OpaqueShadowMap);
				Clear();
			}
		}

		protected void SetRasterizerState()
		{
			// Culling is always off here, whatever mode SetCullMode receives.
			Device.RasterizerState = RasterizerState.CullNone;
			Device.BlendState = BlendState.Opaque;
			Device.DepthStencilState = DepthStencilState.Default;
		}

		public void ChangeRenderableType(RenderableType typeBefore, RenderableType currentType, RenderingContext renderSession) { }

		public void SetCullMode(CullMode cullMode)
		{
			// The stored mode only decides whether states are set again and the pass reapplied.
			if (cullMode != _currentCullMode)
			{
				_currentCullMode = cullMode;
				SetRasterizerState();
				_needApplyChanges = true;
			}
		}

		public void SetMaterial(VisualMaterial material)
		{
			_opacity = material.Alpha;
			gOpacity.SetValue(_opacity);

			SetRasterizerState();
			_needApplyChanges = true;

			// Only an alpha of exactly 1 counts as opaque; e.g. 0.999 goes to the transparent map.
			if (_opacity == 1.0F)
			{
				// A clear is requested only when the map changes; ApplyOnNeed then rebinds it but,
				// through _clearCounter, clears it only on its first use, so opaque, transparent,
				// opaque clears each map once.
				_needClear = _currentRenderTarget != OpaqueShadowMap;
				_currentRenderTarget = OpaqueShadowMap;
			}
			else
			{
				_needClear = _currentRenderTarget != TransparentShadowMap;
				_currentRenderTarget = TransparentShadowMap;
			}
		}

		public void SetWorldTransform(ref Matrix transform, ref Matrix normalTransformation)
		{
			gWorld.SetValue(transform);
			_needApplyChanges = true;
		}

		public void RenderLines(VertexPositionColor[] vertices) { }

		public void RenderPolyLine(VertexPositionColor[] vertices, bool strip = false) { }

		public void RenderText(string text, SpriteFont font, Vector3 pos, Color color, float rotationAngle, Vect2F scale) { }

		public void SetMesh(GPUMesh mesh)
		{
			if (_currentMesh != mesh)
			{
				_currentMesh = mesh;

				Device.SetVertexBuffer(mesh.VertexBuffer);
				Device.Indices = mesh.IndexBuffer;

				// New buffers also require the pass to be applied again before the next draw.
				_needApplyChanges = true;
			}
		}


		public void RenderMeshpart(int startIdx, int triangleCount, bool receiveShadows)
		{
			ApplyOnNeed();
			// Needs a prior SetMesh in the pass, as _currentMesh is null after
			// BeginRenderingItems.
			Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, _currentMesh.VertexCount, startIdx, triangleCount);
		}

		public void SetShadowMaps(Texture2D opaqueShadowMap, Texture2D transparentShadowMap) { }

		protected override void DisposeManaged()
		{
			OpaqueShadowMap.Dispose();
			TransparentShadowMap.Dispose();
			_effect.Dispose();
		}
	}
}
