/*
 * Builds a six-vertex textured quad of two triangles, centred on the origin at z = 1, whose
 * width-to-height ratio equals AspectRatio and which fits inside the -1..1 square. It reuses
 * FullScreenQuad's Render and Dispose. Setting AspectRatio rebuilds the vertex buffer at once and
 * disposes the previous one.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Welnevan.MathF;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
	class FixedAspectRatioQuad : FullScreenQuad
	{
		float _aspectRatio;
	
		public float AspectRatio
		{
			get{ return _aspectRatio;}
			set
			{
				_aspectRatio = value;
				RecreateVB();
			}
		}

		/// <summary>
		/// Passing false stops the base class from building its full-square buffer. Assigning
		/// through the property here builds the fitted one instead.
		/// </summary>
		public FixedAspectRatioQuad(GraphicsDevice device, float aspectRatio = 1f)
			:base(device, false)
		{
			AspectRatio = aspectRatio;
		}
		
		private void RecreateVB()
		{
			var vertexBufferContent = new VertexPositionTexture[6];
	
			// Below 1 by approximate comparison, the height is full and x spans plus or minus the
			// ratio. For example, 0.5 gives x in -0.5..0.5 and y in -1..1, a quad 1 wide and 2
			// tall.
			if (ApproximateComparerF.Default.IsLess(_aspectRatio, 1))
			{
				// Texture v is 1 at the bottom edge and 0 at the top, so the texture's first row
				// lands at the top of the quad.
				vertexBufferContent[0] = new VertexPositionTexture(new Vector3(-_aspectRatio, -1, 1),
				                                                   new Vector2(0, 1));
				vertexBufferContent[1] = new VertexPositionTexture(new Vector3(-_aspectRatio, 1, 1),
				                                                   new Vector2(0, 0));
				vertexBufferContent[2] = new VertexPositionTexture(new Vector3(_aspectRatio, -1, 1),
				                                                   new Vector2(1, 1));
				vertexBufferContent[3] = new VertexPositionTexture(new Vector3(_aspectRatio, -1, 1),
				                                                   new Vector2(1, 1));
				vertexBufferContent[4] = new VertexPositionTexture(new Vector3(-_aspectRatio, 1, 1),
				                                                   new Vector2(0, 0));
				vertexBufferContent[5] = new VertexPositionTexture(new Vector3(_aspectRatio, 1, 1),
				                                                   new Vector2(1, 0));
			}
			else
			{
				// At 1 or above, the width is full and the height is 1 divided by the ratio. For
				// example, 2 gives x in -1..1 and y in -0.5..0.5, which keeps 2:1.
				var h = 1f / _aspectRatio;
				vertexBufferContent[0] = new VertexPositionTexture(new Vector3(-1, -h, 1),
				                                                   new Vector2(0, 1));
				vertexBufferContent[1] = new VertexPositionTexture(new Vector3(-1, h, 1),
				                                                   new Vector2(0, 0));
				vertexBufferContent[2] = new VertexPositionTexture(new Vector3(1, -h, 1),
				                                                   new Vector2(1, 1));
				vertexBufferContent[3] = new VertexPositionTexture(new Vector3(1, -h, 1),
				                                                   new Vector2(1, 1));
				vertexBufferContent[4] = new VertexPositionTexture(new Vector3(-1, h, 1),
				                                                   new Vector2(0, 0));
				vertexBufferContent[5] = new VertexPositionTexture(new Vector3(1, h, 1),
				                                                   new Vector2(1, 0));
			}
	
			// The old buffer is released before it is replaced, so repeated setter calls do not
			// pile up GPU buffers. On the first call, from the constructor, it is still null.
			if (mVertexBuffer != null)
				mVertexBuffer.Dispose();
			mVertexBuffer = new VertexBuffer(mDevice, VertexPositionTexture.VertexDeclaration, vertexBufferContent.Length, BufferUsage.WriteOnly);
			mVertexBuffer.SetData(vertexBufferContent);
		}
	}
}
