// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): vertex and index buffers, which keep a copy of the data
// set on them.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public class VertexDeclaration
    {
        internal VertexDeclaration() { }
    }

    public class VertexBuffer : GraphicsResource
    {
        private Array _data;

        /// <summary>
        /// vertexCount and usage are ignored, and no VertexCount property is kept, unlike XNA's
        /// VertexBuffer.
        /// </summary>
        public VertexBuffer(GraphicsDevice device, VertexDeclaration declaration, int vertexCount, BufferUsage usage)
            : base(device) { }

        public VertexBuffer(GraphicsDevice device, Type vertexType, int vertexCount, BufferUsage usage)
            : this(device, new VertexDeclaration(), vertexCount, usage) { }

        public void SetData<T>(T[] data) where T : struct => _data = (T[])data.Clone();
    }

    public class IndexBuffer : GraphicsResource
    {
        private Array _data;

        public IndexBuffer(GraphicsDevice device, IndexElementSize elementSize, int indexCount, BufferUsage usage)
            : base(device)
        {
            IndexCount = indexCount;
        }

        public int IndexCount { get; }

        public void SetData<T>(T[] data) where T : struct => _data = (T[])data.Clone();
    }
}
