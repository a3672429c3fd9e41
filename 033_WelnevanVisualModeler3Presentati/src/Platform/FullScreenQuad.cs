/*
 * Draws a textured quad covering -1..1 on x and y at depth Z, stored as two triangles in a
 * six-vertex buffer. Subclasses can pass createVB as false and fill mVertexBuffer themselves.
 * Render always draws two triangles from offset 0, so any buffer a subclass supplies needs at
 * least six vertices.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
	class FullScreenQuad : IDisposable
	{
		internal const float Z = 1f;
		
		protected VertexBuffer mVertexBuffer;
		protected readonly GraphicsDevice mDevice;
		
		public FullScreenQuad(GraphicsDevice pDevice, bool createVB = true)
		{
			mDevice = pDevice;

			// With createVB false, mVertexBuffer stays null until a subclass assigns it. Render
			// and Dispose both use it without checking.
			if (!createVB)
				return;
			// Triangles are (-1,-1),(-1,1),(1,-1) and (1,-1),(-1,1),(1,1). Texture v runs from 1
			// at the bottom to 0 at the top, so the image appears upright.
			var vertexBufferContent = new VertexPositionTexture[6];

			vertexBufferContent[0] = new VertexPositionTexture(new Vector3(-1, -1, Z),
			                                                   new Vector2(0, 1));
			vertexBufferContent[1] = new VertexPositionTexture(new Vector3(-1, 1, Z),
			                                                   new Vector2(0, 0));
			vertexBufferContent[2] = new VertexPositionTexture(new Vector3(1, -1, Z),
			                                                   new Vector2(1, 1));
			vertexBufferContent[3] = new VertexPositionTexture(new Vector3(1, -1, Z),
			                                                   new Vector2(1, 1));
			vertexBufferContent[4] = new VertexPositionTexture(new Vector3(-1, 1, Z),
			                                                   new Vector2(0, 0));
			vertexBufferContent[5] = new VertexPositionTexture(new Vector3(1, 1, Z),
			                                                   new Vector2(1, 0));

			mVertexBuffer = new VertexBuffer(mDevice, VertexPositionTexture.VertexDeclaration, vertexBufferContent.Length, BufferUsage.WriteOnly);
			mVertexBuffer.SetData(vertexBufferContent);
		}

		public void Render()
		{
			mDevice.SetVertexBuffer(mVertexBuffer);
			mDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
		}

		public void Dispose()
		{
			// Only the vertex buffer is released; the device passed to the constructor is not
			// disposed here.
			mVertexBuffer.Dispose();
		}
	}
}
