/*
 * Draws text through a SpriteBatch, the only drawing this renderer does; every other renderer call
 * is empty. BeginRenderingItems saves the device's blend, rasterizer, depth and first sampler
 * states and starts the batch, RenderText queues strings, and EndRenderingItems ends the batch and
 * restores the saved states, so each Begin needs a matching End.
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
	internal class SpriteBatchEffect : DisposableBase, IEffect
	{
		private readonly SpriteBatch _spriteBatch;
		private BlendState _previousBS;
		private RasterizerState _previousRS;
		private DepthStencilState _previousDSS;
		/// <summary>
		/// First sampler slot, restored in EndRenderingItems only when it was not null.
		/// </summary>
		private SamplerState _previousSS;

		public SpriteBatchEffect(GraphicsDevice graphicsDevice)
		{
			_spriteBatch = new SpriteBatch(graphicsDevice);
		}

		protected override void DisposeManaged()
		{
			_spriteBatch.Dispose();
		}

		public void BeginRenderingItems(RenderingContext renderSession)
		{
			_previousBS = _spriteBatch.GraphicsDevice.BlendState;
			_previousRS = _spriteBatch.GraphicsDevice.RasterizerState;
			_previousDSS = _spriteBatch.GraphicsDevice.DepthStencilState;
			_previousSS = _spriteBatch.GraphicsDevice.SamplerStates[0];

			_spriteBatch.Begin();
			// Point sampling with clamping for the first texture slot, set after the batch has
			// been started.
			_spriteBatch.GraphicsDevice.SamplerStates[0] = SamplerState.PointClamp;
		}

		public void ChangeRenderableType(RenderableType typeBefore, RenderableType currentType, RenderingContext renderSession) { }

		public void SetCullMode(CullMode cullMode) { }

		public void SetMaterial(VisualMaterial material) { }

		public void SetWorldTransform(ref Matrix transform, ref Matrix normalTransformation) { }

		public void SetShadowMaps(Texture2D opaqueShadowMap, Texture2D transparentShadowMap) { }

		public void RenderLines(VertexPositionColor[] vertices) { }

		public void RenderPolyLine(VertexPositionColor[] vertices, bool strip = false) { }

		public void RenderText(string text, SpriteFont font, Vector3 pos, Color color, float rotationAngle, Vect2F scale)
		{
			Microsoft.Xna.Framework.Vector2 xnaScale = CC.ToXna(scale);
			// Only X and Y place the text on screen; Z is passed as the sprite layer depth, with
			// the origin at the string's top-left and no flipping.
			_spriteBatch.DrawString(font, text, new Vector2(pos.X, pos.Y), color, rotationAngle,
					Vector2.Zero, xnaScale, SpriteEffects.None, pos.Z);
		}

		public void RenderOverlayPolyline(ArraySegment<Vect2F> path, OverlayPen overlayPen) { }

		public void RenderOverlayPolyline(Math.Geometry.LineSegment2[] segments, OverlayPen overlayPen) { }

		public void EndRenderingItems()
		{
			// The batch is ended before restoring, so the states saved at the start replace
			// whatever the batch set on the device.
			_spriteBatch.End();

			_spriteBatch.GraphicsDevice.BlendState = _previousBS;
			_spriteBatch.GraphicsDevice.DepthStencilState = _previousDSS;
			_spriteBatch.GraphicsDevice.RasterizerState = _previousRS;
			if (_previousSS != null)
			{
				_spriteBatch.GraphicsDevice.SamplerStates[0] = _previousSS;
			}
		}

		public void SetMesh(GPUMesh mesh) { }

		public void RenderMeshpart(int startIdx, int triangleCount, bool receiveShadows) { }
	}
}
