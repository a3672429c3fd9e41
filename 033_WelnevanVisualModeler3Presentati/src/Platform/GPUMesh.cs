/*
 * Turns geometry into GPU vertex and index buffers for drawing. The base class holds the buffers,
 * vertex count and vertex layout, and disposes both buffers when it is disposed. The 3D mesh fills
 * position-normal-texture buffers from a geometry Mesh through the renderer device and adds one
 * part per triangle list. The 2D mesh fills position-texture buffers from arrays it is given.
 */
using Microsoft.Xna.Framework.Graphics;
using Welnevan.ProductModeling.Utils;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
    internal class GPUMesh : DisposableBase
    {
        // **************************************** PROPERTIES

        public IndexBuffer IndexBuffer { get; protected set; }
        public VertexBuffer VertexBuffer { get; protected set; }
        public int VertexCount { get; protected set; }
        public VertexDeclaration VertexDeclaration { get; protected set; }

        // **************************************** PROTECTED METHODS

        protected override void DisposeManaged()
        {
            base.DisposeManaged();

            // Either buffer can be null here, because a 3D mesh with no vertices or no indices
            // skips creating it.
            IndexBuffer?.Dispose();
            VertexBuffer?.Dispose();
        }
    }

    internal class GPUMesh3D : GPUMesh
    {
        // **************************************** PROPERTIES

        public GPUMeshPart[] MeshParts { get; }

        // **************************************** CONSTRUCTORS

        public GPUMesh3D(Mesh geometryMesh, RendererDevice deviceProvider)
        {
            VertexCount = geometryMesh.Vertices.Length;
            VertexDeclaration = VertexPositionNormalTexture.VertexDeclaration;
            // An empty vertex array leaves VertexBuffer null instead of creating a zero-length
            // buffer; for example, 0 vertices gives VertexCount 0 and a null buffer.
            VertexBuffer = geometryMesh.Vertices.Length > 0 ? deviceProvider.CreateVertexBuffer(geometryMesh.Vertices) : null;
            IndexBuffer = geometryMesh.Indices.Length > 0 ? deviceProvider.CreateIndexBuffer(geometryMesh.Indices) : null;

            var meshParts = geometryMesh.MeshParts;
            MeshParts = new GPUMeshPart[meshParts.Length];
            for (var i = 0; i < meshParts.Length; i++)
            {
                // The parts own no buffers. Each one keeps a reference back to this mesh and only
                // a range, so drawing a part uses the parent's vertex and index buffers.
                MeshParts[i] = new GPUMeshPart(this, meshParts[i]);
            }
        }
    }

    internal class GPUMeshPart
    {
        // **************************************** PROPERTIES

        public GPUMesh3D Mesh { get; }
        public int StartIndex { get; }
        public int TriangleCount { get; }

        // C O N S T R U C T O R S

        public GPUMeshPart(GPUMesh3D xnaMesh, TriangleList meshPart)
        {
            Mesh = xnaMesh;
            StartIndex = meshPart.FirstTriangleIndex;
            TriangleCount = meshPart.TriangleCount;
        }
    }

    internal class GPUMesh2D : GPUMesh
    {
        // **************************************** CONSTRUCTORS

        public GPUMesh2D(VertexPT[] vertices, int[] indices, RendererDevice rendererDevice)
        {
            VertexCount = vertices.Length;
            VertexDeclaration = VertexPositionTexture.VertexDeclaration;
            // The buffer is sized to one element per vertex and marked write-only, so it is filled
            // once by the SetData call that follows.
            VertexBuffer = new VertexBuffer(rendererDevice.GraphicsDevice, typeof(VertexPositionTexture), vertices.Length, BufferUsage.WriteOnly);
            VertexBuffer.SetData(vertices);
            IndexBuffer = rendererDevice.CreateIndexBuffer(indices);
        }
    }
}
